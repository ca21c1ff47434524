/*
 * Runs a low ball reception as a coroutine. The baller runs to the ball's flattened pass position,
 * then stands still with the "LowReceiveAmount" animator integer set to 1 while the ball arrives.
 * Each frame both phases abort through stopThisAi if the ball stops getting closer, the baller
 * gains possession or stops being the last holder, the time budget is spent, or the game leaves
 * normal play. stopThisAi runs on every exit path and undoes the collider, velocity, animator and
 * head IK changes made at the start.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAFootingReceiveAIGodSee:PRIVORATakePassAI
{
	/// <summary>
	/// Cached yield instruction reused each frame of the running loop, so that loop does not
	/// allocate a new one per frame.
	/// </summary>
	WaitForEndOfFrame waitForEndOfFrame=new WaitForEndOfFrame ();
	/// <summary>
	/// Sets the animator parameter set to FootingReceive, raises the inherited ratio by 0.00411 and
	/// sets ballLeftTime to 0.18.
	/// </summary>
	public PRIVORAFootingReceiveAIGodSee ()
	{
		param=PRIVORAAnimatorParam.FootingReceive;
		ratio+=0.00411f;
        ballLeftTime = 0.18f;
        
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = football.transform;
        currentBaller.setBodyColliderEnabled(false); // 防止卡住
        Vector3 passPos = football.tickPosition;
        Vector3 direction = new Vector3(0, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - football.passPosition;
        Vector3 point = football.passPosition;
        passPos.y = 0;
        point.y = 0;
        football.needChangeVelicity = false;
        Vector3 targetPoint = point;
        targetPoint.y = 0;
        // Remaining flight time of the ball; time2 then reserves the hit animation's hitTime, e.g.
        // flyTime 1.2, elapsed 0.4, hitTime 0.3 gives a 0.5 second budget.
        float time = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
        float aniHitTime = this.param.hitTime; // 播放击球动画的时间
        float time2 = time - aniHitTime;
        // While the manager reports flying, the hit time is not reserved and the whole remaining
        // flight is the budget.
        if (PRIVORACoreGameManager.current.isFlying())
        {
            time2 = time;
        }
        // Sentinel so the first distance check cannot abort; afterwards currentMagnitude holds the
        // previous frame's ball-to-point distance, so a growing distance means the ball is moving
        // away and the AI stops.
        this.currentMagnitude = 999999f;
        float elaspedTime = 0;
        while (!currentBaller.IsEnterArea(targetPoint, 0.2f))
        {
            float v = currentBaller.disBetweenTwoPoints(football.transform.position, point);
            if (currentBaller.stopAI
                || v > this.currentMagnitude
                || PRIVORACoreGameManager.current.possessingBaller == currentBaller
                || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller
                || elaspedTime > time2
                || PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(targetPoint, currentBaller.getMaxVelocity(), targetPoint);
            yield return waitForEndOfFrame;
            // Stored after the yield so the next iteration compares against this frame's distance.
            this.currentMagnitude = v;
            elaspedTime += CMM.current.deltaTime;
        }
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        // Raises the low-receive animator flag for the waiting phase; it is cleared on normal
        // completion and in stopThisAi.
        currentBaller.animator.SetInteger("LowReceiveAmount", 1);
        this.currentMagnitude = 999999f;
        // Budget left for waiting, e.g. time2 0.5 minus 0.3 spent running leaves 0.2 seconds.
        float time3 = time2 - elaspedTime;
        float elaspedTime2 = 0;
        while (elaspedTime2 <= time3)
        {
            float d = currentBaller.disBetweenTwoPoints(football.transform.position, point);
            if (currentBaller.stopAI
                || d > this.currentMagnitude
                || PRIVORACoreGameManager.current.possessingBaller == currentBaller
                || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller
                || elaspedTime > time2
                || PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = d;
            elaspedTime2 += CMM.current.deltaTime;
        }
        currentBaller.animator.SetInteger("LowReceiveAmount", 0);
        // The normal end also goes through stopThisAi, so cleanup is identical to the abort paths.
        stopThisAi(currentBaller);
    }
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.football.shootStarting = false;
        currentBaller.animator.SetInteger("LowReceiveAmount", 0);
        PRIVORACoreGameManager.current.receivingBaller = null;
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        // Overwrites any rigidbody constraints with rotation-only freezing.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = false;
    }
}
