/*
 * Runs a rolling test: the football and four other rigidbodies are launched forward at the same
 * speed and drag, and every physics step shows the football's speed and distance on screen and
 * builds tab-separated rows that compare them with AlgGroundTable lookups. Start connects the
 * child button to resetFunc and reads the manager's football before the first reset, and
 * FixedUpdate does nothing until that football is set. When the ball's speed first drops to stopV
 * or below, the rows gathered so far are printed once to the console.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FrictionTest : MonoBehaviour
{
    public Rigidbody cubeRigibody;
    public Rigidbody cubeRigibody2;
    public Rigidbody sphereRigibody;
    public Rigidbody sphereRigibody2;
    Vector3 startPos = Vector3.back * 40 + Vector3.up * 0.1050031f;
    
    Football football;
    public bool reset;
    const float zero_log_value = 0.01556234f;
    public float elapsedTime = 0;
    float resutTime = 0;
    float stopV = 0.00001f;
    public float startV = 10;
    public float drag = 0.5f;
    public float angularDrag = 0.5f;
    public float friction = 0.6f;
    public float football_mass = 0.5f;
    public float football_r = 0.125f;
    float footballMagnitude;

    Vector3 startV_;
    
        
    Text text_;
    protected Button btn_;

    bool isLog_;
    string logCVS_ = string.Empty;
    // Use this for initialization
    IEnumerator Start()
    {
        // A match that has not started is put into the first half, and team B's parent object is
        // hidden.
        if (CoreGameManager.current.timeState == MatchTimeState.Unstarted)
        {
            CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
            CoreGameManager.current.teamB.transform.parent.gameObject.SetActive(false);
        }
        text_ = GetComponentInChildren<Text>();
        btn_ = GetComponentInChildren<Button>();
        btn_.onClick.AddListener(Click);

        // The football is read only after a frame has passed, and the reset is applied again one
        // frame later.
        yield return new WaitForEndOfFrame();
        football = CoreGameManager.current.football;

        resetFunc();

        yield return new WaitForEndOfFrame();

        resetFunc();
    }

    void Click()
    {
        resetFunc();
    }

    void resetFunc()
    {
        CCDebug.ClearConsole();
        //resetRecord
        reset = false;
        elapsedTime = 0;
        // -1 marks that no moving step has been recorded yet, so the screen shows -1.00 until the
        // ball is seen moving.
        resutTime = -1;
        logCVS_ = string.Empty;
        isLog_ = false;

        //ball
        football.transform.position = startPos;

        // With startV 10 this is (0, 0, 10), and the same vector is given to all five bodies.
        startV_ = Vector3.forward*startV;

        football.GetComponent<Rigidbody>().drag = drag;
        football.GetComponent<Rigidbody>().velocity = startV_;

        // Each test body starts 40 units back like the ball, at its own height and 2 or 4 units to
        // the left or right, so the bodies roll in parallel lanes.
        cubeRigibody.transform.position = Vector3.back * 40 + Vector3.up * 0.48f + Vector3.left * 2;
        cubeRigibody.drag = drag;
        cubeRigibody.velocity = startV_;

        cubeRigibody2.transform.position = Vector3.back * 40 + Vector3.up * (0.24f) + Vector3.left * 4;
        cubeRigibody2.drag = drag;
        cubeRigibody2.velocity = startV_;

        sphereRigibody.transform.position = Vector3.back * 40 + Vector3.up * (0.08499974f) + Vector3.right * 2;
        sphereRigibody.drag = drag;
        sphereRigibody.velocity = startV_;

        sphereRigibody2.transform.position = Vector3.back * 40 + Vector3.up * (0.4800004f) + Vector3.right * 4;
        sphereRigibody2.drag = drag;
        sphereRigibody2.velocity = startV_;
       

    }

    
       
    /// <summary>
    /// 返回误差
    /// </summary>
    float CreateOnGround(
        Vector3 initPos,
        Vector3 targetPos,
        float groundDrag
    )
    {
        float distance = (targetPos - initPos).magnitude;

        float tempv = Mathf.Clamp01(1f - Time.deltaTime * groundDrag);

        return distance / (Time.fixedDeltaTime * tempv) -
            distance / Time.fixedDeltaTime + zero_log_value;
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        if (football == null) return;

        footballMagnitude = football.GetComponent<Rigidbody>().velocity.magnitude;
        // resutTime follows elapsedTime while the ball moves, so it freezes at the last step in
        // which the speed exceeded stopV.
        if (footballMagnitude > stopV)
            resutTime = elapsedTime;
        else if (!isLog_)
        {
            // isLog_ limits the dump to one per reset.
            isLog_ = true;
            CCDebug.ClearConsole();
            Debug.Log(DateTime.Now.Ticks.ToString());
            // The header is added to the front only at dump time, and rows keep being appended
            // after it.
            logCVS_ = "duration\tmagnitude\tvelocity" + logCVS_;
            Debug.Log(logCVS_);


        }

        text_.text = string.Format(
            "Start V: {4:f2}, Drag:{0:f2}, Friction:{3:f2}, Result Time:{1:f2}, Velocity:{2:f5}, Distance:{5:f2}, Dis2:{6:f2}",
            drag,
            resutTime,
            footballMagnitude,
            friction,
            startV,
            (football.transform.position - startPos).magnitude,
            (sphereRigibody.transform.position - sphereRigibody2.transform.position).magnitude
            );


        // Each row holds the elapsed time, the distance from startPos, the speed, the table's
        // speed for the start speed at this time, and the table's duration for the start speed and
        // this distance.
        logCVS_ += string.Format("\n{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F5}",
            elapsedTime,
            (football.transform.position - startPos).magnitude,
            football.GetComponent<Rigidbody>().velocity.magnitude,

            AlgGroundTable.findByDuration(startV_.magnitude, elapsedTime).magnitude,
            AlgGroundTable.findByMagnitude(startV_.magnitude, (football.transform.position - startPos).magnitude).duration
            );



        // Inside FixedUpdate, Time.deltaTime is the fixed step, so elapsedTime counts physics
        // time.
        elapsedTime += Time.deltaTime;

        // Setting reset from the inspector restarts the run at the end of this step.
        if (reset)
        {
            resetFunc();
        }
    }
}
