/*
 * Plays a blocking animation for a pass skill: the baller stops, turns to the ball and plays one
 * of six obstruct states with root motion. It holds that state for its listed length, then returns
 * to a waiting run. Obstructs and ObstructTimes are paired by index, so both must keep the same
 * count and order.
 */
using System.Collections;
using UnityEngine;

public class PassSkillUnionReceiveAI : UnionReceiveAI
{
    protected string[] Obstructs;
    protected float[] ObstructTimes;

    public PassSkillUnionReceiveAI()
    {
        this.level++;
        this.ratio = 0.688f;
        this.Obstructs = new string[]
        {
            "GrabLForPassSkill",
            "Obstruct1ForPassSkill",
            "Obstruct2ForPassSkill",
            "Obstruct3ForPassSkill",
            "Obstruct4ForPassSkill",
            "Obstruct5ForPassSkill"
        };
        this.ObstructTimes = new float[]
        {
            0.667f,
            1.5f,
            1.5f,
            0.767f,
            0.9f,
            1.067f
        };
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.TurnToAtOnce(football.transform.position);
        // The index from random6Index selects both the state and its duration.
        int obstructIndex = CoreGameManager.current.random6Index();
        currentBaller.animator.Play(this.Obstructs[obstructIndex], 0, 0f);
        currentBaller.animator.Update(0f);
        float t = 0f;
        float maxTime = this.ObstructTimes[obstructIndex];
        // Time grows by deltaTime while the loop steps on fixed updates, and an abnormal game ends
        // the loop early.
        while (t <= maxTime)
        {
            t += GM.current.deltaTime;
            if (CoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForFixedUpdate();
        }
        this.stopThisAi(currentBaller);
        yield return new WaitForFixedUpdate();
        yield break;
    }

    /// <summary>
    /// Both exits of execute use this to release the animation lock and temp velocity, play
    /// Run6ForWaiting and turn off root motion.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0f);
        currentBaller.useRootMotionBySkill = false;
    }
}
