/*
 * Daily task tab: getTaskTye sets the club's flagOfTask to DAILY and returns it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORATaskDailyAwardTab : PRIVORATabButton ,DFCITaskTypeData
{
	public int getTaskTye()
	{
		DFCGM.current.PRIVORAPlayerClub.flagOfTask = (int)PRIVORATaskType.DAILY;
		return DFCGM.current.PRIVORAPlayerClub.flagOfTask;
	}
}
