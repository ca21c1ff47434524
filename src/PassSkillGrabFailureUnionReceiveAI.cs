/*
 * Plays a randomly chosen grab or obstruct clip for a receiving baller, waits out that clip's
 * listed time, then puts the baller back into a waiting run. The constructor fills parallel name
 * and time arrays, and execute reads the same index from both. When the ball holder is within 2
 * units, the clip comes from the close-range set; otherwise, or with no holder, it comes from the
 * wider set. Before the clip, execute freezes velocity, turns on skill root motion and faces the
 * ball. stopThisAi undoes those settings, either when the timer runs out or early if the match
 * leaves Normal state or the AI is stopped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PassSkillGrabFailureUnionReceiveAI : UnionReceiveAI
{
    /// <summary>
    /// Parallel to ObstructOutTwoMileTimes: entry i there is the wait in seconds for clip i here,
    /// so both arrays must keep the same length and order.
    /// </summary>
    protected string[] ObstructsOutTwoMile;
    protected float[] ObstructOutTwoMileTimes;
    /// <summary>
    /// Close-range set, paired index by index with ObstructInTwoMileTimes; every entry waits 1.5 s.
    /// </summary>
    protected string[] ObstructsInTwoMile;
    protected float[] ObstructInTwoMileTimes;

    public PassSkillGrabFailureUnionReceiveAI()
    {
        level++;
        ratio = 0.666f;
        ObstructsOutTwoMile = new string[] { "GrabLForPassSkillGrabFailure1","Obstruct1ForPassSkillGrabFailure", 
            "Obstruct2ForPassSkillGrabFailure", "Obstruct3ForPassSkillGrabFailure", "Obstruct4ForPassSkillGrabFailure", "Obstruct5ForPassSkillGrabFailure"};
        ObstructOutTwoMileTimes = new float[] { 0.667f, 1.5f, 1.5f, 0.767f, 0.9f, 1.067f };
        ObstructsInTwoMile = new string[] { "GrabLForPassSkillGrabFailure1", "GrabLForPassSkillGrabFailure2", "GrabLForPassSkillGrabFailure3" };
        ObstructInTwoMileTimes = new float[] { 1.5f, 1.5f, 1.5f };
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        currentBaller.needWaitAnimationFinish = true;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(football.transform.position);

        #region 阻碍动作
        string ObstructName = "";
        float ObstructTime = 0;

        if (CoreGameManager.current.possessingBaller != null)
        {
            // A holder 1.8 units away picks from the three close-range clips; one 2.5 units away
            // picks from the six wider ones.
            if (currentBaller.disBetweenTwoPoints(CoreGameManager.current.possessingBaller.transform.position, currentBaller.transform.position) <= 2)
            {
                // The integer Random.Range excludes its upper bound, so the index runs from 0 to
                // Length - 1 and stays inside both paired arrays.
                int randomIndex = UnityEngine.Random.Range(0, ObstructsInTwoMile.Length);
                ObstructName = ObstructsInTwoMile[randomIndex];
                ObstructTime = ObstructInTwoMileTimes[randomIndex];
            }

            else
            {
                int randomIndex = UnityEngine.Random.Range(0, ObstructsOutTwoMile.Length);
                ObstructName = ObstructsOutTwoMile[randomIndex];
                ObstructTime = ObstructOutTwoMileTimes[randomIndex];
            }
        }
        else
        {
            // With no ball holder there is no distance to test, so the wider set is used.
            int randomIndex = UnityEngine.Random.Range(0, ObstructsOutTwoMile.Length);
            ObstructName = ObstructsOutTwoMile[randomIndex];
            ObstructTime = ObstructOutTwoMileTimes[randomIndex];
        }

        #endregion

        #region 阻拦动作读条期间

        // Starting at normalized time 0 and calling Update(0) applies the new state in this frame
        // rather than the next.
        currentBaller.animator.Play(ObstructName, 0, 0);
        currentBaller.animator.Update(0);

        float currentTime = 0;
        // The test uses <=, so the loop stops only once the time is exceeded; with a 0.02 s
        // deltaTime and a 0.667 s clip, that takes 34 passes.
        while (currentTime <= ObstructTime)
        {
            currentTime += GM.current.deltaTime;

            // Ending early still runs stopThisAi, so the flags and animation set above are not
            // left behind.
            if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        #endregion

        stopThisAi(currentBaller);
        yield return new WaitForEndOfFrame();

    }

    /// <summary>
    /// Restores what execute changed: clears the animation wait, resets the temporary velocity,
    /// plays the waiting run clip at once and turns skill root motion off.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
        currentBaller.useRootMotionBySkill = false;
    }
}
