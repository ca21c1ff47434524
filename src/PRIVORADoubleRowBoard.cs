/*
 * Runs the room panel for a two-player team, from seeing who has joined to either moving on to
 * lineup selection or leaving the team. Awake wires the confirm, recruit and quit buttons and
 * subscribes to two server push events. loadData must run before Start, because Start reads the
 * stored team info to choose between cup visuals and star visuals. Confirming, or the
 * select-lineup push arriving, opens PRIVORADoubleRowLineupBoard with the same team info and
 * closes this panel. Recruiting posts a world-channel chat message and starts a cooldown kept in
 * isTime and countDowntime, and OnDestroy removes both push listeners.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 双排房间面板
/// </summary>
public class PRIVORADoubleRowBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected DoubleRowPlayerCell homeCell;
    [SerializeField]
    protected DoubleRowPlayerCell guestCell;
    [SerializeField]
    protected Button confirmBtn;
    [SerializeField]
    protected Button recruitButton;
    [SerializeField]
    protected Button quitBtn;
    [SerializeField]
    protected PRIVORAQualifyStar qualifyStar;
    [SerializeField]
    protected PRIVORAQualityStarSSSGroup starGroup_;
    [SerializeField]
    protected GameObject teamImg;
    [SerializeField]
    protected Image cupTitle_;
    [SerializeField]
    protected GMEController gMEController;
    /// <summary>
    /// Seconds left before recruiting is allowed again; recruitClick resets it to 60, CountDownTime
    /// lowers it, and the wait message prints it.
    /// </summary>
    private int countDowntime = 60;
    /// <summary>
    /// Set only by loadData when teamClubs is present; Start, confirm, recruit, quit and
    /// onSelectLineup all read it.
    /// </summary>
    private PRIVORADoubleRowTeamInfo _teamInfo;
    /// <summary>
    /// Only forwarded to the lineup board, and only for cup matches.
    /// </summary>
    private int matchTypeId_;

    void Awake()
    {
        confirmBtn.onClick.AddListener(confirmClick);
        recruitButton.onClick.AddListener(recruitClick);
        quitBtn.onClick.AddListener(quitClick);
        // The room push reloads this panel from the club's stored team info, and the lineup push
        // moves straight to the lineup board; OnDestroy removes both by name.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowRoomPlayerInfos", onUpdateDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowSelectLineup", onSelectLineup);
    }

    void Start()
    {
        // Cup matches hide the qualify star (through its parent) and the star group and show the
        // cup title; every other match type does the opposite.
        qualifyStar.transform.parent.gameObject.SetActive(_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow);
        starGroup_.gameObject.SetActive(_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow);
        cupTitle_.gameObject.SetActive(_teamInfo.doubleRowMatchType == PRIVORAGameMatchType.CupDoubleRow);
        if (_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow)
        {
            // Score and star count come from the club's stored double-row state, not from the team
            // info.
            qualifyStar.loadData(DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre, false);
            starGroup_.loadStars(DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre, DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowStarNum, 0);
        }
        gMEController.LoadTeamData();
    }

    public void loadData(PRIVORADoubleRowTeamInfo teamInfo)
    {
        // The match type is stored on the club before the null check, so it is kept even when the
        // panel closes; confirm and recruit later read it from the club.
        DFCGM.current.PRIVORAPlayerClub.matchType = teamInfo.doubleRowMatchType;
        // With no clubs the panel closes without storing team info.
        if (teamInfo.teamClubs == null)
        {
            UIDFCExtend.PRIVORAClose(this.transform, false);
            return;
        }

        _teamInfo = teamInfo;
        // Index 0 is the home club; with a single club the guest cell is loaded with null.
        homeCell.loadData(teamInfo.teamClubs[0]);

        if (teamInfo.teamClubs.Length > 1)
        {
            guestCell.loadData(teamInfo.teamClubs[1]);
        }
        else
        {
            guestCell.loadData(null);
        }
        DFCGM.current.PRIVORAPlayerClub.joinTeamChat(false);
        // Only the local club whose id matches the first club sees the confirm button.
        confirmBtn.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.id == teamInfo.teamClubs[0].clubId);
    }

    private void onUpdateDataChanged()
    {
        // Reloads from the club's stored info, so it shows whatever the push handling wrote there.
        loadData(DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo);
    }

    public void SetCupMatchTypeId(int matchTypeId)
    {
        matchTypeId_ = matchTypeId;
    }

    private void confirmClick()//开始按钮
    {
        StartCoroutine(IEconfirm());
    }

    IEnumerator IEconfirm()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var wrapper = new PRIVORADoubleRowSelectLineupWrapper()
        {
            doubleRowTeamId = _teamInfo.doubleRowTeamId,
            doubleRowMatchType = DFCGM.current.PRIVORAPlayerClub.matchType
        };
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops and the confirm button stays visible for a retry.
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        // Hiding confirm first means the panel does not show it again before onSelectLineup closes
        // it.
        confirmBtn.gameObject.SetActive(false);
        onSelectLineup();
    }

    private void onSelectLineup()
    {
        // The lineup board is filled before this panel closes, so _teamInfo must still be set.
        var board = CMM.current.ui.show<PRIVORADoubleRowLineupBoard>("Prefabs/UI/DoubleRow/");
        board.loadData(_teamInfo);
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            board.SetCupMatchTypeId(matchTypeId_);
        }
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }



    /// <summary>
    /// True while the recruit cooldown runs.
    /// </summary>
    private bool isTime;
    /// <summary>
    /// 约人
    /// </summary>
    private void recruitClick()
    {
        if (isTime)
        {
            // Shows the current countDowntime, e.g. 59 right after recruiting, because the
            // coroutine decrements once before its first wait.
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("{0}秒后才能再次招募"), countDowntime), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // A one-element array holding 1, passed unchanged to the chat message.
        int[] clubids = { 1 };
        PRIVORAChatDoubleRowMsg doubleRowMsg = DFCGM.current.chatManager.CreatePRIVORAChattDoubleRowMsg(_teamInfo.doubleRowTeamId, _teamInfo.doubleRowScore, clubids, DFCGM.current.PRIVORAPlayerClub.matchType);
        DFCGM.current.chatManager.SendChatInfo(DFCI.DFClocalize("双排招募"), PRIVORAChatChannel.World, PRIVORAChatType.DoubleRow, 0, null, null, null, doubleRowMsg);
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已发送招募信息到世界频道"), 1.5f);
        isTime = true;
        countDowntime = 60;
        StartCoroutine(CountDownTime());
    }

    public virtual IEnumerator CountDownTime()
    {
        // Starting at 60, the loop runs for the values 60 down to 0, giving 61 one-second waits,
        // and ends at -1 before the cooldown clears; it is virtual, so subclasses may change the
        // timing.
        while (countDowntime >= 0)
        {
            countDowntime--;

            yield return new WaitForSeconds(1);
        }

        isTime = false;
    }
    #region 退出
    private void quitClick()
    {
        CMM.current.playSoundEffect("Audio/closeBoard");
        StartCoroutine(IEQuit());
    }

    IEnumerator IEQuit()
    {
        var wrapper = new PRIVORADoubleRowQuitTeamWrapper()
        {
            doubleRowTeamId = _teamInfo.doubleRowTeamId
        };
        yield return StartCoroutine(wrapper.sync());
        // The panel closes only after the quit request succeeds; on an error it stays open.
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        UIDFCExtend.PRIVORAClose(transform, true);
    }
    #endregion

    private void OnDestroy()
    {
        // Listeners are removed only while the global manager and club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowRoomPlayerInfos");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowSelectLineup");
        }
    }
}
