/*
 * Drives a test dribble toward baller11 with the ball moved by script instead of by its collider,
 * which is switched off at the start. When ballerDefence comes within 5 units the baller detours
 * to a point 5 units out at a random ±60° and then heads for baller11 again. On each physics step
 * the ball follows a decaying hop path from triggerPosition along the baller's velocity; direction
 * changes put it back just ahead of the baller and foot touches restart the path. trunAngle is set
 * by execute and read by getTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestDribblingAI : HoldingBallAI
{
    [SerializeField]
    public Transform baller11;
    [SerializeField]
    public Transform ballerDefence;

    /// <summary>
    /// Detour angle in degrees, chosen once per run and read by getTarget.
    /// </summary>
    float trunAngle;
    protected override IEnumerator execute(Baller currentBaller)
    {
        var football = CoreGameManager.current.football;
        football.setColliderEnabled(false);
        Vector3 target = baller11.transform.position;
        Debug.Log("开始带球跑动");
        bool isExe = false;
        // Integer Range returns 1–99: 50–99 give a 60° detour to the right, 1–49 give -60°.
        trunAngle = Random.Range(1, 100);
        if (trunAngle >= 50)
        {
            trunAngle = 60;
        }
        else
        {
            trunAngle = -60;
        }

        currentBaller.setBodyColliderEnabled(false);
        ResetFootballPos(currentBaller, target, football);
        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        float checkTime = 0;
        bool checkSuccess = false;
        // Loop until within 0.4 of the target (0.16 squared).
        while ((target - currentBaller.transform.position).sqrMagnitude >= 4 * 4 * 0.01f)
        {

            if (!isExe)  //已经开始传递则不再检测
            {
                // A defender within 5 units (25 squared) switches the target to the detour point.
                if ((ballerDefence.transform.position - currentBaller.transform.position).sqrMagnitude <= 25)
                {
                    isExe = true;
                    Debug.Log("isExeing:" + isExe);
                    target = getTarget(currentBaller, baller11.transform.position);
                }
            }

            if (isExe) //开始传递
            {

                // Within 0.5 of the detour point the target returns to baller11's current
                // position.
                if ((target - currentBaller.transform.position).sqrMagnitude <= 0.5f * 0.5f)
                { //到达选定点时将传递目标设为传球手
                    target = baller11.transform.position;
                    isExe = false;
                }
            }
            var localPosition = currentBaller.transform.InverseTransformPoint(target);
            // Signed bearing of the target from the baller's facing in degrees; a target within
            // 0.01 on both local axes counts as straight ahead, and more than 1° off requests a
            // ball reset.
            float angle = Mathf.Atan2(localPosition.x, localPosition.z) * Mathf.Rad2Deg;
            var xAbs = Mathf.Abs(localPosition.x);
            var zAbs = Mathf.Abs(localPosition.z);
            if (xAbs >= 0 && xAbs < 0.01f && zAbs >= 0 && zAbs < 0.01f)
            {
                angle = 0;
            }
            if (Mathf.Abs(angle) > 1)
            {
                checkSuccess = true;
            }
            currentBaller.ForwardTo(target, 8, target);

            var ballerPos = football.transform.position;
            ballerPos.y = 0;
            var rightPos = currentBaller.rightFootTransform.position;
            rightPos.y = 0;
            var leftPos = currentBaller.leftFootTransform.position;
            leftPos.y = 0;
            float rightDis = (ballerPos - rightPos).sqrMagnitude;
            float leftDis = (ballerPos - leftPos).sqrMagnitude;
            // A dot below 0.99 means the velocity points more than about 8° away from the target;
            // a zero velocity normalizes to zero, gives 0 and also requests a reset.
            if (Vector3.Dot((target - currentBaller.transform.position).normalized,
                        currentBaller.GetComponent<Rigidbody>().velocity.normalized) < 0.99f)
            {
                if (!checkSuccess)
                {
                    checkSuccess = true;
                }
            }
            if (checkSuccess)
            {
                // Reset puts the ball 0.31 ahead toward the target and restarts its path from
                // there, with an extra physics-step wait.
                ResetFootballPos(currentBaller, target, football);
                checkSuccess = false;
                currentBaller.triggerPosition = football.transform.position;
                currentBaller.triggerPosition.y = 0;
                checkTime = 0;
                yield return new WaitForFixedUpdate();
            }

            // A foot within 0.3 horizontally counts as a touch and restarts the ball path from
            // where the ball is.
            if (rightDis < 0.3f * 0.3f || leftDis < 0.3f * 0.3f)
            {
                currentBaller.triggerPosition = football.transform.position;
                currentBaller.triggerPosition.y = 0;
                checkTime = 0;
            }
            if (CoreGameManager.current.football.GetComponent<Collider>().enabled == false)
            {
                float velocity = currentBaller.GetComponent<Rigidbody>().velocity.magnitude;
                var normalVector = currentBaller.GetComponent<Rigidbody>().velocity.normalized; // guiyi归一化的
                checkTime += GM.current.deltaTime;
                // Forward distance starts at speed 2+v and slows by 10 per second squared; v 3 at
                // t 0.25 gives 1.25 - 0.3125 = 0.9375.
                float s = (2f + velocity) * (checkTime) - 5f * checkTime * checkTime;
                // Each 0.25 s window is one hop, zero at its edges and peaking mid-window, divided
                // by the hop number and scaled by 0.1+0.1*v/(v+2) above a 0.105 base; v 2 peaks at
                // 0.255 in the first hop and 0.18 in the second.
                float height = ((0.125f * 0.125f) - ((checkTime % 0.25f) - 0.125f) * ((checkTime % 0.25f) - 0.125f))
                / (0.125f * 0.125f * ((int)(4 * checkTime) + 1)) * (0.1f + 0.1f * velocity / (velocity + 2f)) + 0.105f;

                football.transform.position = (currentBaller.triggerPosition + new Vector3(s * normalVector.x, height, s * normalVector.z));
                //防止球从球员后方出来
                if (currentBaller.transform.InverseTransformPoint(football.transform.position).z <= 0)
                {
                    // The ball is moved to a random height of 0.15–0.20 and a random 0.5–0.6
                    // forward point, taking x from the baller and y and z from those transformed
                    // points.
                    float randomHeight = UnityEngine.Random.Range(0.15f, 0.20f);
                    float randomDistance = UnityEngine.Random.Range(0.5f, 0.6f);
                    Vector3 footballRightupPos = new Vector3(currentBaller.transform.position.x,
                    currentBaller.transform.TransformPoint(Vector3.up * randomHeight).y,
                    currentBaller.transform.TransformPoint(Vector3.forward * randomDistance).z);
                    football.transform.position = footballRightupPos;
                }
                // Spins the ball about its travel direction by the speed value in degrees each
                // step.
                football.transform.Rotate(normalVector, velocity);
            }
            yield return new WaitForFixedUpdate();

        }
        // Then waits while the baller stays within 0.4 of the target.
        while ((target - currentBaller.transform.position).sqrMagnitude < 0.4f * 0.4f)
        {
            yield return new WaitForFixedUpdate();

        }
        Debug.Log("exe end");
    }
    protected virtual Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        return baller.generateBallNextAttackPosition(0f);
    }
    private Vector3 GenerateBallTargrtPos(Baller currentBaller)
    {
        int tacticsAttackId = currentBaller.team.data.lineup.tacticsAttackId;//获取战术信息
        var currentPosition = currentBaller.scopeOfActivities.cardPosition;//获取当前baller战术信息
        Debug.Log("tactics id is:" + tacticsAttackId);
        Tactics tactics = CCEntityFactory.create<Tactics>(tacticsAttackId);
        int aiId = tactics.aiId;
        AttackArea attackArea = CCEntityFactory.create<AttackArea>(aiId);
        Debug.Log("aiid is :" + aiId);
        var TACTICSPOS = currentBaller.scopeOfActivities.cardPosition;
        // Loads the attack tactics and area for the team's lineup and logs their ids, yet returns
        // Vector3.zero whatever they hold.
        return Vector3.zero;
    }
    private void ResetFootballPos(Baller currentBaller, Vector3 target, Football footBall)
    {
        // If the baller stands on the target the direction normalizes to zero and the ball goes to
        // the baller's own position.
        Vector3 footballRightupPos = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
        footBall.transform.position = footballRightupPos;
    }
    private Vector3 getTarget(Baller currentBaller, Vector3 target) //获得带球员带球的目标
    {
        // Distance cancels after normalizing, so the result lies 5 units out at trunAngle from the
        // baller's facing (60° gives local 4.33, 0, 2.5), unless distance is zero, which yields
        // the baller's own position.
        float distance = (target - currentBaller.transform.position).magnitude;
        float localPositionX = Mathf.Sin(trunAngle / Mathf.Rad2Deg) * distance;
        float localPositionZ = Mathf.Cos(trunAngle / Mathf.Rad2Deg) * distance;
        Vector3 localPosition = new Vector3(localPositionX, 0, localPositionZ);
        return currentBaller.transform.TransformPoint(localPosition.normalized * 5f);
    }
}
