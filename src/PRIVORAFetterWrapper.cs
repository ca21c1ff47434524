/// <summary>
/// Reads all match lineups and the chosen lineup ids from game.matchHandler.getMatchAllLienupInfo
/// and copies them into the player club. The other types are the lineup entry (lineup plus cards),
/// an empty table entity, and a request wrapper that sends a match type and lineup index to
/// game.matchHandler.setMatchLienupId.
/// </summary>
public class PRIVORAGetMatchAllLienupInfo : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORALienupInfo[] lineupList;
	[PRIVORAAsyncResponse]
	public int chooseLineupId;
	[PRIVORAAsyncResponse]
	public int chooseDoubleRowLineupId;
	public PRIVORAGetMatchAllLienupInfo()
	{
		route = "game.matchHandler.getMatchAllLienupInfo";
	}

	public override void syncToMemory()
	{
		DFCGM.current.PRIVORAPlayerClub.selectIndex = chooseLineupId;
		DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId = chooseDoubleRowLineupId;
		DFCGM.current.PRIVORAPlayerClub.dFClineupList = lineupList;
		// Chosen ids are 1-based, so id 2 reads lineupList[1]. An id of 0 or below leaves the
		// qualify start lineup and cards as they were.
		if (chooseLineupId > 0)
		{
			DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = lineupList[chooseLineupId - 1].lineup;
            DFCGM.current.PRIVORAPlayerClub.qualifyStartCards = lineupList[chooseLineupId - 1].cardList;
        }
	}
}

public class PRIVORALienupInfo : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int openLevel;

	[PRIVORAAsyncResponse]
	public PRIVORAQualifyStartTeam lineup;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] cardList;
}

public class PRIVORALineupStart : PRIVORATableEnity
{
	
}

public class PRIVORASetStartLineupWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;
	[PRIVORAAsyncRequest]
	public int selectIndex;
	public PRIVORASetStartLineupWrapper()
	{
		route = "game.matchHandler.setMatchLienupId";
	}

}
