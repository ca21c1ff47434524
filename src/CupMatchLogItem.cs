/*
 * Renders one row of a cup match history list and turns its three buttons into server lookups.
 * loadData must run before any click is handled. It stores the log, fills the time, score and
 * result sprite, builds one CupMatchLogInfo per side and hands both to the home and away
 * CupMatchLogPlayerInfo panels. Clicking the row fetches the match report, using the guild or the
 * normal request type depending on isGuild_, and opens LeagueFightDetailBoard with it. Clicking a
 * team button fetches that club's lineup detail and opens ShareBoard with a club built from the
 * stored record plus the fetched data.
 */
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using LitJson;
using DG.Tweening;

public class CupMatchLogItem : CCMaskBehaviour
{
    /// <summary>
    /// 0 胜利背景
    /// 1 失败背景
    /// 2 平局背景
    /// </summary>
    [SerializeField]
    protected Sprite[] result_;

    /// <summary>
    /// 胜负背景
    /// </summary>
    [SerializeField]
    protected Image resultBg_;

    /// <summary>
    /// 比赛比分
    /// </summary>
    [SerializeField]
    protected Text scoreText_;

    /// <summary>
    /// 比赛时间
    /// </summary>
    [SerializeField]
    protected Text logTimeText_;

    /// <summary>
    /// 查看详情
    /// </summary>
    [SerializeField]
    protected Button BtnItem_;

    /// <summary>
    /// 查看自己球队信息
    /// </summary>
    [SerializeField]
    protected Button BtnSelfInfo_;

    /// <summary>
    /// 查看对方球队信息
    /// </summary>
    [SerializeField]
    protected Button BtnInfo_;

    /// <summary>
    /// 主客场
    /// </summary>
    [SerializeField]
    protected Text PosText_;

    /// <summary>
    /// 主场数据
    /// </summary>
    [SerializeField]
    protected CupMatchLogPlayerInfo HomePlayerInfo_;

    /// <summary>
    /// 客场数据
    /// </summary>
    [SerializeField]
    protected CupMatchLogPlayerInfo AwayPlayerInfo_;

    /// <summary>
    /// Set by loadData and read by every click handler, so loadData has to run before the first
    /// click.
    /// </summary>
    private CupMatchLog cupMatchLog_;

    /// <summary>
    /// 战报查看
    /// </summary>
    private LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();
    /// <summary>
    /// Holds the result of the last successful club detail request; showInfoOnClick fills it and
    /// reads it within the same coroutine.
    /// </summary>
    private CupMatchClubInfo cupMatchClubInfo;
    /// <summary>
    /// Starts as the JSON text "{}". gameReaultValue treats that value, or null, as meaning no
    /// report exists.
    /// </summary>
    private string preCupMatchDetail = "{}";

    /// <summary>
    /// Built fresh on each loadData call and kept so that showInfoOnClick can fill an ArenaClub
    /// without reading the log again.
    /// </summary>
    private CupMatchLogInfo HomecupMatchLogClub;
    private CupMatchLogInfo AwaycupMatchLogClub;

    /// <summary>
    /// 是否公会杯
    /// </summary>
    private bool isGuild_ = false;
    /// <summary>
    /// True while matchingFlag marks a pending match (-1 or -2). It blocks the report button and
    /// hides both result labels.
    /// </summary>
    private bool isrank = false;

    /// <summary>
    /// Listeners are added once here; the handlers rely on fields that loadData sets later.
    /// </summary>
    private void Start()
    {
        BtnItem_.onClick.AddListener(Resultclick);
        BtnSelfInfo_.onClick.AddListener(OnSelfInfoClick);
        BtnInfo_.onClick.AddListener(OnInfoClick);
    }

