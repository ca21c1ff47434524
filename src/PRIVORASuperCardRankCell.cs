/*
 * Fills one rank row from a club entry: name, rank, score, border icon and reward items. The
 * background and star depend on whether the entry is the player's own club. Tapping the border
 * requests the club's card flag. Depending on the flag, it then opens the share board or shows a
 * short message. A bool field blocks new taps while that request is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASuperCardRankCell : MonoBehaviour {

    [SerializeField]
    protected Text rankNumTxt;
    [SerializeField]
    protected GameObject star;
    [SerializeField]
    private RectTransform reward;
    [SerializeField]
    protected Transform clubBorderTrans;
    [SerializeField]
    protected Button clubBorderButton;
    [SerializeField]
    protected Text clubName;
    [SerializeField]
    protected Text scoreTxt;
    [SerializeField]
    protected GameObject Bg_;
    [SerializeField]
    protected GameObject myBg_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    private int clubId;

    public void loadData(PRIVORASuperDrawCarInfo info)
    {
        clubName.text = info.clubName;
        // The one-on-one rank widget is optional, and rows without it skip that load.
        if (null != oneOnOneRankInfo_)
        {
            oneOnOneRankInfo_.LoadRankData(info.clubId);
        }
        rankNumTxt.text = info.rank.ToString();
        scoreTxt.text = info.score.ToString();
        // Border children are cleared first because loadData can run again on the same row, and
        // old icons would otherwise stay alongside the new one.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans.transform);
        clubId = info.clubId;
        DFCGM.current.PRIVORAPlayerClub.loadBorder(info.clubId, info.borderId, info.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None,true,0.6f,0.6f);
        // Bg_ and the star show only for the player's own club, and myBg_ shows for every other
        // club.
        Bg_.SetActive(info.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        myBg_.SetActive(!(info.clubId == DFCGM.current.PRIVORAPlayerClub.id));
        star.SetActive(info.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        // Old reward items are removed for the same reason as the border. A null reward or zero
        // group items leaves this area empty.
        UIDFCExtend.PRIVORARemoveAllChildren(reward);
        if (null != info.reward && 0 != info.reward.groupItems.Length)
        {
            var itemLen = info.reward.groupItems.Length;
            for (var i = 0; i < itemLen; i++)
            {
                var itemInfo = info.reward.groupItems[i];
                CMM.current.ui.show<PRIVORACupMatchBoardItem>("Prefabs/UI/Rank/", reward).loadData(itemInfo, true, false);
            }
        }
        clubBorderButton.onClick.AddListener(iconClick);
    }

    private bool isBorderClick;

    private void iconClick()
    {
        // A tap is ignored until showInfo reaches its last line and clears the flag.
        if (isBorderClick)
        {
            return;
        }
        isBorderClick = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());
    }
   

    private System.Collections.IEnumerator showInfo()
    {
        var apday = new PRIVORAGetVisitingCardFalgWrapper();
        apday.visitedClubId = clubId;
        yield return StartCoroutine(apday.sync());
        if (apday.hasServerError)
        {
            yield break;
        }
        apday.syncToMemory();
        // Any nonzero visitCardFlag becomes 1. With flag 0, or for the player's own club, the
        // share board opens. With flag 2 on another club, the message shows for 1.5 seconds.
        var isAllowScene = apday.visitCardFlag == 0 ? 0 : 1;
        if (isAllowScene == 0 || DFCGM.current.PRIVORAPlayerClub.id == clubId)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(clubId, apday.visitCardFlag, apday.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
        isBorderClick = false;
    }
}
