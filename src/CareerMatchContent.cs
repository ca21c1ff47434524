/*
 * Card for one career league. displayLeagueInfo shows it collapsed, with name, memo, icon, and
 * either a lock or the count of passed stages. displayClubList expands it, only for an open
 * league, and loads the club list and the full-star reward panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CareerMatchContent : MonoBehaviour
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
    protected LeagueClubList leagueClubList_;
    [SerializeField]
    protected GameObject EliteButton_;
    [SerializeField]
    protected CareerBigAward careerBigAward_;

    [SerializeField]
    protected GameObject DoubleObject_;

    int leagueId_;

    void Start()
    {
        this.DoubleObject_.SetActive(CCGlobalVariable.notifyDoubleCarrer);
    }

    public void displayLeagueInfo(int leagueId, Sprite icon)
    {
        leagueId_ = leagueId;
        // Hiding the club content here lets the next displayClubList pass its already-expanded
        // check.
        leagueClubContent_.gameObject.SetActive(false);

        transform.runAction(new CCResizeToAP(new Vector2(424f, 280f), 0.04f));

        var careerBig = CCEntityFactory.create<CareerBig>(leagueId);
        leagueName_.text = leagueId.ToString() + "." + careerBig.name;
        leagueMemo_.text = careerBig.memo;

        leagueIcon_.overrideSprite = icon;

        if (isLeagueOpen(leagueId))
        {
            leagueIcon_.GetComponent<Image>().color = Color.white;
            lockTrans_.gameObject.SetActive(false);
            levelTrans_.gameObject.SetActive(true);

            var subBigLeague = CCEntityFactory.createBySource<CareerSmall>().Where(a => a.careerBigId == leagueId);
            // A stage counts as passed when its id is at most the player's career value. Example:
            // with career 12 and stages 10 to 19, the text shows 3/10.
            var passLeague = subBigLeague.Where(a => a.id <= GM.current.playerClub.career);
            levelProgressText_.text = string.Format("{0}/{1}", passLeague.Count(), subBigLeague.Count());
        }
        else
        {
            leagueIcon_.GetComponent<Image>().color = Color.gray;
            lockTrans_.gameObject.SetActive(true);
            levelTrans_.gameObject.SetActive(false);
        }
    }

    bool isLeagueOpen(int leagueId)
    {
        int currentId = GM.current.playerClub.getCurrentOpenCareerBigId();
        // A league is open when its id does not exceed the current open league id; any league
        // after that is locked.
        return leagueId <= currentId;
    }

    public void displayClubList(int leagueId)
    {
        if (!isLeagueOpen(leagueId))
            return;

        // If the card is already expanded, the call returns, so repeated taps do not resize the
        // card or reload its data.
        if (leagueClubContent_.gameObject.activeSelf)
            return;

        leagueClubContent_.gameObject.SetActive(true);

        transform.runAction(new CCEaseExponentialOut(new CCResizeToAP(new Vector2(424f, 460f), 0.5f)));
        leagueClubList_.loadData(leagueId);

        careerBigAward_.loadData(leagueId);
    }
}