    public void loadData(CupMatchLog Log, bool isGuild)
    {
        cupMatchLog_ = Log;
        isGuild_ = isGuild;
        HomecupMatchLogClub = new CupMatchLogInfo();
        AwaycupMatchLogClub = new CupMatchLogInfo();
        // Shows year/month/day, then zero-padded hour:minute on a second line; for example, hour 9
        // and minute 5 show as 09:05.
        logTimeText_.text = string.Format("{0}/{1}/{2}\n{3:d2}:{4:d2}", Log.ctime.Year, Log.ctime.Month, Log.ctime.Day, Log.ctime.Hour, Log.ctime.Minute);
        // -1 and -2 mark the two waiting states. Any other value shows the final score.
        if(Log.matchingFlag == -1)
        {
            scoreText_.text = "挑战中";
            scoreText_.fontSize = 20;
            isrank = true;
        }
        else if (Log.matchingFlag == -2)
        {
            scoreText_.text = "被挑战中";
            scoreText_.fontSize = 20;
            isrank = true;
        }
        else
        {
            // Plain score text; for example, homeGoal 3 and enemyGoal 1 show as 3:1.
            scoreText_.text = Log.homeGoal + ":" + Log.enemyGoal;
            isrank = false;
        }
        // Positive means the home side scored more. For 2:1, goalDifference is 1 and the win sprite
        // result_[0] is used; result_ needs three entries. In-progress rows still get a sprite
        // from the current goals.
        int goalDifference = Log.homeGoal - Log.enemyGoal;
        resultBg_.sprite = goalDifference > 0 ? result_[0] : goalDifference < 0 ? result_[1] : result_[2];

        HomecupMatchLogClub.clubId = Log.homeClubId;
        HomecupMatchLogClub.clubAreaId = Log.homeClubAreaId;
        HomecupMatchLogClub.name = Log.homeClubName;
        HomecupMatchLogClub.AreaName = Log.homeClubAreaName;
        // The home badge and border come from GM.current.playerClub, not from Log, unlike the away
        // side below.
        HomecupMatchLogClub.badgeId = GM.current.playerClub.badgeId;
        HomecupMatchLogClub.borderId = GM.current.playerClub.borderId;

        // Log.enemy is stored as the opponent's clubId and is also what OnInfoClick sends as the
        // club id.
        AwaycupMatchLogClub.clubId = Log.enemy;
        AwaycupMatchLogClub.clubAreaId = Log.enemyClubAreaId;
        AwaycupMatchLogClub.name = Log.enemyClubName;
        AwaycupMatchLogClub.AreaName = Log.enemyClubAreaName;
        AwaycupMatchLogClub.badgeId = Log.enemyClubBadgeId;
        AwaycupMatchLogClub.borderId = Log.enemyClubBorderId;

        // Both sides get the same goalDifference; the away panel (index 1) negates it itself, so 2:1 reads
        // win here and loss there.
        HomePlayerInfo_.Show(HomecupMatchLogClub, goalDifference, Log.homeOrAway == 0, 0,isrank);
        // homeOrAway 0 marks the home panel as 主 and 1 marks the away panel; any other value
        // labels both panels 客.
        AwayPlayerInfo_.Show(AwaycupMatchLogClub, goalDifference, Log.homeOrAway == 1, 1,isrank);
    }

    private void Resultclick()
    {
        // The report request waits on the server, so it runs as a coroutine on this component.
        StartCoroutine(gameReaultValue());
    }

    /// <summary>
    /// A pending match stops at a message, and a server error ends the coroutine with no message.
    /// Otherwise the report is stored and the detail board opens.
    /// </summary>
    private IEnumerator gameReaultValue()
    {
        if (isrank)
        {
            CMM.current.ui.showSingletonMessage(l.localize("请等待比赛结束"), 1.5f);
            yield break;
        }

        // Guild and normal cups use separate request types that are filled and checked the same
        // way.
        if (isGuild_)
        {
            var req = new GetPreSocietyCupMatchResultDetail();
            // matchId comes from the player's club and resultId from this row.
            req.matchId = GM.current.playerClub.matchId;
            req.resultId = cupMatchLog_.resultId;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            preCupMatchDetail = req.preCupMatchDetail;
        }
        else
        {
            var req = new GetPreCupMatchResultDetail();
            req.matchId = GM.current.playerClub.matchId;
            req.resultId = cupMatchLog_.resultId;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            preCupMatchDetail = req.preCupMatchDetail;
        }

        // The table is filled from the opponent's side: enemy name, badge, border, club id and
        // area, plus both scores.
        leagueRaceTable_.homeOrGuest = (LeagueState)cupMatchLog_.homeOrAway;
        leagueRaceTable_.selfScore = cupMatchLog_.homeGoal;
        leagueRaceTable_.enemyScore = cupMatchLog_.enemyGoal;
        leagueRaceTable_.clubName = cupMatchLog_.enemyClubName;
        leagueRaceTable_.badgeId = cupMatchLog_.enemyClubBadgeId;
        leagueRaceTable_.borderId = cupMatchLog_.enemyClubBorderId;
        leagueRaceTable_.clubId = cupMatchLog_.enemy;
        leagueRaceTable_.areaId = cupMatchLog_.enemyClubAreaId;
        // A null or "{}" detail means no report is shown. The table filled above is then left
        // unused.
        if (this.preCupMatchDetail == null || this.preCupMatchDetail == "{}")
        {
            CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
            yield break;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, this.preCupMatchDetail);
    }

