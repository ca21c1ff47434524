/*
 * Test rig that replays a set-up from this Baller. During KickOff it pins the ball at ballPos and
 * makes this Baller the last holder. After an outside or goal callback, or after autoResetTime
 * seconds, it returns every Baller under the parent to formation and puts the ball back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ResetPositionTest : MonoBehaviour
{

    public bool autoPlay = false;
    public float autoResetTime;
    public Vector3 ballPos = new Vector3(0, 0.12f, 0);
    public bool debugAll = true;
    public bool debugOutSide = true;
    // Use this for initialization
    void Start()
    {
        CoreGameManager.current.playMode = PlayMode.AutoPlay;
        // debugAll takes precedence; debugOutSide hooks the outside-only callback only when
        // debugAll is false.
        if (debugAll)
        {
            CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL = afterGoal;
        }
        else if (debugOutSide)
        {
            CoreGameManager.current.DEBUG_OUTSIDE = afterGoal;
        }
        // ballPos becomes relative to this object once, here; with the default (0, 0.12, 0) and
        // the object at (5, 0, 3), the ball goes to (5, 0.12, 3).
        ballPos += transform.position;
    }

    private float elpased = 0;
    private bool setNow = false;
    // Update is called once per frame
    void Update()
    {
        if (CoreGameManager.current.matchState == MatchState.KickOff)
        {
            setTestFootball();
        }
        // A value of zero or less disables the timer; elpased is cleared only when afterGoal
        // actually starts a reset.
        if (autoResetTime >0f)
        {
            elpased += GM.current.deltaTime;
            if (elpased > autoResetTime)
            {
                afterGoal();
            }
        }
    }

    private void setTestFootball()
    {
        if (CoreGameManager.current.football.gameObject.activeSelf)
            CoreGameManager.current.lastHoldingBaller = GetComponent<Baller>();
        CoreGameManager.current.football.GetComponent<Rigidbody>().MovePosition(ballPos);
    }

    void afterGoal()
    {
        if (setNow)
        {
            return;
        }
        elpased = 0;
        setNow = true;
        StartCoroutine(reset());
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(0);

        CoreGameManager.current.football.setColliderEnabled(true);
        CoreGameManager.current.football.StopRigibodyMove();
        var baller = transform.parent.GetComponentsInChildren<Baller>();
        foreach (var item in baller)
        {
            item.GetComponent<Rigidbody>().MovePosition(item.formationPosition);
        }
        setTestFootball();
        setNow = false;
    }
}
