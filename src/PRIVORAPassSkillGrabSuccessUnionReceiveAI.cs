/*
 * Plays a grab clip for a baller whose pass-grab succeeded, then takes the ball from its holder.
 * The grabber becomes lastHoldingBaller and the ball collider is enabled. A single clip plays for
 * ObstructTime seconds, with no early exit. Afterwards the holder, if there is one, gets one of
 * two blocked receive AIs with even odds. The ball is then kicked 3 units ahead of the grabber,
 * and stopThisAi restores the waiting state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAPassSkillGrabSuccessUnionReceiveAI : PRIVORAUnionReceiveAI{
    //传球抢球成功
    protected string Obstruct;
    protected float  ObstructTime;

    public PRIVORAPassSkillGrabSuccessUnionReceiveAI() {
		level++;

		ratio = 0.699f;
        Obstruct = "GrabLForPassSkillGrabSuccess";
        ObstructTime = 0.667f;
    }

    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);

        currentBaller.needWaitAnimationFinish = true;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(football.transform.position);
        currentBaller.animator.Play(Obstruct,0,0);
        currentBaller.animator.Update(0);

        float time = 0;
        // This loop never checks matchState or stopAI, so the full 0.667 s always passes before
        // the ball changes hands.
        while(time <= ObstructTime){
            time += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }

        // 接球成功的时候挡球失败，直接让球丢失
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			// With int arguments, Random.Range(0, 2) returns 0 or 1. So the holder gets the
			// falling or the not-falling reaction with equal chance, and the grabber is passed in
			// as the other party.
			if (PRIVORACoreGameManager.current.possessingBaller != null)
			{
                PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
			}
		}
		else 
		{
			if (PRIVORACoreGameManager.current.possessingBaller != null)
			{
                PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedNotFall>(new PRIVORAUnionBallers(currentBaller));
			}
		}

        //让足球飞一下
        float distance = 3;
        // TransformPoint maps local (0, 0, 3) to world space, a point 3 units straight ahead of
        // where the grabber faces after TurnToAtOnce.
        Vector3 ballNewPosition = currentBaller.transform.TransformPoint(Vector3.forward * distance);
        currentBaller.grabKickBall(ballNewPosition);

        stopThisAi(currentBaller);
        yield return waitForEndOfFrame;
    } // protected override IEnumerator execute(PRIVORABaller currentBaller) {

    protected override void stopThisAi(PRIVORABaller currentBaller) {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0,0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
        currentBaller.useRootMotionBySkill = false;
    }
} // public class PRIVORAPassSkillGrabSuccessUnionReceiveAI : PRIVORAUnionReceiveAI{
