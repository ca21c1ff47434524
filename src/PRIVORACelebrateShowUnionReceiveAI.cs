/*
 * Plays a short victory animation on a teammate during the goal celebration. execute stops the
 * baller, faces its formation spot, plays one of three clips picked at random and waits for that
 * clip's listed time. The wait ends early once the match leaves the Celebrate state or the
 * baller's stopAI is set. If the coroutine is not halted from outside, it ends through stopThisAi,
 * which releases movement and returns the animator to Waiting.
 */
using UnityEngine;
using System.Collections;
using System;

public class PRIVORACelebrateShowUnionReceiveAI : PRIVORAUnionReceiveAI
{
    protected string[] Obstructs;
    protected float[] ObstructTimes;
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORACelebrateShowUnionReceiveAI()
        : base()
    {
        // The level is set one above the base value, while ratio is replaced rather than added to.
        level = level + 1;
        ratio = 0.679f;
        Obstructs = new string[]
        {
            "CelebrateShowVictory_handsup_wave",
            "CelebrateShowVictory_handsup",
            "CelebrateShowVictory_hand_clap"
        };
        // Durations line up by index with Obstructs, so both arrays need the same length.
        ObstructTimes = new float[]
        {
            6.4f,
            6.4f,
            6.4f
        };
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.TurnToAtOnce(currentBaller.formationPosition);
        currentBaller.stopTickMoveTo = true;
        currentBaller.useRootMotionBySkill = true;
        string skillName = "";
        float timeLength = 0f;

        int index = UnityEngine.Random.Range(0, Obstructs.Length);
        skillName = Obstructs[index];
        timeLength = ObstructTimes[index];

        currentBaller.animator.Play(skillName, 0, 0);
        currentBaller.animator.Update(0);
        float currentTime = 0f;
        float allTime = timeLength;
        // Time is added before the check, so a 6.4 s clip ends on the first frame whose total
        // passes 6.4.
        while (currentTime <= allTime)
        {
            currentTime += CMM.current.deltaTime;
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }
        stopThisAi(currentBaller);
        yield return waitForEndOfFrame;

    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.stopTickMoveTo = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Waiting");
        currentBaller.animator.Update(0);
    }
}
