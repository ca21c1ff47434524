/*
 * Before the match has started, makes sure the parent of team A's object is active but switches
 * team A itself off, so the test runs with team A hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DefenceScopeAIController : MonoBehaviour {
	
	IEnumerator Start () {
		if (CoreGameManager.current.timeState == MatchTimeState.Unstarted) {
			CoreGameManager.current.teamA.gameObject.transform.parent.gameObject.SetActive(true);
			CoreGameManager.current.teamA.gameObject.SetActive(false);
		}

		yield return new WaitForEndOfFrame();
	}
}
