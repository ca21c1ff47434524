/*
 * Shows one elite chapter's header and, on request, expands to show its stage list and chapter
 * award. displayLeagueInfo collapses the panel to 424x280 and hides the list. displayClubList
 * grows it to 424x460 and loads EliteCarrerLeagueClubList and EliteCareerBigAward. A chapter
 * counts as open when its id is at most the current open elite chapter id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EliteCarrerMatchContent : MonoBehaviour
{
    [SerializeField]
    protected Text leagueName_;

    [SerializeField]
    protected Image leagueIcon_;

    [SerializeField]
    protected Text leagueMemo_;

	[SerializeField]
    protected RectTransform levelTrans_;

    [SerializeField]
    protected RectTransform lockTrans_;

    [SerializeField]
    protected Text levelProgressText_;

    [SerializeField]
    protected RectTransform leagueClubContent_;

    [SerializeField]
    protected RectTransform leagueInfoContent_;

    [SerializeField]
    protected EliteCarrerLeagueClubList leagueClubList_;

    [SerializeField]
    protected GameObject EliteButton_;

    [SerializeField]
    protected EliteCareerBigAward careerBigAward_;

    [SerializeField]
    protected GameObject DoubleObject_;

    void Start()
    {
        DoubleObject_.SetActive(CCGlobalVariable.notifyDoubleEliteCarrer);
    }

    public void displayLeagueInfo(int leagueId, Sprite icon)
    {
        leagueClubContent_.gameObject.SetActive(false);
        transform.runAction(new CCResizeToAP(new Vector2(424, 280), 0.04f));
        EliteCareerBig league = CCEntityFactory.create<EliteCareerBig>(leagueId);
        leagueName_.text = leagueId + "." + league.name;
        leagueMemo_.text = league.memo;
        leagueIcon_.overrideSprite = icon;
        if (isLeagueOpen(leagueId))
        {
            leagueIcon_.GetComponent<Image>().color = Color.white;
            lockTrans_.gameObject.SetActive(false);
            levelTrans_.gameObject.SetActive(true);
            // The progress text counts this chapter's stages whose id is at or below the cleared
            // elite id. For example, a chapter with stages 11 to 20 and eliteCareer 14 shows
            // "4/10".
            var allCareer = CCEntityFactory.createBySource<EliteCareerSmall>().
                Where(a => a.eliteCareerBigId == leagueId);
            var currentSucessedCareer = allCareer.Where(a => a.id <= GM.current.playerClub.eliteCareer);
            levelProgressText_.text = string.Format("{0}/{1}", currentSucessedCareer.Count(), allCareer.Count());
        }
        else
        {
            leagueIcon_.GetComponent<Image>().color = Color.gray;
            lockTrans_.gameObject.SetActive(true);
            levelTrans_.gameObject.SetActive(false);
        }        
    }

    private bool isLeagueOpen(int leagueId)
    {
        int openClub = GM.current.playerClub.getCurrentOpenEliteCareerBigId();
        return leagueId <= openClub;
    }

    /// <summary>
    /// This does nothing for a locked chapter, or when the list is already showing, so repeated
    /// taps don't restart the resize or reload the rows. displayLeagueInfo hides the list again,
    /// which allows the next expand.
    /// </summary>
    public void displayClubList(int leagueId)
    {
        if (!isLeagueOpen(leagueId))
        {
            return;
        }
        if (leagueClubContent_.gameObject.activeSelf)
        {
            return;
        }
        leagueClubContent_.gameObject.SetActive(true);
        transform.runAction(new CCEaseExponentialOut(new CCResizeToAP(new Vector2(424, 460), 0.5f)));
        leagueClubList_.loadData(leagueId);
        careerBigAward_.loadData(leagueId);
        
    }
}
