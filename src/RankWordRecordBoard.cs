/*
 * Fills the ranking record board with the club's point log for the rank type last clicked. The
 * four cup rank types request GetCupRankLog with that type and sort by matchTime; any other type
 * requests GetWorldRankById and sorts by time. Either way the entries go newest first into
 * conter_, one RankWordRuleItem per frame, and titleTxt is shown when there are none.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RankWordRecordBoard : CCMaskBehaviour
{
	[SerializeField]
	RectTransform conter_;
	[SerializeField]
	Text titleTxt;
	
	void Start()
	{
		StartCoroutine (RuleInfo ());

	}

	IEnumerator RuleInfo()
	{
		
		if (GM.current.playerClub.clickRankType == RankType.RankSupercupYear || GM.current.playerClub.clickRankType == RankType.RankSupercupMonth || GM.current.playerClub.clickRankType == RankType.RankTacticiancupYear || GM.current.playerClub.clickRankType == RankType.RankTacticiancupMonth) {
			var req = new GetCupRankLog ();
			req.clubId = GM.current.playerClub.id;
			req.rankType = (int)GM.current.playerClub.clickRankType;
			yield return StartCoroutine (req.sync ());
			// On a server error the coroutine stops without adding rows or showing titleTxt.
			if (req.hasServerError) {
				yield break;
			}
			req.syncToMemory ();
			var rounds = req.logArray.OrderByDescending(person=>person.matchTime).ToArray();
			if(rounds.Length<1){
				titleTxt.gameObject.SetActive(true);
			}
			for (int i = 0,count = rounds.Length; i < count; i++) {
				CMM.current.ui.show<RankWordRuleItem> (conter_).load (rounds [i]);
				// Waiting a frame per row spreads the item creation over frames instead of one.
				yield return new WaitForEndOfFrame ();
			}
		}else{
			var req = new GetWorldRankById ();
			req.clubId = GM.current.playerClub.id;
			yield return StartCoroutine (req.sync ());
			if (req.hasServerError) {
				yield break;
			}
			req.syncToMemory ();
			var rounds = req.logArray.OrderByDescending(person=>person.time).ToArray();
			if(rounds.Length<1){
				titleTxt.gameObject.SetActive(true);
			}
			for (int i = 0,count = rounds.Length; i < count; i++) {
				CMM.current.ui.show<RankWordRuleItem> (conter_).load (rounds [i]);
				yield return new WaitForEndOfFrame ();
			}
		}
	}
}
