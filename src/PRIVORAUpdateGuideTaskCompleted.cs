/*
 * Tells the server that the guide task guideTaskId is completed.
 */
using UnityEngine;

public class PRIVORAUpdateGuideTaskCompleted : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int guideTaskId;

	public PRIVORAUpdateGuideTaskCompleted()
	{
		route = "game.playerHandler.updateGuideTaskCompleted";
	}
}
