/*
 * Sends match type, difficulty and NPC name to the recordRobotClubInfo route; no response fields
 * are declared, and syncing adds nothing.
 */
using UnityEngine;
using LitJson;
public class recordRobotClubInfo : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest]
	public int difficulty;

	[PRIVORAAsyncRequest]
	public string npcName;
	
	public recordRobotClubInfo()
	{
		route = "game.matchHandler.recordRobotClubInfo";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();
		
	}
}
