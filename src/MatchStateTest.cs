/*
 * Forces a chosen match state for testing once play is normal and makes this object's Baller the
 * last holder. After each outside or goal event, it resets the ball and players a second later and
 * applies the state again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchStateTest : MonoBehaviour
{

    [SerializeField]
    MatchState matchState_ = MatchState.GoalKick;
    // Use this for initialization
    IEnumerator Start()
    {
        // The state is replaced only after the manager has reached Normal.
        while (CoreGameManager.current.matchState != MatchState.Normal)
            yield return new WaitForEndOfFrame();

        CoreGameManager.current.matchState = matchState_;
        if (gameObject.GetComponent<Baller>() != null)
        {
            CoreGameManager.current.lastHoldingBaller = gameObject.GetComponent<Baller>();
        }

        CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL = afterGoal;
    }


    bool setNow;

    void afterGoal()
    {
        // Events are ignored while a reset is pending.
        if (setNow) return;
        setNow = true;
        StartCoroutine(reset());
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(1);

        CoreGameManager.current.football.setColliderEnabled(true);
        CoreGameManager.current.football.StopRigibodyMove();

        foreach (var b in transform.parent.GetComponentsInChildren<Baller>())
        {
            // Each Baller under this object's parent is moved back to its formation position.
            b.GetComponent<Rigidbody>().MovePosition(
            b.formationPosition
            );
        }

        CoreGameManager.current.matchState = matchState_;
        if (gameObject.GetComponent<Baller>() != null)
        {
            CoreGameManager.current.lastHoldingBaller = gameObject.GetComponent<Baller>();
        }
        setNow = false;
    }


}
