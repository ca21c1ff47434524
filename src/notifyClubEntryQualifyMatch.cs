/*
 * Takes a match type and room id from the getRoomInfo route and copies each into the player club
 * when it was set.
 */
using UnityEngine;
using LitJson;
public class notifyClubEntryQualifyMatch : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncResponse]
	public int roomId = -99;
	
	
	public notifyClubEntryQualifyMatch()
	{
		route = "game.matchHandler.getRoomInfo";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();
		// None and -99 mean the value was not set, so the club keeps its current one.
		if (matchType != PRIVORAGameMatchType.None)
		{
			DFCGM.current.PRIVORAPlayerClub.matchType = (PRIVORAGameMatchType)matchType;
		}
		if (roomId != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.roomId = roomId;
		}
		
	}
}
