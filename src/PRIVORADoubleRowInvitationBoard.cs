/*
 * Shows an invitation popup for a two-player team and handles accepting it. loadData fills the
 * title and message from the first club's name and the match type, shows a suggested league level
 * for the team's score, and starts a 60-second timer that closes the popup. Accepting first checks
 * the player's qualification, then in a coroutine leaves any current team, joins the invited one,
 * and on success replaces all boards with PRIVORADoubleRowBoard. The isClick flag blocks repeat
 * accepts while the requests run; cancel, close, the timeout and any server response all close the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 双排邀请面板
/// </summary>
public class PRIVORADoubleRowInvitationBoard : MonoBehaviour
{
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text score_;
    [SerializeField]
    protected Button btnConfirm_;
    [SerializeField]
    protected Button btnCancel_;
    [SerializeField]
    protected Button btnClose_;
    [SerializeField]
    protected Text title_;
    /// <summary>
    /// Set by loadData; confirm reads its score and team id.
    /// </summary>
    PRIVORADoubleRowTeamInfo info_;
    void Awake()
    {
        btnConfirm_.onClick.AddListener(OnConfirmClick);
        btnCancel_.onClick.AddListener(OnCancelClick);
        btnClose_.onClick.AddListener(OnCloseClick);
    }

    public void loadData(PRIVORADoubleRowTeamInfo info)
    {
        info_ = info;

        if (info.doubleRowMatchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            title_.text = "双人杯赛邀请";
            // The first club in the team is treated as the inviter; cup matches get their own
            // title and wording.
            name_.text = info.teamClubs[0].name + "邀请您一起组队杯赛";
        }
        else
        {
            title_.text = "双排邀请";
            name_.text = info.teamClubs[0].name + "邀请您一起双排上分";
        }
        score_.text = "适合联赛等级:" + DFCGM.current.PRIVORAPlayerClub.getDoubleRowTeamLevel(info.doubleRowScore).ToString();

        // The timer runs for the values 60 down to 0, giving 61 one-second waits before the popup
        // closes.
        StartCoroutine(CountDownTime(60));
    }

    public virtual System.Collections.IEnumerator CountDownTime(int countDowntime)
    {
        while (countDowntime >= 0)
        {
            countDowntime--;

            yield return new WaitForSeconds(1);
        }

        OnCloseClick();
    }

    /// <summary>
    /// Set while the quit and join requests run, so extra taps are ignored; it is cleared on every
    /// exit path of the coroutine.
    /// </summary>
    bool isClick;
    private void OnConfirmClick()//接受邀请
    {
        if (isClick)
        {
            return;
        }

        // An unqualified player gets a message and the popup closes without sending any request.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualified(info_.doubleRowScore))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("联赛等级不符合"), 1.5f);
            OnCloseClick();
            return;
        }

        isClick = true;

        StartCoroutine(jionTeam());
    }

    IEnumerator jionTeam()
    {
        // The player leaves their current team first, but only if stored info with a positive team
        // id exists; a failed quit aborts the join and allows another try.
        if (DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo != null && DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId > 0)
        {
            PRIVORADoubleRowQuitTeamWrapper quitRequest = new PRIVORADoubleRowQuitTeamWrapper();
            quitRequest.doubleRowTeamId = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId;
            yield return StartCoroutine(quitRequest.sync());
            if (quitRequest.hasServerError)
            {
                isClick = false;
                yield break;
            }
            quitRequest.syncToMemory();
            quitRequest = null;
        }

        PRIVORADoubleRowJoinTeamWrapper request = new PRIVORADoubleRowJoinTeamWrapper();
        request.doubleRowTeamId = info_.doubleRowTeamId;
        yield return StartCoroutine(request.sync());

        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        
        request.syncToMemory();

        // 0 opens the room, and 1, 2, 3, -2 and -3 map to messages; any other value shows nothing,
        // and the popup still closes.
        switch (request.state)
        {
            case 0:
                // All boards are cleared before the room board opens, so it becomes the only board
                // shown.
                CMM.current.ui.ClearAllBoards();
                CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/").loadData(request.doubleRowTeamInfo);
                break;
            case 1:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("联赛等级不符合"), 1.5f);
                break;
            case 2:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("房间已满"), 1.5f);
                break;
            case 3:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("房间已关闭"), 1.5f);
                break;
            case -2:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已在队伍中"), 1.5f);
                break;
            case -3:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已在比赛房间中"), 1.5f);
                break;
        }
        isClick = false;
        OnCloseClick();
    }

    private void OnCancelClick()
    {
        OnCloseClick();
    }

    protected void OnCloseClick()
    {
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
}
