/*
 * Shows the league scorer ranking. Each time the board is enabled, it syncs the ranking from the
 * server, stores it in memory and rebuilds the list one row per frame. Any rebuild that is still
 * running is stopped before a new one starts.
 */
using UnityEngine;
using System.Collections;
using Object = System.Object;

public class LeagueShotBoard : CCMaskBehaviour {

	[SerializeField]
	RectTransform conter_;
	IEnumerator reloadShotLogIEnumerator_;

	void OnEnable(){
		StartCoroutine(shot ());
	}
	IEnumerator shot() {
		LeagueShotWrapper leagueSignWrapper_ = new LeagueShotWrapper ();
		yield return StartCoroutine (leagueSignWrapper_.sync ());
		// On a server error the coroutine ends, and the list keeps its previous rows.
		if (leagueSignWrapper_.hasServerError) {
			yield break;
		}
		leagueSignWrapper_.syncToMemory ();
		load (leagueSignWrapper_.shotRank);

	}

	public void load(LeagueShotLog[] leagueShotLog){
		// Stopping the earlier coroutine keeps two rebuilds from adding rows into the same
		// container.
		if (reloadShotLogIEnumerator_ != null) {
			StopCoroutine (reloadShotLogIEnumerator_);
		}
		reloadShotLogIEnumerator_ = IELoad (leagueShotLog);
		StartCoroutine (reloadShotLogIEnumerator_);
	}

	IEnumerator IELoad(LeagueShotLog[] leagueShotLog){
		conter_.CCRemoveAllChildren ();
		var length = leagueShotLog.Length;
		// The list is capped at 20 rows. For example, 35 entries show ranks 1 to 20.
		if (leagueShotLog.Length > 20) {
			length = 20;
		}
		for (int i = 0; i < length; i++) {
			CMM.current.ui.show<LeagueShotItem> (conter_).load (leagueShotLog[i]);
			// Adding one row per frame spreads the cost of instantiating the rows.
			yield return new WaitForEndOfFrame ();
		}
	}
}
