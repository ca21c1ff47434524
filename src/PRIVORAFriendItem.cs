/*
 * Fills one friend row from a PRIVORAAsyncFriend and wires its six buttons to actions on that
 * friend. loadData stores the friend in asyncFriend_, which every click handler later reads, so it
 * must run before any button is pressed. The info and delete paths each wait on a wrapper's sync,
 * stop on hasServerError, and otherwise call syncToMemory before changing the UI. Delete is
 * guarded by b_isDelClicked, so a second confirm while its request is pending does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAFriendItem : MonoBehaviour
{

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    protected Text clubLevelText_;

    [SerializeField]
    protected Text VipLevelText_;

    [SerializeField]
    protected Text rankText_;

    [SerializeField]
    protected Text onlineTimeText_;

    [SerializeField]
    protected Button buttonChat_;

    [SerializeField]
    protected Button buttonInfo_;

    [SerializeField]
    protected Button buttonChallenge_;

    [SerializeField]
    protected Button buttonDel_;

    [SerializeField]
    protected Button buttonMail_;

    [SerializeField]
    protected Button buttonPresent_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Set only by loadData; every handler below dereferences it to get the friend's club id, name,
    /// badge or border.
    /// </summary>
    private PRIVORAAsyncFriend asyncFriend_;

    void Start()
    {
        // Listeners are added once in Start and none are removed in this class, so each click runs
        // its handler once.
        buttonChat_.onClick.AddListener(buttonChat_click);
        buttonInfo_.onClick.AddListener(buttonInfo_click);
        buttonChallenge_.onClick.AddListener(buttonChallenge_click);
        buttonDel_.onClick.AddListener(buttonDel_click);
        buttonMail_.onClick.AddListener(buttonMail_click);
        buttonPresent_.onClick.AddListener(buttonPresent_click);
    }

    public void loadData(PRIVORAAsyncFriend asyncFriend)
    {
        asyncFriend_ = asyncFriend;
        // Draws the friend's club border and badge under clubBorderTrans_ from the ids carried on
        // the friend record.
        DFCGM.current.PRIVORAPlayerClub.loadBorder(
                asyncFriend.friendClubId,
                asyncFriend.borderId,
                asyncFriend.badgeId,
                clubBorderTrans_.transform);
        nameText_.text = asyncFriend.clubName;
        // oneOnOneRankInfo_ is optional; when it is unassigned the rank panel is simply not
        // loaded.
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(asyncFriend.friendClubId);
        }
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
        VipLevelText_.text = "VIP." + asyncFriend.vipLevel.ToString();
        rankText_.text = asyncFriend.qualifyRank.ToString();
        // The online-time text is recomputed only when serverTime differs from this fixed
        // DateTime; otherwise onlineTimeText_ keeps whatever text it already had.
        if (DFCGM.current.PRIVORAPlayerClub.serverTime != new DateTime(2010, 1, 1, 1, 1, 1))
        {
            TimeSpan enterGameTime = new TimeSpan(asyncFriend.enterGameTime.Ticks);
            TimeSpan now = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.serverTime.Ticks);
            //计算时间差
            String timeSpan = null;
            // Duration makes the gap non-negative, so a login after serverTime is treated like one
            // before it. Example: a gap of 3h20m gives Days 0 and Hours 3, so the text becomes "3"
            // plus the hours label.
            TimeSpan intevalTime = enterGameTime.Subtract(now).Duration();
            if (intevalTime.Days < 1)
            {
                // Hours is a component, not a total: any gap under two hours enters this branch,
                // and only a gap of five minutes or less in total shows the first label.
                if (intevalTime.Hours <= 1)
                {
                    if (intevalTime.TotalMinutes <= 5)
                        timeSpan = DFCI.DFClocalize("在线");
                    else
                        timeSpan = DFCI.DFClocalize("刚刚");
                }
                else if (intevalTime.Hours > 1)
                {
                    timeSpan = intevalTime.Hours.ToString() + DFCI.DFClocalize("小时");
                }
            }
            else if (intevalTime.Days >= 1 && intevalTime.Days <= 7)
            {
                // A gap of 2 days 5 hours gives Days 2 and shows "2" plus the day label; the
                // leftover hours are dropped.
                timeSpan = intevalTime.Days.ToString() + DFCI.DFClocalize("天");
            }
            else if (intevalTime.Days > 7)
            {
                // Eight days or more shows the fixed over-a-week label.
                timeSpan = DFCI.DFClocalize("1周以上");
            }
            // Every branch above assigns timeSpan, because Days is never negative after Duration,
            // so a label is always written here.
            onlineTimeText_.text = timeSpan;
        }
    }

    /// <summary>
    /// Chat only shows a 1.5-second message and plays the warning sound; no request is sent.
    /// </summary>
    void buttonChat_click()
    {
        //隐藏功能
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("暂未开放"), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
    }

    void buttonInfo_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper getVisitingCardWrapper = new PRIVORAGetVisitingCardFalgWrapper();
        getVisitingCardWrapper.visitedClubId = asyncFriend_.friendClubId;
        // Waits for the visiting-card request; on a server error the coroutine ends without any
        // message to the player.
        yield return StartCoroutine(getVisitingCardWrapper.sync());

        if (getVisitingCardWrapper.hasServerError)
            yield break;
        else
            getVisitingCardWrapper.syncToMemory();

        // The card opens when its flag is 0 (shown) or for the player's own club.
        if (getVisitingCardWrapper.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == asyncFriend_.friendClubId)
        {
            var share = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
            // The card's flag and doubleFlag from the server are passed straight on to the share
            // board.
            share.onLoad(asyncFriend_.friendClubId, getVisitingCardWrapper.visitCardFlag, getVisitingCardWrapper.doubleFlag);
        }
        else
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
    }

    void buttonChallenge_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // The challenge coroutine runs only if the player confirms; OnChallegeClick itself just
        // waits for the end of the frame.
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/",
                DFCI.DFClocalize("切磋不会影响排名，是否发起切磋？"))
                .OnConfirm = (() => StartCoroutine(OnChallegeClick()));
    }

    protected IEnumerator OnChallegeClick()
    {
        yield return new WaitForEndOfFrame();
    }

    void buttonPresent_click()
    {
        // Opens the diamond gift board aimed at this friend's club id, with
        // CMM.current.user.areaId as the area.
        CMM.current.ui.showPRIVORAScale<PRIVORAGiveDiamondBoard>("Prefabs/UI/Friend/")
                .loadData(asyncFriend_.friendClubId, CMM.current.user.areaId);
    }

    void buttonMail_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var mail = CMM.current.ui.showPRIVORAScale<PRIVORASysSendMailItem>("Prefabs/UI/Mail/");
        // The send-mail panel gets a new mail item holding only the friend's badge, border, club
        // id and name.
        PRIVORAMailItem mailItem = new PRIVORAMailItem();
        mailItem.badgeId = asyncFriend_.badgeId;
        mailItem.borderId = asyncFriend_.borderId;
        mailItem.clubId = asyncFriend_.friendClubId;
        mailItem.clubName = asyncFriend_.clubName;
        mail.onLoad(mailItem);
    }

    /// <summary>
    /// True while a delete request is in flight; it is cleared both on server error and after
    /// success, so later deletes are allowed.
    /// </summary>
    bool b_isDelClicked = false;
    void buttonDel_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // The friend's name fills the {0} slot of the localized confirm text and is shown in red.
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/",
                String.Format(DFCI.DFClocalize("确认将<color=red>{0}</color>移除自己的好友列表吗？"), asyncFriend_.clubName))
                .OnConfirm = (() => StartCoroutine(delFriend()));
    }

    IEnumerator delFriend()
    {
        if (b_isDelClicked)
            yield break;

        b_isDelClicked = true;
        PRIVORARemoveFriendWrapper friendDel = new PRIVORARemoveFriendWrapper();
        friendDel.friendId = asyncFriend_.friendClubId;

        yield return StartCoroutine(friendDel.sync());

        if (friendDel.hasServerError)
        {
            b_isDelClicked = false;
            yield break;
        }
        else
            friendDel.syncToMemory();

        // After the removal is synced, this row closes itself through PRIVORAClose on its own
        // transform.
        UIDFCExtend.PRIVORAClose(transform);
        b_isDelClicked = false;
    }
}
