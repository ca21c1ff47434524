/*
 * Declares server-fed entities for notices and novice missions, plus lineup variants that differ
 * only in where their cards come from. Notice chooses its memo text by system language, and
 * NoticeWrapper carries a notice array under its own route. Each Lineup subclass answers
 * getCardBaseById its own way. The player-club teams search one card collection on
 * GM.current.playerClub by id. The NPC career teams build a new numbered NPCCareer entity through
 * CCEntityFactory. NPCTeamCareer2 to 13 derive from NPCTeamCareer1, keep its jerseyId column and
 * change only the type they create.
 */
using UnityEngine;
using UniLinq;

public class Notice : CCAsyncNetEntity
{
    [CCTableCol]
    [CCAsyncResponse]
    public string title;

    /// <summary>
    /// Backing store for memo outside English; only the memo setter below writes it.
    /// </summary>
    string memo_;

    [PRIVORATableCol]
    public string enMemo;
    
	/// <summary>
	/// The getter switches on the current system language: English returns enMemo, and any other
	/// language returns memo_. The setter writes only memo_, so after memo = "x" an English client
	/// still reads enMemo rather than "x".
	/// </summary>
	[CCTableCol]
	[CCAsyncResponse]
    public string memo
	{
		get
		{ 
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
                return enMemo;

            return memo_;
        }
		set
		{
			memo_ = value;
		}
	}
}
public class NoticeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public Notice[] notices;
    /// <summary>
    /// Fixes the route this wrapper is requested on. It adds no override, so syncToMemory applies
    /// only the shared player fields from SyncToMemoryObject, and notices stay on the wrapper.
    /// </summary>
    public NoticeWrapper() { route = "game.playerHandler.getInteriorNotice"; }
}

public class NoviceServer : CCAsyncNetEntity
{
    [CCTableCol]
    public int id;

    [CCTableCol]
    public string missionId;
}

public class ArenaTeam : Lineup
{
	[CCTableCol] public int jerseyId;

	/// <summary>
	/// Looks the id up in the club's arena cards, and FirstOrDefault returns null when no card
	/// matches. The sibling teams below apply the same rule to their own collection.
	/// </summary>
	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.arenaCards.FirstOrDefault(a => a.id == id);
    }
}
public class TacticianMyTeam : Lineup
{
    protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.tacticianMyCards.FirstOrDefault(a => a.id == id);
    }
}

public class TacticianTeam : Lineup
{
	[CCTableCol] public int jerseyId;

	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.tacticianCards.FirstOrDefault(a => a.id == id);
    }
}
public class PKMatchTeam: Lineup
{
	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.PKMatchCards.FirstOrDefault(a => a.id == id);
    }
}
public class PVPTeam : Lineup
{
    /// <summary>
    /// Starts at -99, the marker SyncToMemoryObject treats as not received.
    /// </summary>
    [CCAsyncResponse]
    public int clubLevel = -99;
    [CCAsyncResponse]
    public int jerseyId;
    [CCAsyncResponse]
    public int badgeId;
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
	public int borderId;

	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.pvpCards.FirstOrDefault(a => a.id == id);
    }
}
public class ChallengeTeam : Lineup
{
    [CCAsyncResponse]
    public int clubLevel = -99;
    [CCAsyncResponse]
    public int badgeId;
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
	public int borderId;
	[CCAsyncResponse]
    public int jerseyId;

	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.curChallengeCards.FirstOrDefault(a => a.id == id);
    }
}
public class FriendChallengeTeam : Lineup
{
	protected override CardBase getCardBaseById(int id)
    {
        return GM.current.playerClub.friendChallengeCards.FirstOrDefault(a => a.id == id);
    }
}
public class NPCTeamCareer1 : Lineup
{
	[CCTableCol] public int jerseyId;

	/// <summary>
	/// Creates a fresh NPCCareer1 through CCEntityFactory from the id rather than searching the
	/// club; each numbered subclass overrides only this call.
	/// </summary>
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer1>(id);
	}
}
public class NPCCareer1 : CardBase
{
	[CCTableCol]
	public int star;

	private string memo_;
	/// <summary>
	/// A plain get/set over memo_, without Notice's language switch.
	/// </summary>
	public override string memo
	{
		get
		{
			return memo_;
		}
		set
		{
			memo_ = value;
		}
	}
}

public class NPCTeamCareer2 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer2>(id);
	}
}
/// <summary>
/// Adds no members; it differs from NPCCareer1 only by type, as do NPCCareer3 to 13.
/// </summary>
public class NPCCareer2 : NPCCareer1 {}

public class NPCTeamCareer3 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer3>(id);
	}
}
public class NPCCareer3 : NPCCareer1 {}

public class NPCTeamCareer4 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer4>(id);
	}
}
public class NPCCareer4 : NPCCareer1 {}


public class NPCTeamCareer5 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer5>(id);
	}
}
public class NPCCareer5 : NPCCareer1 {}

public class NPCTeamCareer6 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer6>(id);
	}
}
public class NPCCareer6 : NPCCareer1 {}

public class NPCTeamCareer7 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer7>(id);
	}
}
public class NPCCareer7 : NPCCareer1 {}

public class NPCTeamCareer8 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer8>(id);
	}
}
public class NPCCareer8 : NPCCareer1 {}

public class NPCTeamCareer9 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer9>(id);
	}
}
public class NPCCareer9 : NPCCareer1 {}

public class NPCTeamCareer10 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer10>(id);
	}
}
public class NPCCareer10 : NPCCareer1 {}

public class NPCTeamCareer11 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer11>(id);
	}
}
public class NPCCareer11 : NPCCareer1 {}

public class NPCTeamCareer12 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer12>(id);
	}
}
public class NPCCareer12 : NPCCareer1 {}

public class NPCTeamCareer13 : NPCTeamCareer1
{
	protected override CardBase getCardBaseById(int id)
	{
		return CCEntityFactory.create<NPCCareer13>(id);
	}
}
public class NPCCareer13 : NPCCareer1 {}
