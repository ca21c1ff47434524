/*
 * Request wrapper for the daily-task reward-group route; taskId travels in both request and
 * response, and syncToMemory only defers to the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGetTaskDailyRewardGroupWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	[PRIVORAAsyncResponse]
	public int taskId;
	
	public PRIVORAGetTaskDailyRewardGroupWrapper()
	{
		route="game.taskDailyHandler.getTaskDailyRewardGroup";
	}
	
	public override void syncToMemory ()
	{
		
		base.syncToMemory ();
	}
}
