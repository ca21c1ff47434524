/*
 * Half-time receive that freezes the baller and snaps it straight to the Waiting animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PRIVORAHalfTimeUnionReceiveAI : PRIVORAUnionReceiveAI
{
    public PRIVORAHalfTimeUnionReceiveAI()
    {
        level += 1;
        ratio = 0.689f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        // stopThisAi runs at once, undoing the flag and velocity set above.
        stopThisAi(currentBaller);
        yield return new WaitForEndOfFrame();
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.animator.Play("Waiting");
        // Update(0) applies Play this frame without advancing time.
        currentBaller.animator.Update(0);
    }

}
