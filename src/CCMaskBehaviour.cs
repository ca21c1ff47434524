/*
 * Base behaviour for boards. It provides a restartable one-second text countdown, and
 * LoadTeamData, which builds team A from the player's club and team B from a TeamDataInfo, stores
 * both on the club and switches to the CoreGame scene. CountDown keeps one running countdown per
 * board by stopping the earlier enumerator before it starts a new one. LoadTeamData must run as a
 * coroutine, because it waits behind the loading board before it reads the lineup.
 */
using System;
using UnityEngine;
using System.Collections;

/**
 *@file
 *@brief 遮罩行为,在遮罩上使用该行为，会实现对UI所有响应的截取操作
*/

public interface ICCMask
{
    IEnumerator CountDownTime(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null);
}

public class CCMaskBehaviour : MonoBehaviour, ICCMask
{
    [InsColor(0, 1, 0, "向后隐藏")]
    public bool hideBackward = true;

    [InsColor(0, 1, 0, "遮挡上侧货币内容")]
    public bool displayUponTopLine = true;

    /// <summary>
    /// Size of a selected and an unselected tab button (set by the tab boards).
    /// </summary>
    protected Vector2 selectedSize;
    protected Vector2 unselectedSize;

    /// <summary>
    /// The board's own transform, the one that CCClose destroys.
    /// </summary>
    public Transform self
    {
        get { return transform; }
    }

    #region CountDown
    /// <summary>
    /// The countdown now running, kept so that CountDown can stop it. It is null until the first
    /// call.
    /// </summary>
    IEnumerator AllCountDownTime_;
    /// <summary>
    /// 该方法会停掉CountDownTime协程，以防文字结束倒计时不消失
    /// </summary>
    /// <param name="countdownTxt">倒计时文本</param>
    /// <param name="name">文本前部固定显示字段</param>
    /// <param name="countDowntime">总倒计时时间</param>
    /// <param name="taction">判断是否调用下一个倒计时的行为</param>
    public void CountDown(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null)
    {
        if (AllCountDownTime_ != null)
        {
            StopCoroutine(AllCountDownTime_);
        }

        AllCountDownTime_ = CountDownTime(countdownTxt, name, countDowntime, taction);
        StartCoroutine(AllCountDownTime_);
    }

    /// <summary>
    /// 协程计时，文本显示倒计时
    /// </summary>
    /// <param name="countdownTxt">倒计时文本</param>
    /// <param name="name">文本前部固定显示字段</param>
    /// <param name="countDowntime">总倒计时时间</param>
    /// <param name="taction">判断是否调用下一个倒计时的行为</param>
    public virtual IEnumerator CountDownTime(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null)
    {
        // The loop shows countDowntime+1 values. A start of 3 shows 3, 2, 1 and 0 a second apart,
        // and taction(true) runs about four seconds after the start. A negative start calls
        // taction at once.
        while (countDowntime >= 0)
        {
            //显示文本，剩余时间红色显示
            countdownTxt.text = string.Format("{0}<color=red>{1}</color>", name, CCMath.TimeSecondToDDHHMMSS(countDowntime));

            countDowntime--;
            //秒为间隔执行文本操作
            yield return new WaitForSeconds(1.0f);
        }
        //总倒计时计算完成后方法调用
        if (taction != null)
            taction(true);
    }
    #endregion

