/*
 * Displays one row of the guild match log. loadData stores the entry and fills in the time, the
 * score or an in-progress label, the result background, both club panels and the points text.
 * Clicking the row later uses the stored entry to request the match result and open the fight
 * detail board. A myScore of -1 marks a match that is still running; it changes the labels and
 * blocks the detail request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CupMatchGuildLogItem : CCMaskBehaviour {
    [SerializeField] protected CupMatchGuildLogPlayerInfo MyPlayerInfo_;
    [SerializeField] protected CupMatchGuildLogPlayerInfo OppositePlayerInfo_;
    [SerializeField] protected Sprite[] result_;
    [SerializeField] protected Image resultBg_;
    [SerializeField] protected Text scoreText_;
    [SerializeField] protected Text logTimeText_;
    [SerializeField] protected Text AddPointsText_;
    [SerializeField] protected Button BtnItem_;
    protected CupMatchGuildLog guildMatchLog_;
    /// <summary>
    /// This object is reused across clicks, and each successful request overwrites every field set
    /// below before the detail board opens.
    /// </summary>
    private LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();
    private void Awake() {
        BtnItem_.onClick.AddListener(ItemClick);
    }

    void ItemClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(gameResultValue());
    }

    IEnumerator gameResultValue() {
        if (guildMatchLog_.myScore == -1) {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("请等待比赛结束！")), 1.5F);
            yield break;
        }
        GetSocietyCupMatchResult request = new GetSocietyCupMatchResult();
        request.logId = guildMatchLog_.logId;
        request.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) { yield break; }
        request.syncToMemory();
        // A reply of "{}" is treated the same as null, so an empty JSON object falls through to
        // the message branch.
        if (request.ResultLog != null && request.ResultLog != "{}") {
            // The integer homeOrGuest is cast directly to the LeagueState enum.
            leagueRaceTable_.homeOrGuest = (LeagueState)guildMatchLog_.homeOrGuest;
            leagueRaceTable_.selfScore = guildMatchLog_.myScore;
            leagueRaceTable_.enemyScore = guildMatchLog_.oppositeScore;
            leagueRaceTable_.clubName = guildMatchLog_.oppositeClub.Name;
            leagueRaceTable_.badgeId = guildMatchLog_.oppositeClub.BadgeId;
            leagueRaceTable_.borderId = guildMatchLog_.oppositeClub.BorderId;
            leagueRaceTable_.clubId = guildMatchLog_.oppositeClub.Id;
            leagueRaceTable_.areaId = guildMatchLog_.oppositeClub.areaId;
            CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, request.ResultLog);
        } else {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("中途退出比赛，无战报详情!")), 1.5F);
        }


    }

    public void loadData(CupMatchGuildLog guildMatchLog) {
        guildMatchLog_ = guildMatchLog;
        bool isRank = false;
        // The hour and minute are padded to two digits while the date parts are not, so a record
        // time of 9:05 prints as "09:05" on the second line.
        logTimeText_.text = string.Format("{0}/{1}/{2}\n{3:d2}:{4:d2}", guildMatchLog.recordTime.Year, guildMatchLog.recordTime.Month,
           guildMatchLog.recordTime.Day, guildMatchLog.recordTime.Hour, guildMatchLog.recordTime.Minute);

        if (guildMatchLog.myScore == -1) {
            // homeOrGuest 0 picks the first in-progress label, and any other value picks the
            // second.
            if (guildMatchLog.homeOrGuest == 0) {
                scoreText_.text = "挑战中";
                scoreText_.fontSize = 20;
            } else {
                scoreText_.text = "被挑战中";
                scoreText_.fontSize = 20;
            }
            // isRank tells both player panels to skip their result text.
            isRank = true;
        } else {
            scoreText_.text = guildMatchLog.myScore + ":" + guildMatchLog.oppositeScore;
        }

        // In-progress rows also reach this line with myScore set to -1. With an oppositeScore of
        // 0, subscore is -1 and the loss sprite is chosen.
        int subscore = guildMatchLog.myScore - guildMatchLog.oppositeScore;
        // result_ needs at least three sprites: index 0 for a win, 1 for a loss and 2 for a draw.
        // For example, a score of 3:1 gives 2, which selects result_[0].
        resultBg_.sprite = subscore > 0 ? result_[0] : subscore < 0 ? result_[1] : result_[2];
        // homeOrGuest 0 marks my club as home and 1 marks the opponent as home. Any other value
        // marks neither.
        MyPlayerInfo_.Show(guildMatchLog.myClub, subscore, guildMatchLog.homeOrGuest == 0, true, isRank);
        OppositePlayerInfo_.Show(guildMatchLog.oppositeClub, subscore, guildMatchLog.homeOrGuest == 1, false, isRank);
        // A draw gets black text with its shadow turned off below, while a win or loss gets white
        // text with the shadow on.
        AddPointsText_.color = subscore == 0 ? Color.black : Color.white;
        // In-progress rows leave AddPointsText_ with whatever text it already had.
        if (guildMatchLog.myScore != -1) {
            if (subscore < 0) {
                AddPointsText_.text = string.Format("对方积分+{0}", guildMatchLog.cupVary);
            } else if (subscore == 0) {
                AddPointsText_.text = string.Format("双方积分+{0}", guildMatchLog.cupVary);
            } else {
                AddPointsText_.text = string.Format("我方积分{0}{1}", "+", guildMatchLog.cupVary);
            }
        }
        Shadow shadow = AddPointsText_.transform.GetComponent<Shadow>();
        if (shadow != null) {
            shadow.enabled = subscore != 0;
        }
    }
}
