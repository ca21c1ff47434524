/*
 * Defines the data shapes for league play: row classes that hold what the server returns (score
 * ranks, fixtures, shot ranks, club line-ups), and wrappers that each set a route string in their
 * constructor and mark fields with request or response attributes. Where a wrapper's syncToMemory
 * copies anything, it calls the base version first. It then writes selected values into
 * GM.current.playerClub. Each copy is guarded so that a field still holding its initial -99, null
 * or default_time leaves the club's value unchanged. LeagueUp reads its columns from a table and
 * maps a 1-based slot number to one of its fifteen pic columns.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class LeagueFlag : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}

public class LeagueIcon : CCTableEnity
{
}

/// <summary>
/// One row of a league score table; the score rank wrapper uses this type for both its current and
/// last-week lists.
/// </summary>
public class LeagueLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id;
    [CCAsyncResponse]
    public int nRobotId;
    [CCAsyncResponse]
    public int isRobot;
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
    public int variation;
    [CCAsyncResponse]
    public int rank;
    [CCAsyncResponse]
    public int race;
    [CCAsyncResponse]
    public int win;
    [CCAsyncResponse]
    public int lose;
    [CCAsyncResponse]
    public int draw;
    [CCAsyncResponse]
    public int loseBall;
    [CCAsyncResponse]
    public int getBall;
    [CCAsyncResponse]
    public int ball;
    [CCAsyncResponse]
    public int score;
    [CCAsyncResponse]
    public int borderId;
    [CCAsyncResponse]
    public int badgeId;
    [CCAsyncResponse]
    public int areaId;
}

/// <summary>
/// One attack-news entry listed by LeagueScoreRankWrapper, pairing ncpName with the goal counts of
/// both sides.
/// </summary>
public class LeagueAttackNews : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string ncpName;
    [CCAsyncResponse]
    public int ncpGoal;
    [CCAsyncResponse]
    public int ourGoal;
}

/// <summary>
/// One row of the shot rank returned through LeagueShotWrapper.
/// </summary>
public class LeagueShotLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string club;
    [CCAsyncResponse]
    public int rank;
    [CCAsyncResponse]
    public int ball;
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public int playerId;
}

/// <summary>
/// Carries no request or response attributes, unlike most classes here, and only pairs an id with a
/// score total.
/// </summary>
public class LeaguePlayerLog
{
    public int id;
    public int scores;
}

/// <summary>
/// Marks its fields with the response attribute even though, unlike the row classes around it, it
/// does not derive from CCAsyncNetEntity.
/// </summary>
public class LeagueResultCard
{
    [CCAsyncResponse]
    public string name;
    [CCAsyncResponse]
    public int level;
    [CCAsyncResponse]
    public int scores;
    [CCAsyncResponse]
    public CardPostionMini position;
}

/// <summary>
/// Holds both sides of a match, A and B, in parallel fields; the string fields start as null, and
/// nothing in this class fills them.
/// </summary>
public class LeagueResultLog
{
    public string returnValuesA = null;

    public string returnValuesB = null;

    public string scoreTimesA = null;

    public string scoreTimesB = null;

    public string formationA = null;

    public string formationB = null;

    public LeagueResultCard[] leagueResultCardA;

    public LeagueResultCard[] leagueResultCardB;
}

/// <summary>
/// One fixture row as listed by LeagueMatchSchedulesWrapper. Numeric fields start at -99 and
/// clubName at null, so a field left unset can be told apart from a real zero.
/// </summary>
public class LeagueRaceTable : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public DateTime time;
    [CCAsyncResponse]
    public LeagueState homeOrGuest;
    [CCAsyncResponse]
    public string clubName = null;
    [CCAsyncResponse]
    public int selfScore = -99;
    [CCAsyncResponse]
    public int enemyScore = -99;
    [CCAsyncResponse]
    public int leagueMatchCount = -99;
    [CCAsyncResponse]
    public int leagueMatchRound = -99;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int clubLevel = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int clubId = -99;
    [CCAsyncResponse]
    public int areaId = -99;
}

/// <summary>
/// Settings row whose columns are marked CCTableCol rather than with the response attribute used
/// elsewhere in this file.
/// </summary>
public class LeagueUp : CCAsyncNetEntity
{
    [CCTableCol]
    public int id;
    [CCTableCol]
    public int promotion;
    [CCTableCol]
    public int downgrade;
    [CCTableCol]
    public int pic1;
    [CCTableCol]
    public int pic2;
    [CCTableCol]
    public int pic3;
    [CCTableCol]
    public int pic4;
    [CCTableCol]
    public int pic5;
    [CCTableCol]
    public int pic6;
    [CCTableCol]
    public int pic7;
    [CCTableCol]
    public int pic8;
    [CCTableCol]
    public int pic9;
    [CCTableCol]
    public int pic10;
    [CCTableCol]
    public int pic11;
    [CCTableCol]
    public int pic12;
    [CCTableCol]
    public int pic13;
    [CCTableCol]
    public int pic14;
    [CCTableCol]
    public int pic15;

    /// <summary>
    /// Ignores the fields of the instance it is called on: it builds a fresh LeagueUp for the given
    /// id through CCEntityFactory and returns that row's pic column for slot i, which is 1-based.
    /// For example, i = 3 selects array index 2, so pic3; i = 1 gives pic1 and i = 15 gives pic15.
    /// Any i below 1 or above 15 falls outside the fifteen-element array and throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int picId(int id, int i)
    {
        LeagueUp leagueUp = CCEntityFactory.create<LeagueUp>(id);
        return new int[]
        {
            leagueUp.pic1,
            leagueUp.pic2,
            leagueUp.pic3,
            leagueUp.pic4,
            leagueUp.pic5,
            leagueUp.pic6,
            leagueUp.pic7,
            leagueUp.pic8,
            leagueUp.pic9,
            leagueUp.pic10,
            leagueUp.pic11,
            leagueUp.pic12,
            leagueUp.pic13,
            leagueUp.pic14,
            leagueUp.pic15
        }[i - 1];
    }
}

/// <summary>
/// Club-wide league status from the getClubMatchInfo route; several fields start at -99 so
/// syncToMemory can tell whether the reply set them.
/// </summary>
public class LeagueWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int matchLevel = -99;
    [CCAsyncResponse]
    public int isOpenMatch;
    [CCAsyncResponse]
    public int matchCount = -99;
    [CCAsyncResponse]
    public ArenaClub enemyClubInfo;
    [CCAsyncResponse]
    public DateTime curTime;
    [CCAsyncResponse]
    public int leagueMatchMaxLevel = -99;
    [CCAsyncResponse]
    public int notifyBeAttack = -99;
    [CCAsyncResponse]
    public int endLeagueCount;

    public LeagueWrapper()
    {
        this.route = "game.playerHandler.getClubMatchInfo";
    }

    /// <summary>
    /// Only five values are copied to the club; isOpenMatch, notifyBeAttack and endLeagueCount are
    /// not copied and stay on the wrapper.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each guard skips a value still at its initial null, -99 or default_time, so a reply that
        // omits a field keeps the club's current value instead of overwriting it with the
        // placeholder.
        if (enemyClubInfo != null)
        {
            GM.current.playerClub.leagueClub = enemyClubInfo;
        }
        if (matchCount != -99)
        {
            GM.current.playerClub.leagueMatchCount = matchCount;
        }
        if (matchLevel != -99)
        {
            GM.current.playerClub.leagueMatchLevel = matchLevel;
        }
        if (curTime != default_time)
        {
            GM.current.playerClub.serverCurrentTime = curTime;
        }
        if (leagueMatchMaxLevel != -99)
        {
            GM.current.playerClub.leagueMatchMaxLevel = leagueMatchMaxLevel;
        }
    }
}

/// <summary>
/// Fetches the shot rank; syncToMemory adds nothing to the base, so results are read from shotRank
/// on the wrapper itself.
/// </summary>
public class LeagueShotWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public LeagueShotLog[] shotRank;

    public LeagueShotWrapper()
    {
        route = "game.playerHandler.getCurLeagueShotRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Sends a round number and a home or guest side and receives a LeagueClub; the card-info wrapper
/// below sends the same two fields but receives a LeagueClubInfo.
/// </summary>
public class getLeagueEnemyInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int nCurRound;
    [CCAsyncRequest]
    public LeagueState bIsHome;
    [CCAsyncResponse]
    public LeagueClub clubData;

    public getLeagueEnemyInfoWrapper()
    {
        route = "game.playerHandler.getLeagueEnemyInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class getLeagueEnemyCardInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int nCurRound;
    [CCAsyncRequest]
    public LeagueState bIsHome;
    [CCAsyncResponse]
    public LeagueClubInfo clubData;

    public getLeagueEnemyCardInfoWrapper()
    {
        route = "game.playerHandler.getLeagueEnemyCardInfo";
    }

    public override void syncToMemory()
    {
    }
}

/// <summary>
/// Full club details, with both line-ups and their card arrays, received by the enemy card-info and
/// club-info wrappers.
/// </summary>
public class LeagueClubInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int nRobotId;
    [CCAsyncResponse]
    public CommonAttribute commonAttribute;
    [CCAsyncResponse]
    public int isRobot;
    [CCAsyncResponse]
    public TotalCards[] tmpTotalCardList;
    [CCAsyncResponse]
    public RankLineUpData lineup;
    [CCAsyncResponse]
    public RankLineUpData lineupGuest;
    [CCAsyncResponse]
    public Card[] lineupGuestCards;
    [CCAsyncResponse]
    public Card[] lineupCards;
    [CCAsyncResponse]
    public int areaId;
}

/// <summary>
/// Fetches the current fixture list as LeagueRaceTable rows; notifyBeAttack here has no
/// initializer, unlike the -99 default on LeagueWrapper.
/// </summary>
public class LeagueMatchSchedulesWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public LeagueRaceTable[] scheduleInfo;
    [CCAsyncResponse]
    public int notifyBeAttack;

    public LeagueMatchSchedulesWrapper()
    {
        this.route = "game.playerHandler.getCurLeagueMatchSchedules";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Score ranks for the current and last week; only matchLevel is copied to the club, and
/// isShowLastWeek keeps -99 if the reply omits it.
/// </summary>
public class LeagueScoreRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int matchLevel = -99;
    [CCAsyncResponse]
    public int isShowLastWeek = -99;
    [CCAsyncResponse]
    public int isOpenMatch;
    [CCAsyncResponse]
    public LeagueLog[] scoreRank;
    [CCAsyncResponse]
    public LeagueAttackNews[] leagueAttackNews;
    [CCAsyncResponse]
    public LeagueLog[] scoreRankLastWeek;

    public LeagueScoreRankWrapper()
    {
        route = "game.playerHandler.getClubMatchScoreRankInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (matchLevel != -99)
        {
            GM.current.playerClub.leagueMatchLevel = matchLevel;
        }
    }
}

/// <summary>
/// Sends only leagueMatchCount and declares no response fields.
/// </summary>
public class LeagueMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int leagueMatchCount;

    public LeagueMatchWrapper()
    {
        this.route = "game.leagueMatchHandler.startLeagueMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Sends both goal counts, a time and a round; it does not override syncToMemory, so the base
/// version runs unchanged.
/// </summary>
public class setLeagueMatchingInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal;
    [CCAsyncRequest]
    public int npcGoal;
    [CCAsyncRequest]
    public int time;
    [CCAsyncRequest]
    public int curRound;

    public setLeagueMatchingInfo()
    {
        this.route = "game.leagueMatchHandler.setLeagueMatchingInfo";
    }
}

/// <summary>
/// Our and their are created in the constructor and carry no request attribute, unlike the scores
/// and team strings beside them; leagueMoney is the only response field.
/// </summary>
public class ExitLeagueMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int quitMidWay;
    [CCAsyncResponse]
    public int leagueMoney = -99;
    [CCAsyncRequest]
    public int leagueMatchCount;
    [CCAsyncRequest]
    public int ourGoal;
    [CCAsyncRequest]
    public int npcGoal;
    [CCAsyncRequest]
    public string teamA = null;
    [CCAsyncRequest]
    public string teamB = null;

    public MatchData our;

    public MatchData their;

    [CCAsyncRequest]
    public int useJoyBtnWin;

    [CCAsyncRequest]
    public string leagueResultLog = null;

    public ExitLeagueMatchWrapper()
    {
        this.route = "game.leagueMatchHandler.finishLeagueMatch";
        this.our = new MatchData();
        this.their = new MatchData();
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // The club's leagueNumbers takes leagueMoney only when the reply moved it away from -99.
        if (leagueMoney != -99)
        {
            GM.current.playerClub.leagueNumbers = this.leagueMoney;
        }
    }
}

/// <summary>
/// Keeps the finish wrapper's fields and sync but uses its own route. The base constructor runs
/// first and sets its route and MatchData pair; this constructor then overwrites the route and
/// replaces both MatchData objects with new ones.
/// </summary>
public class SupplementExitLeagueMatchWrapper : ExitLeagueMatchWrapper
{
    public SupplementExitLeagueMatchWrapper()
    {
        route = "game.leagueMatchHandler.supplementLeagueFinish";
        this.our = new MatchData();
        this.their = new MatchData();
    }
}

/// <summary>
/// Fetches one round's result log as a string; bIsHome is an int here, whereas the enemy-info
/// wrappers use LeagueState.
/// </summary>
public class LeagueMatchReaultWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int nCurRound;
    [CCAsyncRequest]
    public int bIsHome;
    [CCAsyncResponse]
    public string leagueResultLog;

    public LeagueMatchReaultWrapper()
    {
        route = "game.playerHandler.getLeagueMatchResultInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Looks up one club by id, robot fields and area, matching the id, nRobotId, isRobot and areaId
/// fields of a LeagueLog row.
/// </summary>
public class LeagueMatchClubInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int id;
    [CCAsyncRequest]
    public int nRobotId;
    [CCAsyncRequest]
    public int isRobot;
    [CCAsyncRequest]
    public int areaId;
    [CCAsyncResponse]
    public LeagueClubInfo clubData;

    public LeagueMatchClubInfoWrapper()
    {
        route = "game.playerHandler.getLeagueMatchClubInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
