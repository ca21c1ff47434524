/*
 * Runs a guided foot reception as a coroutine. The baller moves to the pass position with no abort
 * checks, turns to the tick position and waits out the remaining flight minus the hit time. It
 * then computes the receive success rate, plays "FootReceiveR" with root motion and halts the
 * kinetic simulation so the ball animator can play the same state. After waiting the hit and
 * ending times, it calls executeEnd and stopThisAi. Every wait is a fixed update step.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAFootingReceiveAIGuide:PRIVORATakePassAI
{
    /// <summary>
    /// Uses FootingReceive parameters, raises the inherited ratio by 0.004 and sets ballLeftTime to
    /// 0.18.
    /// </summary>
    public PRIVORAFootingReceiveAIGuide()
    {
        param = PRIVORAAnimatorParam.FootingReceive;
        ratio += 0.004f;
        ballLeftTime = 0.18f;
    }
    /// <summary>
    /// Receive height is a fixed 0.1 regardless of the baller's size.
    /// </summary>
    protected override float landPointY(PRIVORABaller currentBaller)
    {
        return 0.1f;
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        Vector3 passPos = football.passPosition;
        Vector3 point = football.passPosition;
        point.y = 0;
        football.needChangeVelicity = false;
        // Remaining flight minus the hit animation time, e.g. 0.8 − 0.3 = 0.5 seconds before the
        // kick must start.
        float time = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
        float aniHitTime = this.param.hitTime; // 播放击球动画的时间
        float time2 = time - aniHitTime;
        this.currentMagnitude = 999999f;
        float elaspedTime = 0;
        // Unlike the other receives, this loop has no abort or timeout checks and only ends when
        // the baller reaches within 0.2 of the point.
        while (!currentBaller.IsEnterArea(point, 0.2f))
        {
            currentBaller.ForwardTo(point, currentBaller.getMaxVelocity(),point);
            yield return new WaitForFixedUpdate();
            elaspedTime += Time.fixedDeltaTime;
        }
        Vector3 direction =  passPos-currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(football.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        this.currentMagnitude = 999999f;
        currentBaller.setBodyColliderEnabled(false);
        // Time left to wait after running; if running took longer than time2, this is negative and
        // the loop below is skipped.
        float time3 = time2 - elaspedTime;
        float elaspedTime2 = 0;
        while (elaspedTime2 <= time3)
        {
            // Keeps holding the point while the facing target follows the moving ball.
            currentBaller.ForwardTo(point, currentBaller.getMaxVelocity(), football.transform.position);
            yield return new WaitForFixedUpdate();
            elaspedTime2 += Time.fixedDeltaTime;
        }
        // The integer Random.Range excludes its upper bound, so it returns 1 or 2 and each sound
        // is chosen half the time.
        if (Random.Range(1, 3) == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        this.caculateReceiveBallSuccessRate(currentBaller);
        string stateName = "FootReceiveR";
    currentBaller.isHeadIKEnabled = false;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, 0);
        // Restarts the state at normalized time 0 on layer 0, and Update(0) applies that pose in
        // the same frame.
        currentBaller.animator.Play(stateName,0, 0);
        currentBaller.animator.Update(0);

        // The kinetic flight is stopped before the ball animator takes over, and the loop waits
        // until the kinetic update has really ended.
        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }
        PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller,stateName);

        float elaspedTime3 = 0;
        // A duration in seconds covering the hit and the ending wait, counted with CMM's deltaTime
        // although each step yields a fixed update.
        float hitForce = param.hitTime + param.waitingTimeWhenEnding;
        while (elaspedTime3 <= hitForce)
        {
            elaspedTime3 += CMM.current.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Set before onBeforeRealExecute and executeEnd so they see that the kick happened.
        isKickWhenExecute = true;

        onBeforeRealExecute(currentBaller);
        executeEnd(currentBaller, football);
        stopThisAi(currentBaller);
        //添加判断以防抢断后马上传球而设置了collider
        if (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
    }
    /// <summary>
    /// Cleanup shared by this class's run; unlike the other receives it leaves shootStarting and
    /// head IK untouched.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.receivingBaller = null;
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
