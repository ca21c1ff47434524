/*
 * Pins the baller at a preset point facing the last kicker until the ball comes close or the time
 * runs out. setValues must run first, because execute reads the stored point, dribbling flag and
 * time. When the ball comes close, kinetic flight stops and the baller takes last hold. With
 * dribbling the ball sits at the feet with its collider off; otherwise it is set above the body
 * and kicked ahead. If time runs out, head IK goes back to tracking the ball.
 */
using System.Collections;
using UnityEngine;

public class ImmidiateForwardAI : UnionReceiveAI
{
    private Vector3 target;
    
    private bool isDribbling;
    
    private float moveTime;

    public ImmidiateForwardAI()
    {
        this.level++;
        this.ratio = 0.334f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Baller lastKickedBaller = CoreGameManager.current.lastKickedBaller;
        Vector3 v = this.target;
        v.y = 0f;
        currentBaller.RotateToAtOnce(lastKickedBaller.transform.position);
        // The wait is capped at 10 seconds, and a time of zero or less skips the loop.
        this.moveTime = Mathf.Min(10f, this.moveTime);
        currentBaller.isHeadIKEnabled = false;
        currentBaller.lookTarget = lastKickedBaller.transform;
        while (this.moveTime > 0f)
        {
            this.moveTime -= GM.current.fixedDeltaTime;
            // The position is reset to the flattened target every frame, so the baller stays fixed
            // there.
            currentBaller.transform.position = v;
            if (this.isDribbling)
            {
                // When dribbling, the distance is measured from the root transform and the ball is
                // set 0.25 ahead of it, at the feet.
                if (Vector3.Distance(football.transform.position, currentBaller.transform.position) <= 0.8f)
                {
                    CoreGameManager.current.stopKinetic();
                    football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.25f);
                    CoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(false);
                    yield return new WaitForEndOfFrame();
                    yield break;
                }
            }
            else if (Vector3.Distance(football.transform.position, currentBaller.bodyTranform.position) <= 0.8f)
            {
                CoreGameManager.current.stopKinetic();
                // The ball is set 0.35 above the body transform with its collider on, then
                // grabKickBall sends it toward a point 3 units ahead of the baller.
                football.transform.position = currentBaller.bodyTranform.TransformPoint(Vector3.up * 0.35f);
                CoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                float d = 3f;
                Vector3 target = currentBaller.transform.TransformPoint(Vector3.forward * d);
                currentBaller.grabKickBall(target);
                yield return new WaitForEndOfFrame();
                yield break;
            }
            if (Vector3.Distance(football.transform.position, currentBaller.bodyTranform.position) <= 0.8f)
            {
                Debug.LogError(0);
                football.transform.position = currentBaller.bodyTranform.TransformPoint(Vector3.up * 0.35f);
                if (this.isDribbling)
                {
                    CoreGameManager.current.stopKinetic();
                    football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.25f);
                    CoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(false);
                    yield break;
                }
                CoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                float d2 = 3f;
                Vector3 target2 = currentBaller.transform.TransformPoint(Vector3.forward * d2);
                currentBaller.grabKickBall(target2);
                yield return new WaitForEndOfFrame();
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        currentBaller.lookTarget = CoreGameManager.current.football.transform;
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
        // Adds the offsets to the current pitch and yaw, steps the given distance along the
        // rotated forward, and makes a negative height positive; for example, y of -1 becomes 1.
        Quaternion rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x + xOffsetAngle, base.transform.rotation.eulerAngles.y + yOffsetAngle, base.transform.rotation.eulerAngles.z);
        Vector3 newPoint = base.transform.position + rotation * Vector3.forward * distance;
        return new Vector3(newPoint.x, Mathf.Abs(newPoint.y), newPoint.z);
    }
}
