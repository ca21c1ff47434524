/*
 * Test harness that forces a chosen match state once play is Normal. Whenever the
 * DEBUG_OUTSIDE_OR_GOAL callback fires, it waits one second, stops the ball and returns every
 * Baller under the parent to formation. It then reapplies that state and makes the first team B
 * baller the last holder. The setNow flag keeps only one reset running at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchStateTest2 : MonoBehaviour
{

    [SerializeField]
    private MatchState matchState_ = MatchState.GoalKick;

    // Use this for initialization
    private IEnumerator Start()
    {

        // Polls once per frame until matchState is Normal before forcing the chosen state.
        while (CoreGameManager.current.matchState != MatchState.Normal)
        {
            yield return new WaitForEndOfFrame();

        }
        CoreGameManager.current.matchState = matchState_;
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamB.ballers[0];
        CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL = afterGoal;
    }

    private bool setNow = false;
    private void afterGoal()
    {
        // Calls that arrive during the one-second wait are ignored.
        if (setNow)
        {
            return;
        }
        setNow = true;
        StartCoroutine(reset());
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(1);

        CoreGameManager.current.football.setColliderEnabled(true);
        CoreGameManager.current.football.StopRigibodyMove();
        var baller = transform.parent.GetComponentsInChildren<Baller>();
        foreach (var item in baller)
        {
            item.GetComponent<Rigidbody>().MovePosition(item.formationPosition);
        }
        CoreGameManager.current.matchState = matchState_;
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamB.ballers[0];
        setNow = false;
    }
}
