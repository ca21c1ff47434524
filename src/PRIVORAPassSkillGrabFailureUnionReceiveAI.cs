/*
 * Plays a randomly chosen grab or obstruct clip for a baller whose pass-grab attempt failed. The
 * clip comes from a near set when the ball holder is within 2 units, and from a far set otherwise.
 * The baller's velocity is zeroed, it faces the ball, and the clip runs for its listed duration,
 * counted with CMM.current.deltaTime. stopThisAi then restores the waiting run and clears the
 * skill flags. It also cuts the run short if the match leaves Normal or the baller's stopAI is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PRIVORAPassSkillGrabFailureUnionReceiveAI : PRIVORAUnionReceiveAI{
    //传球抢球失利
    protected string[] ObstructsOutTwoMile;
    protected float[] ObstructOutTwoMileTimes;

    protected string[] ObstructsInTwoMile;
    protected float[]  ObstructInTwoMileTimes;

    public PRIVORAPassSkillGrabFailureUnionReceiveAI() {
		level++;

		ratio = 0.666f;

        // Each name array is parallel to the times array below it: one random index picks both the
        // clip and its duration, so each pair must keep the same length and order.
        ObstructsOutTwoMile     = new string[6] {"GrabLForPassSkillGrabFailure1","Obstruct1ForPassSkillGrabFailure","Obstruct2ForPassSkillGrabFailure","Obstruct3ForPassSkillGrabFailure","Obstruct4ForPassSkillGrabFailure","Obstruct5ForPassSkillGrabFailure"};
        ObstructOutTwoMileTimes = new float[6]{0.667f,1.5f,1.5f,0.767f,0.9f,1.067f};

        ObstructsInTwoMile     = new string[3] {"GrabLForPassSkillGrabFailure1","GrabLForPassSkillGrabFailure2","GrabLForPassSkillGrabFailure3"};
        ObstructInTwoMileTimes = new float[3]{1.5f,1.5f,1.5f};
    }

    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        // These two flags stay set for the whole clip and are cleared in stopThisAi, which both
        // exits of the loop below call.
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(football.transform.position);

        string animationName = "";
        float  animationTime = 0;
        if(PRIVORACoreGameManager.current.possessingBaller != null){
            // At 1.8 units, for example, the close-range set is used, and every clip in it lasts
            // 1.5 s.
            if(currentBaller.disBetweenTwoPoints(PRIVORACoreGameManager.current.possessingBaller.transform.position,currentBaller.transform.position) <= 2){
                //近时动画
                int rand = Random.Range(0,ObstructsInTwoMile.Length);
                animationName = ObstructsInTwoMile[rand];
                animationTime = ObstructInTwoMileTimes[rand];
            }else{
                //远时动画
                int rand = Random.Range(0,ObstructsOutTwoMile.Length);
                animationName = ObstructsOutTwoMile[rand];
                animationTime = ObstructOutTwoMileTimes[rand];
            }
        }else{
            //远时动画
            int rand = Random.Range(0,ObstructsOutTwoMile.Length);
            animationName = ObstructsOutTwoMile[rand];
            animationTime = ObstructOutTwoMileTimes[rand];
        }

        currentBaller.animator.Play(animationName,0,0);
        // Update(0) makes the Play call take effect in this frame instead of at the animator's
        // next evaluation.
        currentBaller.animator.Update(0);

        float time = 0;
        // Because the test is <=, a 0.667 s clip at 0.02 s per frame runs about 34 frames.
        while(time <= animationTime){
            time += CMM.current.deltaTime;
            // An early exit still goes through stopThisAi, so the wait and root-motion flags are
            // not left set.
            if(PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI){
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }

        stopThisAi(currentBaller);
        yield return waitForEndOfFrame;
    } // protected override IEnumerator execute(PRIVORABaller currentBaller) {
    
    /// <summary>
    /// Undoes execute's setup and forces Run6ForWaiting in at once with Update(0).
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0,0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
        currentBaller.useRootMotionBySkill = false;
    }
} // public class PRIVORAPassSkillGrabFailureUnionReceiveAI : PRIVORAUnionReceiveAI{
