/*
 * Drives the match page. On start it builds an assistant memo, wires the league button and shows a
 * randomly picked starting player's model on a 3D object. Clicking the button activates the
 * sibling league match page and plays the slide-right animations on both pages. It also reloads
 * the main screen assistant on the right side. A LeagueMatchPage must exist under the same parent
 * when Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MatchPage : MonoBehaviour {

    [SerializeField]
	protected Button leaguePageButton_;
    [SerializeField]
    public Animator animator_;
    [SerializeField]
    protected GameObject baller3D_;
    [SerializeField]
    protected GameObject mask;
    private LeagueMatchPage leagueMatchPage_;
    private Vector3 pointStart_;
    private AssistantMemo assistantMemo_;

    void Start()
    {
        assistantMemo_ = CCEntityFactory.create<AssistantMemo>(10002);//助理

        leaguePageButton_.onClick.AddListener(leaguePageButton_click);
        // Found once here among the parent's children; the click handler uses it directly
        // afterwards.
        leagueMatchPage_ = transform.parent.GetComponentInChildren<LeagueMatchPage>();
        baller3D_.gameObject.SetActive(false);
        setCurrent3DObj();
    }

    public void Guide()
    {
        var mainToRight = transform.parent.GetComponentInChildren<MainToRight>();
        if (mainToRight != null)
        {
            UIExtend.CCClose(mainToRight.transform, true);
        }
    }

    public void leaguePageButton_click()
    {
        GM.current.playerClub.pageState = PageState.league;
        leagueMatchPage_.gameObject.SetActive(true);
        leagueMatchPage_.Guide();
        leagueMatchPage_.animator_.Play("MyTeamPageToRight");
        animator_.enabled = true;
        animator_.Play("MatchPageToRight");
        leagueMatchPage_.waitTime = 1.2f;
        zhujiemian.current.play3DAnimator(4);
        //切换右边助理
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Right;
        zhujiemian.current.loadData(assistantMemo_);
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;
    }

    private void setCurrent3DObj()
    {
        
        baller3D_.gameObject.SetActive(false);

        // Both values fall in 1..10 because Random.Range's int upper bound is exclusive.
        // randomValue1 indexes cardStartingIds, so that list needs at least 11 entries.
        var randomValue1 = Random.Range(1, 11);
        var randomValue2 = Random.Range(1, 11);


        if (randomValue1 == randomValue2)
        {
            randomValue2+=1;
            if (randomValue2>=10)
            {
                randomValue2 = 1;
            }
        }

        var card1 = GM.current.playerClub.cards.FirstOrDefault(a => { return a.id == GM.current.playerClub.lineup.cardStartingIds[randomValue1]; });
        baller3D_.gameObject.SetActive(true);
        
        // The last argument passes whether the card's first position is goalkeeper.
        GM.current.changeModel(baller3D_, card1.resId, GM.current.playerClub, 1, card1.footballerPosition1 == CardPostion.GK);

    }

    void PlayMusic() {
        CMM.current.playSoundEffect("Audio/elsword");
    }

    public void MaskClose(){
        StartCoroutine(MaskSetActive());

    }

    private IEnumerator MaskSetActive()
    {

        yield return new WaitForSeconds(1.5f);
        mask.gameObject.SetActive(false);
    }
}
