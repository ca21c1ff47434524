/*
 * Request object for the getQualifyRankLogDetailedInfo route: it sends a match type and log id and
 * receives club result entries and a rank that stays -99 unless filled.
 */
using UnityEngine;
using LitJson;
public class GetQualifyRankLogDetailedInfo : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest]
	public int logId;   //统计ID

	[PRIVORAAsyncResponse]
	public PRIVORAResultLogClubInfo[] resultLogClubInfos;

	[PRIVORAAsyncResponse]
	public int rank = -99;

	public GetQualifyRankLogDetailedInfo()
	{
		route = "game.matchHandler.getQualifyRankLogDetailedInfo";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();

	}
}
