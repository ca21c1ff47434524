/*
 * Fires the football from one marker toward another to test shots. Start puts the match into
 * normal play, schedules the first shot and registers setTestFootball as the manager's
 * outside-or-goal callback, so each later shot is set up after the previous one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoalTest : MonoBehaviour {

	// Use this for initialization
	void Start () {

        CoreGameManager.current.matchState = MatchState.Normal;
        Invoke("setTestFootball", 0.1f);

        CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL = setTestFootball;
    }
	
	// Update is called once per frame
	void Update () {
    }

    bool setNow;

    [SerializeField]
    Transform initPosTrans_;
    [SerializeField]
    Transform shootPosTrans_;
    [SerializeField]
    [Range(0, 100)]
    float velecity_ = 30;

    [SerializeField]
    bool usingRandomX_;

    void setTestFootball()
    {
        // setNow stops a second reset coroutine from starting while one is still running.
        if (setNow) return;
        setNow = true;
        StartCoroutine(reset());
    }


    IEnumerator reset()
    {
        Football football = CoreGameManager.current.football;

        football.setColliderEnabled(true);
        football.StopRigibodyMove();

        if (usingRandomX_)
        {
            // The random x is written into the marker itself, so it carries over to later shots.
            initPosTrans_.position = new Vector3(
                Random.Range(-15f, 15f),
                initPosTrans_.position.y,
                initPosTrans_.position.z
            );
        }
        

        football.transform.position = initPosTrans_.position;

        yield return new WaitForSeconds(1);

        Vector3 dir = shootPosTrans_.position - initPosTrans_.position;
        // For example, firing from (0,0,0) toward (0,0,10) at 30 gives a velocity of (0,0,30).
        Vector3 v = dir.normalized * velecity_;


        football.GetComponent<Rigidbody>().velocity = v;
        football.trajectory.enable = false;
        football.shootPoint = shootPosTrans_.position;

        yield return new WaitForSeconds(1);

        setNow = false;
    }

    
}