    private void OnSelfInfoClick()
    {
        // The own club passes npc 0, so showInfoOnClick keeps its real area id.
        StartCoroutine(showInfoOnClick(0, cupMatchLog_.homeClubId, cupMatchLog_.homeClubAreaId, true));
    }

    private void OnInfoClick()
    {
        // The opponent passes NpcId; any positive value makes the shown area id -99.
        StartCoroutine(showInfoOnClick(cupMatchLog_.NpcId, cupMatchLog_.enemy, cupMatchLog_.enemyClubAreaId, false));
    }

    /// <summary>
    /// 查看球队信息
    /// </summary>
    private IEnumerator showInfoOnClick(int npc, int ClubId,int AreaId,bool isSelf)
    {
        // Same guild/normal split as gameReaultValue; a server error ends the coroutine before
        // ShareBoard is opened.
        if (isGuild_)
        {
            var req = new GetPreSocietyCupMatchResultClubDetail();
            req.matchId = GM.current.playerClub.matchId;
            req.resultId = cupMatchLog_.resultId;
            req.otherClubId = ClubId;
            req.otherClubAreaId = AreaId;
            req.otherNpcId = npc;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            req.syncToMemory();
            cupMatchClubInfo = req.preCupMatchClubDetail;
        }
        else
        {
            var req = new GetPreCupMatchResultClubDetail();
            req.matchId = GM.current.playerClub.matchId;
            req.resultId = cupMatchLog_.resultId;
            req.otherClubId = ClubId;
            req.otherClubAreaId = AreaId;
            req.otherNpcId = npc;
            yield return StartCoroutine(req.sync());
            if (req.hasServerError)
            {
                yield break;
            }
            req.syncToMemory();
            cupMatchClubInfo = req.preCupMatchClubDetail;
        }
        // Identity fields come from the records built in loadData, while attributes and lineups
        // come from the fetched detail.
        ArenaClub club = new ArenaClub();
        string clubAreaName;
        if (isSelf)
        {
            club.id = HomecupMatchLogClub.clubId;
            club.borderId = HomecupMatchLogClub.borderId;
            club.clubName = HomecupMatchLogClub.name;
            club.badgeId = HomecupMatchLogClub.badgeId;
            clubAreaName = HomecupMatchLogClub.AreaName;
        }
        else
        {
            club.id = AwaycupMatchLogClub.clubId;
            club.borderId = AwaycupMatchLogClub.borderId;
            club.clubName = AwaycupMatchLogClub.name;
            club.badgeId = AwaycupMatchLogClub.badgeId;
            clubAreaName = AwaycupMatchLogClub.AreaName;
        }

        club.commonAttribute = cupMatchClubInfo.commonAttribute;
        club.clubAreaName = clubAreaName;
        // For example, npc 0 with AreaId 5 keeps 5, while npc 3 gives -99.
        club.clubAreaId = npc > 0 ? -99 : AreaId;
        club.tmpTotalCardList = cupMatchClubInfo.tmpTotalCardList;
        club.lineup = cupMatchClubInfo.lineup;
        club.lineupGuest = cupMatchClubInfo.lineupGuest;
        club.lineupGuestCards = cupMatchClubInfo.lineupGuestCards;
        club.lineupCards = cupMatchClubInfo.lineupCards;

        CMM.current.playSoundEffect("Audio/hitButton");
        // lineupCards is passed both inside club and as a separate argument.
        CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(club, cupMatchClubInfo.lineupCards, clubAreaName, false);
    }
}

/// <summary>
/// A plain record for one side of a match. loadData builds it, and both the panels and
/// showInfoOnClick read the same instance.
/// </summary>
public class CupMatchLogInfo
{
    public int clubId;
    public int badgeId;
    public int borderId;
    public string name;
    public int clubAreaId;
    public string AreaName;
}
