/*
 * Shows one recommended club with its border, levels, rank and last-online text, and offers two
 * actions: sending a friend application and opening the club's visiting card. loadData fills the
 * row and stores asyncFriend_, which both handlers read. The add path sends an application, and on
 * success hides addButton_ and shows a waiting message; b_isClicked stops repeats while a request
 * is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAFriendRecommendItem : MonoBehaviour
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
    protected Text vipLevelText_;

    [SerializeField]
    protected Text rankText_;

    [SerializeField]
    protected Text onlineTimeText_;

    [SerializeField]
    protected Button addButton_;

    [SerializeField]
    protected Button infoButton_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Set only by loadData; addFriend and showInfo both read the club id from it.
    /// </summary>
    private PRIVORAAsyncFriend asyncFriend_;

    void Start()
    {
        addButton_.onClick.AddListener(addButton_click);
        infoButton_.onClick.AddListener(infoButton_click);
    }

    public void loadData(PRIVORAAsyncFriend asyncFriend)
    {
        asyncFriend_ = asyncFriend;
        // Border and badge are drawn under clubBorderTrans_ from the recommended club's ids.
        DFCGM.current.PRIVORAPlayerClub.loadBorder(
                asyncFriend.friendClubId,
                asyncFriend.borderId,
                asyncFriend.badgeId,
                clubBorderTrans_.transform);
        nameText_.text = asyncFriend.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(asyncFriend.friendClubId);
        }
        clubLevelText_.text = asyncFriend.clubLevel.ToString();
        vipLevelText_.text = "VIP." + asyncFriend.vipLevel.ToString();
        rankText_.text = asyncFriend.qualifyRank.ToString();
        // When serverTime equals this fixed DateTime the online label is left unchanged.
        if (DFCGM.current.PRIVORAPlayerClub.serverTime != new DateTime(2010, 1, 1, 1, 1, 1))
        {
            TimeSpan enterGameTime = new TimeSpan(asyncFriend.enterGameTime.Ticks);
            TimeSpan now = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.serverTime.Ticks);
            //计算时间差
            String timeSpan = null;
            // The gap is made non-negative, so the same label results whether enterGameTime is
            // before or after serverTime.
            TimeSpan intevalTime = enterGameTime.Subtract(now).Duration();
            if (intevalTime.Days < 1)
            {
                // Hours is a component, not a total: 0h30m and 1h30m both reach the second label,
                // and only a gap of five minutes or less in total reaches the first.
                if (intevalTime.Hours <= 1)
                {
                    if (intevalTime.TotalMinutes <= 5)
                        timeSpan = DFCI.DFClocalize("在线");
                    else
                        timeSpan = DFCI.DFClocalize("刚刚");
                }
                else if (intevalTime.Hours > 1)
                {
                    // Example: a gap of 23h59m gives Hours 23 and shows "23" plus the hours label.
                    timeSpan = intevalTime.Hours.ToString() + DFCI.DFClocalize("小时");
                }
            }
            else if (intevalTime.Days >= 1 && intevalTime.Days <= 7)
            {
                // Exactly 7 days still lands here; 7 days 23 hours also shows "7" since only whole
                // days count.
                timeSpan = intevalTime.Days.ToString() + DFCI.DFClocalize("天");
            }
            else if (intevalTime.Days > 7)
            {
                timeSpan = DFCI.DFClocalize("1周以上");
            }
            onlineTimeText_.text = timeSpan;
        }
    }

    /// <summary>
    /// Guards addFriend against overlapping requests; reset on server error and after success.
    /// </summary>
    bool b_isClicked = false;
    void addButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(addFriend());
    }
    IEnumerator addFriend()
    {
        if (b_isClicked)
            yield break;

        b_isClicked = true;
        // 1. request online service
        PRIVORAAddFriendApplyWrapper friendAddApply = new PRIVORAAddFriendApplyWrapper();
        friendAddApply.applyClubId = asyncFriend_.friendClubId;

        // Waits for the application request; a server error clears the guard and leaves the button
        // visible so the player can retry.
        yield return StartCoroutine(friendAddApply.sync());

        if (friendAddApply.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }
        else
            friendAddApply.syncToMemory();

        // loadData never reactivates addButton_, so this row cannot send another application once
        // one succeeds.
        addButton_.gameObject.SetActive(false);

        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("等待对方同意"), 1.5f);
        b_isClicked = false;
    }

    void infoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper getVisitingCardWrapper = new PRIVORAGetVisitingCardFalgWrapper();
        getVisitingCardWrapper.visitedClubId = asyncFriend_.friendClubId;
        yield return StartCoroutine(getVisitingCardWrapper.sync());

        if (getVisitingCardWrapper.hasServerError)
            yield break;
        else
            getVisitingCardWrapper.syncToMemory();

        // In this row the card opens when visitCardFlag is non-zero or the club is the player's
        // own; otherwise the not-opened message is shown.
        if (getVisitingCardWrapper.visitCardFlag != 0 || DFCGM.current.PRIVORAPlayerClub.id == asyncFriend_.friendClubId)
        {
            var share = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
            share.onLoad(asyncFriend_.friendClubId, getVisitingCardWrapper.visitCardFlag, getVisitingCardWrapper.doubleFlag);
        }
        else
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
    }
}
