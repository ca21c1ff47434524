/*
 * Requests the visiting card for visitedClubId and receives its share info. syncToMemory adds
 * nothing beyond the base call.
 */
using UnityEngine;

//获取应援卡
public class PRIVORAGetVisitingCardWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int visitedClubId;
	[PRIVORAAsyncResponse]
	public PRIVORAClubShareInfo vistingCard;

	public PRIVORAGetVisitingCardWrapper()
	{
		route = "game.playerHandler.getVisitingCard";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
