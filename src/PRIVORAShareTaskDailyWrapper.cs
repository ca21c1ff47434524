/*
 * Request wrapper for the daily-task share route, with no payload fields; syncToMemory only calls
 * the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAShareTaskDailyWrapper : PRIVORASyncToMemoryObject
{
		
	
	public PRIVORAShareTaskDailyWrapper()
	{
		route="game.taskDailyHandler.ShareTaskDaily";
	}
	

	public override void syncToMemory ()
	{
	
		base.syncToMemory ();
	}
}
