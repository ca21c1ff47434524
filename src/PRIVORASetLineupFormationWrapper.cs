/*
 * Wrappers for the match handler's lineup routes. Each sets its route in the constructor and
 * declares its request and response fields by attribute for the sync base class. syncToMemory runs
 * after a sync. Only the get-lineup wrapper writes data back, putting the starting card ids on the
 * player club's lineup.
 */
using UnityEngine;

public class PRIVORASetLineupFormationWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest] public PRIVORAGameMatchType matchType;
	[PRIVORAAsyncRequest] public int isTeamMateLineup;
	[PRIVORAAsyncRequest] public int formationId;

	public PRIVORASetLineupFormationWrapper()
    {
		route = "game.matchHandler.setLineupFormation";
    }
}

public class PRIVORASaveLineupDataWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest] public PRIVORAGameMatchType matchType;
	[PRIVORAAsyncRequest] public int isTeamMateLineup;
	[PRIVORAAsyncRequest] public int[] cardStartingIds;
	[PRIVORAAsyncRequest] public int tatolAbility;

	public PRIVORASaveLineupDataWrapper()
    {
		route = "game.matchHandler.saveLineupData";
    }

	/// <summary>
	/// Overridden with an empty body, so the base syncToMemory is not run for this route.
	/// </summary>
	public override void syncToMemory()
    {
		// 未使用，此接口返回的数据没有意义，因此不能用于本地化存储，但为了一致性还是加了函数，不然填一个 UI_TEAM 的标志容易出问题
    }
}

public class PRIVORAGetLineupDataWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest] public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncResponse] public int[] cardStartingIds;

	public PRIVORAGetLineupDataWrapper()
    {
        route = "game.matchHandler.getLineupData";
    }

	public override void syncToMemory()
    {
        base.syncToMemory();

        // Runs after the base sync and assigns the response ids to the player club's lineup.
        DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds = cardStartingIds;
    }
}

public class PRIVORAPlacementBallersWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest] public PRIVORAGameMatchType matchType;

    /// <summary>
    /// Each duty field holds a card id. The captain, penalty, free kick, both corner kicks and both
    /// throw-ins are all sent in one request.
    /// </summary>
    [PRIVORAAsyncRequest] public int captainId;
    [PRIVORAAsyncRequest] public int penaltyKickCardId;
    [PRIVORAAsyncRequest] public int freeKickCardId;
    [PRIVORAAsyncRequest] public int rightCornerKickCardId;
    [PRIVORAAsyncRequest] public int leftCornerKickCardId;
    [PRIVORAAsyncRequest] public int rightLineThrowCardId;
    [PRIVORAAsyncRequest] public int leftLineThrowCardId;

    public PRIVORAPlacementBallersWrapper()
    {
        route = "game.matchHandler.setBallerDuty";
    }

    /// <summary>
    /// Adds nothing to the base behaviour.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class PRIVORASetCardSkillOddsWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest] public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest] public int isTeamMateLineup;
	[PRIVORAAsyncRequest] public int[] cards;
	[PRIVORAAsyncRequest] public int[] odds;

	public PRIVORASetCardSkillOddsWrapper()
    {
		route = "game.matchHandler.setCardSkillOdds";
    }

	public override void syncToMemory()
    {
		// 未使用，此接口返回的数据没有意义，因此不能用于本地化存储，但为了一致性还是加了函数
        base.syncToMemory();
    }
}