    #region LoadTeamData
    /// <summary>
    /// 组建比赛双方数据并进入比赛场景: A队为玩家俱乐部当前阵容, B队为teamInfo描述的对手
    /// </summary>
    /// <param name="teamInfo">对手信息</param>
    public IEnumerator LoadTeamData(TeamDataInfo teamInfo)
    {
        // The match type is set first, ahead of the wait and the scene load.
        CoreGameManager.currentMatchType = teamInfo.matchType;
        CMM.current.ui.show<LoadingBoard>();
        // Waits 0.7 s with the loading board showing before it touches the club data.
        yield return new WaitForSeconds(0.7f);

        PlayerClubData club = GM.current.playerClub;
        // syncLineup runs before the lineup is read. A guest club plays with lineupGuest instead
        // of lineup.
        club.syncLineup();

        //A队: 玩家
        Lineup lineup = club.isGuest ? club.lineupGuest : club.lineup;
        TeamData teamAData = new TeamData();
        teamAData.name = club.name;
        teamAData.badgeId = club.badgeId;
        teamAData.jerseyId = club.jerseyId;
        teamAData.borderId = club.borderId;
        teamAData.points = CCEntityFactory.create<Coach>(lineup.coachId).points;
        teamAData.lineup = lineup.cloneField<Lineup>();
        // Team A gets a new array filled element by element, so it never shares cardStartingIds
        // with the club's lineup.
        teamAData.lineup.cardStartingIds = new int[lineup.cardStartingIds.Length];
        for (int i = 0; i < lineup.cardStartingIds.Length; i++)
        {
            teamAData.lineup.cardStartingIds[i] = lineup.cardStartingIds[i];
        }

        // The club's current game settings are copied into the TeamA slots before the TeamB slots
        // are filled from the opponent's lineup.
        club.gameCaptainCardIdTeamA = club.gameCaptainCardId;
        club.gameLendCardIdsTeamA = club.gameLendCardIds;
        club.gameSecretaryClothIdTeamA = club.gameSecretaryClothId;
        club.gameSecretaryFashionClothIdTeamA = club.gameSecretaryFashionClothId;
        club.gameTotalCardListTeamA = club.gameTotalCardList;
        club.gameFormationBuffTeamA = club.gameFormationBuff;
        club.gameCardStartingIdsTeamA = club.gameCardStartingIds;
        club.guildBuffIdTeamA = club.guildBuffId;
        club.gameLotBuffInfoTeamA = club.gameLotBuffInfo;
        club.teamDataA = teamAData;

        //B队: 对手, 卡牌为空时由阵容自己取卡
        if (teamInfo.cards != null)
        {
            // When cards is null, curChallengeCards and arenaCards keep their earlier values.
            club.curChallengeCards = teamInfo.cards;
            // An arena lineup (ArenaTeam) takes its cards from arenaCards.
            if (teamInfo.lineup is ArenaTeam)
            {
                club.arenaCards = teamInfo.cards;
            }
        }
        TeamData teamBData = new TeamData();
        teamBData.name = teamInfo.clubName;
        teamBData.badgeId = teamInfo.badgeId;
        teamBData.jerseyId = teamInfo.jerseyId;
        //主客场球衣冲突时，客队用备用球衣
        if (teamAData.jersey.colorType == teamBData.jersey.colorType)
        {
            // teamBData.jerseyId must be set before this test, because the clash check reads team
            // B's jersey.
            teamBData.jerseyId = teamBData.jersey.backupId;
        }
        teamBData.borderId = teamInfo.borderId;
        teamBData.points = CCEntityFactory.create<Coach>(teamInfo.coachId).points;
        teamBData.lineup = teamInfo.lineup;

        Lineup lineupB = teamInfo.lineup;
        club.gameCaptainCardIdTeamB = lineupB.tmpCaptainCardId;
        // An empty lend list is stored as null, the same as having none.
        if (lineupB.tmpLendCardIdInfos != null && lineupB.tmpLendCardIdInfos.Length != 0)
        {
            club.gameLendCardIdsTeamB = lineupB.tmpLendCardIdInfos;
        }
        else
        {
            club.gameLendCardIdsTeamB = null;
        }
        club.gameSecretaryClothIdTeamB = lineupB.tmpSecretaryClothId;
        club.gameSecretaryFashionClothIdTeamB = lineupB.tmpSecretaryFashionClothId;
        club.gameTotalCardListTeamB = lineupB.tmpTotalCardList;
        club.gameFormationBuffTeamB = lineupB.tmpFormationBuff;
        club.gameCardStartingIdsTeamB = lineupB.cardStartingIds;
        club.gameLotBuffInfoTeamB = lineupB.tmpLotsBuff;
        club.teamDataB = teamBData;

        club.LoadingBusy = true;
        club.qualifyCoutdown = DateTime.Now;
        // The scene load comes last, after both teams and LoadingBusy are stored on the club.
        CMM.current.LoadSceneLevel(CMSceneLevel.CoreGame);
    }
    #endregion
}
