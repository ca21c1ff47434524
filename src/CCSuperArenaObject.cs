/*
 * Defines the super arena wrappers and the rank row they return. Each wrapper sets its route
 * string in the constructor, and syncToMemory calls the base version first. The wrappers that copy
 * anything write a value into GM.current.playerClub only when it differs from its initial null or
 * default_time. Settlement and exit wrappers send both goal counts, the opposing club id and a
 * detailed result string, and their numeric fields start at -99.
 */
using System;

/// <summary>
/// Of the two times received, only serverCurrentTime is copied to the club; nextSuperArenaMatchTime
/// stays on the wrapper.
/// </summary>
public class ResetNextSuperArenaTimeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public DateTime nextSuperArenaMatchTime = default_time;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;

    public ResetNextSuperArenaTimeWrapper()
    {
        route = "game.superArenaHandler.resetNextSuperArenaTime";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (this.serverCurrentTime != default_time)
        {
            GM.current.playerClub.serverCurrentTime = this.serverCurrentTime;
        }
    }
}

public class GetSuperArenaMatchLogWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public SuperArenaLog[] superArenaLogs;

    public GetSuperArenaMatchLogWrapper()
    {
        route = "game.superArenaHandler.getSuperArenaMatchLog";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// Returns the caller's own rank entry apart from the full list; nothing is copied to the club.
/// </summary>
public class GetSuperArenaRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public SuperArenaData mySuperArenaData;
    [CCAsyncResponse]
    public SuperArenaData[] superArenaDataList;

    public GetSuperArenaRankWrapper()
    {
        route = "game.rankHandler.getSuperArenaRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// A rank entry; every field except serverName starts at -99 or null, so an unset value can be told
/// apart from a real one.
/// </summary>
public class SuperArenaData : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int clubId = -99;
    [CCAsyncResponse]
    public string clubName = null;
    [CCAsyncResponse]
    public int rank = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int areaId = -99;
    [CCAsyncResponse]
    public int grade = -99;
    [CCAsyncResponse]
    public string serverName;
}

public class GetSuperArenaRewardsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup[] rewardList;

    public GetSuperArenaRewardsWrapper()
    {
        route = "game.superArenaHandler.getSuperArenaRewards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // A null list keeps the club's previous rewardList; otherwise the club holds this same
        // array reference rather than a copy.
        if (rewardList != null)
        {
            GM.current.playerClub.rewardList = this.rewardList;
        }
    }
}

public class GetSuperArenaMatchDetailResultById : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int detailResultId = -99;
    [CCAsyncResponse]
    public string detailedResult;

    public GetSuperArenaMatchDetailResultById()
    {
        route = "game.superArenaHandler.getSuperArenaMatchDetailResultById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class SuperArenaChallengeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int multiple;
    [CCAsyncResponse]
    public SuperArenaClub superArenaClub;
    [CCAsyncResponse]
    public ArenaTeam arenaLineup;
    [CCAsyncResponse]
    public Card[] arenaCards;

    public SuperArenaChallengeWrapper()
    {
        route = "game.superArenaHandler.superArenaChallenge";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each of the three results is checked and copied on its own, so a reply carrying only
        // some of them updates just those.
        if (this.superArenaClub != null)
        {
            GM.current.playerClub.superArenaClub = this.superArenaClub;
        }
        if (this.arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = this.arenaLineup;
        }
        if (this.arenaCards != null)
        {
            GM.current.playerClub.arenaCards = this.arenaCards;
        }
    }
}

/// <summary>
/// TotalGrade and changeGrade are response fields, but syncToMemory copies neither to the club; our
/// and their carry no request attribute.
/// </summary>
public class SuperArenaSettlementWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal = -99;
    [CCAsyncRequest]
    public int npcGoal = -99;
    [CCAsyncRequest]
    public int superArenaClubId = -99;
    [CCAsyncRequest]
    public int useJoyBtnWin = -99;
    [CCAsyncResponse]
    public int totalGrade = -99;
    [CCAsyncResponse]
    public int changeGrade = -99;
    [CCAsyncRequest]
    public string detailedResult = null;

    public MatchData our;

    public MatchData their;

    public SuperArenaSettlementWrapper()
    {
        this.route = "game.superArenaHandler.superArenaSettlement";
        this.our = new MatchData();
        this.their = new MatchData();
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Unlike the settlement wrapper it has no MatchData pair or useJoyBtnWin, and detailedResult has
/// no initializer.
/// </summary>
public class ExitSuperArenaMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal = -99;
    [CCAsyncRequest]
    public int npcGoal = -99;
    [CCAsyncRequest]
    public int superArenaClubId = -99;
    [CCAsyncRequest]
    public string detailedResult;

    public ExitSuperArenaMatchWrapper()
    {
        route = "game.superArenaHandler.forceQuitsuperArenaMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// Reuses the settlement fields on its own route; the base constructor runs first, so the route and
/// both MatchData objects it sets are replaced here.
/// </summary>
public class SupplementFinishSuperArenaWrapper : SuperArenaSettlementWrapper
{
    public SupplementFinishSuperArenaWrapper()
    {
        route = "game.superArenaHandler.supplementFinishSuperArenaMatch";
        this.our = new MatchData();
        this.their = new MatchData();
    }
}
