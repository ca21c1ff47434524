/*
 * Request for one club's record in a rank log, keyed by match type, log club id and log id; the
 * returned arena club is not stored during sync.
 */
using UnityEngine;
using LitJson;
public class getQualifyRankLogClubInfo : PRIVORASyncToMemoryObject
{
	
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest]
	public int logClubId;  //统计ID

	[PRIVORAAsyncRequest]
	public int logId;   //统计ID

	[PRIVORAAsyncResponse]
	public PRIVORAArenaClub matchClub;
		
	public getQualifyRankLogClubInfo()
	{
		route = "game.matchHandler.getQualifyRankLogClubInfo";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();

	}
}
