/*
 * Tab reporting the main task type: getTaskTye sets the club's flagOfTask to 1 and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATaskMainTab : PRIVORATabButton,DFCITaskTypeData{
	
	
	public int getTaskTye ()
	{
		DFCGM.current.PRIVORAPlayerClub .flagOfTask = 1;

		return DFCGM.current.PRIVORAPlayerClub .flagOfTask;
	}
}
