/*
 * Fetches the player's guild point logs when the board starts and fills three record panels. Panel
 * 0 gets the world rank logs and panel 2 the match logs. Panel 1 gets ordinary point logs and
 * world boss logs merged, flagged by source and sorted newest first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankSocietyRecordBoard : PRIVORAMaskBehaviour
{

    [SerializeField]
    private PRIVORAPart_SocietyRankRecord[] societyRankRecords;   

    private void Start()
    {
        StartCoroutine(RuleInfo());
    }

    private IEnumerator RuleInfo()
    {
        var wrapper = new PRIVORAGetSocietyPointLogById();
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        yield return StartCoroutine(wrapper.sync()); 

        if(wrapper.hasServerError)
        {
            yield break; 
        }                

        wrapper.syncToMemory();

        societyRankRecords[0].LoadData(wrapper.worldRankPointLog, 0);        
        societyRankRecords[2].LoadData(wrapper.societyMatchPointLog, 2);

        var arrLogs = Merge(wrapper.societyPointLog, wrapper.societyWorldBossLog).OrderByDescending(a => a.time).ToArray();
        societyRankRecords[1].LoadData(arrLogs, 1);
    }

	List<PRIVORASocietyRankLog> logs = new List<PRIVORASocietyRankLog>();

    /// <summary>
    /// Sets isBoss to false on each entry of arr and to true on each entry of other, appends both
    /// to the logs field and returns its contents as an array.
    /// </summary>
    public PRIVORASocietyRankLog[] Merge(PRIVORASocietyRankLog[] arr, PRIVORASocietyRankLog[] other)
    {
		for (int i = 0; i < arr.Length; i++) {

			arr[i].isBoss = false;
			logs.Add (arr[i]);

		}

		for (int i = 0; i < other.Length; i++) {
			other[i].isBoss = true;
			logs.Add (other [i]);
		}
		return logs.ToArray ();
    }

	#region CONSTRUCT

	public PRIVORARankSocietyRecordBoard ()
	{
	}

	#endregion

}
