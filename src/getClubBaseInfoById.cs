/*
 * Sets the getClubBaseInfoById route; it declares no fields and adds nothing to syncing.
 */
using UnityEngine;
using LitJson;
public class getClubBaseInfoById : PRIVORASyncToMemoryObject
{
	public getClubBaseInfoById()
	{
		route = "game.playerHandler.getClubBaseInfoById";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();
		
	}
}
