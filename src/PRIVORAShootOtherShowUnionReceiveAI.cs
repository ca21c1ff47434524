/*
 * Plays one of four reaction clips for a baller, with velocity zeroed, root motion on and the
 * baller facing the ball. The near and far tables hold the same names and times. Distance to the
 * holder therefore only acts as a cutoff: with a holder more than 5 units away, no clip is chosen,
 * animationName stays empty, animationTime stays 0, and the loop ends after a single pass. The
 * clip time is counted with CMM.current.deltaTime, and both exits go through stopThisAi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//慢看射门 意识表现但不完全停止动画
public class PRIVORAShootOtherShowUnionReceiveAI : PRIVORAUnionReceiveAI{
    protected string[] ObstructsOutTwoMile;
    protected float[] ObstructOutTwoMileTimes;

    protected string[] ObstructsInTwoMile;
    protected float[]  ObstructInTwoMileTimes;

    public PRIVORAShootOtherShowUnionReceiveAI() {
		level++;
		ratio = 0.678f;

        // Names and times are parallel arrays. One random4Index result indexes both, so each table
        // needs an entry for every index that call can return.
        ObstructsOutTwoMile     = new string[4] {"Obstruct2ForShootOtherShow","Obstruct3ForShootOtherShow","Obstruct4ForShootOtherShow","Obstruct5ForShootOtherShow"};
        ObstructOutTwoMileTimes = new float[4]{1.5f,1.6f,1.8f,2.1f};

        ObstructsInTwoMile     = new string[4] {"Obstruct2ForShootOtherShow","Obstruct3ForShootOtherShow","Obstruct4ForShootOtherShow","Obstruct5ForShootOtherShow"};
        ObstructInTwoMileTimes = new float[4]{1.5f,1.6f,1.8f,2.1f};
    }

	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.TurnToAtOnce(football.transform.position);

        string animationName = "";
        float  animationTime = 0;
        if(PRIVORACoreGameManager.current.possessingBaller != null){
            float distance = currentBaller.disBetweenTwoPoints(PRIVORACoreGameManager.current.possessingBaller.transform.position,currentBaller.transform.position);
            // Up to 1.5 units uses the near table; at 3 units, for example, the far table is used,
            // and past 5 units neither is.
            if(distance <= 1.5f){
                //近时动画
                int rand = PRIVORACoreGameManager.current.random4Index();
                animationName = ObstructsInTwoMile[rand];
                animationTime = ObstructInTwoMileTimes[rand];
            }else if(distance <= 5){
                //远时动画
                int rand = PRIVORACoreGameManager.current.random4Index();
                animationName = ObstructsOutTwoMile[rand];
                animationTime = ObstructOutTwoMileTimes[rand];
            }
        }else{
            //远时动画
            int rand = PRIVORACoreGameManager.current.random4Index();
            animationName = ObstructsOutTwoMile[rand];
            animationTime = ObstructOutTwoMileTimes[rand];
        }

        // No Update(0) follows here, unlike in stopThisAi, so the clip starts on the animator's
        // next evaluation.
        currentBaller.animator.Play(animationName,0,0);

        float time = 0;
        while(time <= animationTime){
            time += CMM.current.deltaTime;
            // Only matchState ends this loop early; stopAI is not checked here.
            if(PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal){
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }

        stopThisAi(currentBaller);
        yield return waitForEndOfFrame;
    } // protected override IEnumerator execute(PRIVORABaller currentBaller) {

    /// <summary>
    /// Clears root motion first, then the wait flag and temp velocity, and forces the waiting run
    /// in with Update(0).
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
    }
} // public class PRIVORAShootOtherShowUnionReceiveAI : PRIVORAUnionReceiveAI{
