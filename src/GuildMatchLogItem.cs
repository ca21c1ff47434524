/*
 * Shows one guild-match log entry as a clickable row. loadData stores the log and fills the date,
 * the score, the result sprite, both clubs' panels and the points line, all from the score
 * difference. A click plays a sound and starts a coroutine that requests the match result by the
 * stored log id. It then opens the fight-detail board, or shows a short message when no usable
 * result comes back. loadData must run before any click, since the coroutine reads the stored log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class GuildMatchLogItem : CCMaskBehaviour
{
    [SerializeField]
    protected GuildMatchLogPlayerInfo MyPlayerInfo_;
    [SerializeField]
    protected GuildMatchLogPlayerInfo OppositePlayerInfo_;
    [SerializeField]
    protected Sprite[] result_;
    [SerializeField]
    protected Image resultBg_;
    [SerializeField]
    protected Text scoreText_;
    [SerializeField]
    protected Text logTimeText_;
    [SerializeField]
    protected Text AddPointsText_;
    [SerializeField]
    protected Button BtnItem_;
    /// <summary>
    /// Log set by loadData; the click coroutine reads its logId and passes it to the detail board.
    /// </summary>
    protected GuildMatchLog guildMatchLog_;
    void Awake()
    {
        this.BtnItem_.onClick.AddListener(this.ItemClick);
    }
    void ItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(gameResultValue());
    }
    IEnumerator gameResultValue()
    {
        GuildMatchResultWrapper wp = new GuildMatchResultWrapper();
        wp.logId = guildMatchLog_.logId;
        yield return StartCoroutine(wp.sync());

        if (wp.hasServerError) {
            // On a server error nothing is shown, not even the message.
            yield break;
        }

        wp.syncToMemory();

        // A null result or the literal "{}" counts as no fight detail, so the message is shown
        // instead of the board.
        if (wp.guildMatchResultLog != null && wp.guildMatchResultLog != "{}") {
            CMM.current.ui.show<GuildMatchFightDetailBoard>().loadData(guildMatchLog_, wp.guildMatchResultLog);
        } else {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("中途退出比赛，无战报详情!")), 1.5F);
        }
    }

    public void loadData(GuildMatchLog guildMatchLog)
    {
        guildMatchLog_ = guildMatchLog;
        logTimeText_.text = guildMatchLog.recordTime.ToShortDateString();
        scoreText_.text = guildMatchLog.myScore + ":" + guildMatchLog.oppositeScore;
        // Difference from this side's point of view. For example, 3:1 gives 2 and picks
        // result_[0], 1:3 gives -2 and picks result_[1], and 2:2 gives 0 and picks result_[2].
        int goals = guildMatchLog.myScore - guildMatchLog.oppositeScore;
        resultBg_.sprite = goals > 0 ? result_[0] : goals < 0 ? result_[1] : result_[2];
        MyPlayerInfo_.Show(guildMatchLog.myClub, goals, guildMatchLog.homeOrGuest == 0 , true);
        OppositePlayerInfo_.Show(guildMatchLog.oppositeClub, goals, guildMatchLog.homeOrGuest == 1 , false);
        // A draw gets black text with its shadow turned off below; a win or loss gets white text
        // with the shadow on.
        AddPointsText_.color = (guildMatchLog.myScore == guildMatchLog.oppositeScore)? Color.black : Color.white;
        if (goals < 0) {
            AddPointsText_.text = string.Format("对方积分+{0}", guildMatchLog.cupVary);
        }
        else if (goals == 0) {
            AddPointsText_.text = string.Format("双方积分+{0}", guildMatchLog.cupVary);
        }
        else {
            AddPointsText_.text = string.Format("我方积分+{0}", guildMatchLog.cupVary);
        }
        var shadow = AddPointsText_.transform.GetComponent<Shadow>();
        if (shadow != null){
            shadow.enabled = (goals == 0) ? false : true;
        }
    }
}
