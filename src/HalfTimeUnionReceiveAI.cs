/*
 * Freezes a baller who would receive at half time: velocity is zeroed, then stopThisAi clears the
 * wait flag and snaps the animator to Waiting.
 */
using System.Collections;
using UnityEngine;

public class HalfTimeUnionReceiveAI : UnionReceiveAI
{
    public HalfTimeUnionReceiveAI()
    {
        level += 1;
        ratio = 0.689f;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        stopThisAi(currentBaller);

        yield return new WaitForEndOfFrame();
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0,0);
        currentBaller.animator.Play("Waiting");
        // Update(0) applies the Play call this frame.
        currentBaller.animator.Update(0f);
    }
}
