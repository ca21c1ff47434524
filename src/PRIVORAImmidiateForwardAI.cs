/*
 * A receive skill that pins the receiver to a stored target point (height flattened to zero) for a
 * capped time, facing the last kicker, and checks each frame whether the ball is within 0.8 units.
 * When it is, ball flight is stopped and one of two things happens. In dribbling mode the ball is
 * parked 0.25 units in front of the feet with its collider off. Otherwise the ball is lifted above
 * the body and kicked 3 units forward. setValues must run before execute, because execute reads
 * the target, mode and time that it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球到了 瞬间收球技能
/// </summary>
public class PRIVORAImmidiateForwardAI : PRIVORAUnionReceiveAI
{
    private Vector3 target;
    private bool isDribbling;
    private float moveTime;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORAImmidiateForwardAI()
    {
        this.level += 1;
        this.ratio = 0.334f; //测试
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORABaller lastBaller = PRIVORACoreGameManager.current.lastKickedBaller;
        // 不用上下移动 y 值还是 0 好
        Vector3 tempTarget = target;
        tempTarget.y = 0f;

        currentBaller.RotateToAtOnce(lastBaller.transform.position);

        // Caps the stay at 10 seconds, so a requested time of 12 becomes 10. The countdown
        // subtracts the fixed step but waits a rendered frame per pass. With a fixed step of 0.02
        // and a time of 1, the loop makes 50 passes whatever the frame rate.
        this.moveTime = Mathf.Min(10, this.moveTime);
        currentBaller.isHeadIKEnabled = false;
        currentBaller.lookTarget = lastBaller.transform;
        while (this.moveTime > 0)
        {
            this.moveTime -= Time.fixedDeltaTime;
            // The position is rewritten on every pass, so the receiver stays on the target even if
            // something else moves him between frames.
            currentBaller.transform.position = tempTarget;
            if (this.isDribbling) // 盘带
            {
                if (Vector3.Distance(football.transform.position, currentBaller.transform.position) <= 0.8f)
                {
                    PRIVORACoreGameManager.current.stopKinetic();
                    // The ball is held just ahead of the receiver's root, and its collider is
                    // turned off so the held ball does not bump the body.
                    football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.25f);
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(false);
                    yield return this.waitForEndOfFrame;
                    yield break;
                }
            }
            else // 继续传球
            {
                if (Vector3.Distance(football.transform.position, currentBaller.bodyTranform.position) <= 0.8f)
                {
                    PRIVORACoreGameManager.current.stopKinetic();
                    // The ball is put 0.35 above the body transform, and the collider stays on so
                    // the following kick can move it.
                    football.transform.position = currentBaller.bodyTranform.TransformPoint(Vector3.up * 0.35f);
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(true);
                    float kickForwardDistance = 3;
                    Vector3 kickToTarget = currentBaller.transform.TransformPoint(Vector3.forward * kickForwardDistance);
                    currentBaller.grabKickBall(kickToTarget);
                    yield return this.waitForEndOfFrame;
                    yield break;
                }
            }

            // This second check measures from the body transform rather than the root. In
            // dribbling mode it can therefore catch a ball that the first check missed.
            if (Vector3.Distance(football.transform.position, currentBaller.bodyTranform.position) <= 0.8f)
            {
                Debug.LogError(0);
                football.transform.position = currentBaller.bodyTranform.TransformPoint(Vector3.up * 0.35f);
                if (this.isDribbling) // 盘带
                {
                    PRIVORACoreGameManager.current.stopKinetic();
                    football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.25f);
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(false);
                    yield break;
                }
                else // 继续传球
                {
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(true);
                    float kickForwardDistance = 3;
                    Vector3 kickToTarget = currentBaller.transform.TransformPoint(Vector3.forward * kickForwardDistance);
                    currentBaller.grabKickBall(kickToTarget);
                    yield return this.waitForEndOfFrame;
                    yield break;
                }
            }
            else
            {
                yield return this.waitForEndOfFrame;
            }
        }
        // Head look and IK are restored only when the time runs out; the early exits after a catch
        // leave isHeadIKEnabled false.
        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;

        yield break;
    }

    public void setValues(Vector3 point, bool dribbling, float time)
    {
        this.target = point;
        this.isDribbling = dribbling;
        this.moveTime = time;
    }

    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        Quaternion rotation = Quaternion.Euler(
            base.transform.rotation.eulerAngles.x + xOffsetAngle,
            base.transform.rotation.eulerAngles.y + yOffsetAngle,
            base.transform.rotation.eulerAngles.z);
        Vector3 point = base.transform.position + rotation * Vector3.forward * distance;
        // The height is mirrored to be non-negative, so a point that comes out at y = -2 is
        // returned at y = 2.
        point = new Vector3(point.x, Mathf.Abs(point.y), point.z);
        return point;
    }
}
