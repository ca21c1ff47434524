/*
 * Loads the player's alliance point logs on Start and spreads them over three record tables: world
 * ranking logs to table 0, alliance match logs to table 2, and the ordinary and world-boss logs
 * merged, tagged and sorted newest first into table 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RankSocietyRecordBoard : CCMaskBehaviour
{
	[SerializeField]
	private Part_SocietyRankRecord[] societyRankRecords;
	List<SocietyRankLog> logs = new List<SocietyRankLog>();
	void Start()
	{
		StartCoroutine (RuleInfo ());

	}

	IEnumerator RuleInfo()
	{
		var req = new GetSocietyPointLogById ();
		req.societyId = GM.current.playerClub.societyId;
		yield return StartCoroutine (req.sync ());
		if (req.hasServerError) {
			yield break;
		}
		req.syncToMemory ();
		//世界排行榜日志
		societyRankRecords [0].LoadData (req.worldRankPointLog, 0);
		//联盟赛日志
		societyRankRecords [2].LoadData (req.societyMatchPointLog, 2);
		var logTemp = Merge (req.societyPointLog,req.societyWorldBossLog);
		var newlogTemp=logTemp.OrderByDescending(p => p.time).ToArray();
		//世界排名列表第二位表格  世界BOSS联盟列表
		societyRankRecords [1].LoadData (newlogTemp, 1);
	}

	/// <summary>
	/// Marks every entry of arr as not boss and every entry of other as boss, appending them to
	/// logs in that order before copying it out.
	/// </summary>
	public SocietyRankLog[] Merge(SocietyRankLog[] arr, SocietyRankLog[] other)
	{
		for (int i = 0; i < arr.Length; i++) {
			arr [i].isBoss = false;
			logs.Add (arr [i]);
		}
		for (int i = 0; i < other.Length; i++) {
			other [i].isBoss = true;
			logs.Add (other [i]);
		}
		return logs.ToArray();
	}

}
