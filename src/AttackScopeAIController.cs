/*
 * Prepares an attack test scene. On start it records the ball position, starts the match if needed
 * and can hide team B. It then hooks the manager's DEBUG_OUTSIDE_OR_GOAL callback, so one second
 * after the ball goes out or into the goal it is stopped and moved back to the recorded spot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AttackScopeAIController : MonoBehaviour {
	[SerializeField]
	bool enableTeamB_;
	IEnumerator Start() {
        initBallPos = CoreGameManager.current.football.transform.position;
        if (CoreGameManager.current.timeState == MatchTimeState.Unstarted) {
            CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
            if (!enableTeamB_) {
                yield return new WaitForEndOfFrame();
                CoreGameManager.current.teamB.gameObject.SetActive(false);
            }
        }
        CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL = setTestFootball;
    }
   UnityEngine.Vector3 initBallPos;
    /// <summary>
    /// Blocks overlapping resets: callbacks that arrive during the one-second wait are ignored
    /// until reset clears the flag.
    /// </summary>
    bool setNow; 
    void setTestFootball() {
        if (setNow) {
            return;
        }
        setNow = true;
        StartCoroutine(reset());
    }
	IEnumerator reset() {
		yield return new WaitForSeconds(1);
		CoreGameManager.current.football.setColliderEnabled(true);
		CoreGameManager.current.football.StopRigibodyMove();
		UnityEngine.Vector3 to = initBallPos;
		CoreGameManager.current.football.GetComponent<Rigidbody>().MovePosition(to);
		setNow = false;
	}
}
