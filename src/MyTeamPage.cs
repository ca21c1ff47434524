/*
 * Drives the club page. It builds an assistant memo and wires the league button. On Guide, it
 * closes the left slide panel and may then launch guide step 6_300 after a delay. The league
 * button mirrors the match page's flow in the leftward direction: it switches to the league page
 * and reloads the assistant on the left side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 俱乐部 页面控制
/// </summary>
public class MyTeamPage : MonoBehaviour {

    [SerializeField]
	protected Button leaguePageButton_;
    [SerializeField]
    public Animator animator_;
    [SerializeField]
    protected GameObject mask;
    private LeagueMatchPage leagueMatchPage_;
    private Vector3 pointStart_;
    private AssistantMemo assistantMemo_;

    void Start()
    {
        assistantMemo_ = CCEntityFactory.create<AssistantMemo>(10001);//助理
        leaguePageButton_.onClick.AddListener(leaguePageButton_click);
        
        leagueMatchPage_ = transform.parent.GetComponentInChildren<LeagueMatchPage>();
       
    }

    public void Guide()
    {
        var mainToLeft = transform.parent.GetComponentInChildren<MainToLeft>();
        if (mainToLeft != null)
        {
            UIExtend.CCClose(mainToLeft.transform, true);
        }

        // Invoke looks the method up by name, so renaming guide silently stops this delayed call.
        Invoke("guide", 1.117f);
    }

    private void guide()
    {
        // The step is shown only when 6201 is still needed and 6300 is not, and only if no
        // instance already exists under the parent.
        if (GM.current.playerClub.needGuide(6201) && !GM.current.playerClub.needGuide(6300))
        {
            GuideStep6_300 guide = transform.parent.GetComponentInChildren<GuideStep6_300>();
            if (null == guide)
            {
                guide = CMM.current.ui.show<GuideStep6_300>();
            }
        }

    }

    /// <summary>
    /// 联赛按钮
    /// </summary>
    public void leaguePageButton_click()
    {

        GM.current.playerClub.pageState = PageState.league;

        leagueMatchPage_.gameObject.SetActive(true);
        leagueMatchPage_.Guide();
        leagueMatchPage_.animator_.Play("MatchPageToLeft");
        leagueMatchPage_.waitTime = 1.2f;
        animator_.enabled = true;
        animator_.Play("MyTeamPageToLeft");
        zhujiemian.current.play3DAnimator(1);//切换左边助理
        // The position is Left only for the loadData call and is then restored to Main.
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Left;
        zhujiemian.current.loadData(assistantMemo_);
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;


    }

    void PlayMusic() {
        CMM.current.playSoundEffect("Audio/elsword");
    }

    public void MaskClose() {
        StartCoroutine(MaskSetActive());

    }

    private IEnumerator MaskSetActive()
    {

        yield return new WaitForSeconds(1.5f);
        mask.gameObject.SetActive(false);
    }


}
