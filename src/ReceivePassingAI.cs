/*
 * Steers a receiver onto an incoming pass. receive() records the baller as both the last holder
 * and the current receiver on the shared game manager. The inherited tick() then starts execute(),
 * which moves the baller each physics step toward where it expects the ball to be, facing the
 * ball. The move ends when the ball stops getting closer, or earlier if the baller is no longer
 * the holder or is told to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReceivePassingAI : UnionReceiveAI
{
    const float sqrChasingVelocity = 8f * 8f;
    const float sqrStopBallVelocity = 4f * 4f;

    public ReceivePassingAI()
    {
        level += 1;
        ratio = 0.1f;
        canBreakOther = false;
        param = AnimatorParam.TakePass;
    }

    public override void receive(Baller receiver, UnionBallers ub)
    {
        base.receive(receiver, ub);
        CoreGameManager.current.lastHoldingBaller = receiver;
        CoreGameManager.current.receivingBaller = receiver;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        float lastMagnitude = float.MaxValue;
        while (true)
        {
            float currentMagnitude = (football.transform.position - currentBaller.transform.position).sqrMagnitude;
            // Squared distance is compared with the previous step. The first step always passes
            // because lastMagnitude starts at float.MaxValue. Once the distance stops shrinking,
            // the ball has passed its closest point.
            if (currentMagnitude >= lastMagnitude)
            {
                currentBaller.generateBallNextAttackPosition();
                yield return new WaitForFixedUpdate();
                yield break;
            }
            lastMagnitude = currentMagnitude;
            if (!currentBaller.isHolder() || currentBaller.stopAI)
            {
                break;
            }
            // The baller moves at 40% of its top speed, so it only adjusts its position rather
            // than sprinting.
            currentBaller.ForwardTo(currentBaller.thinkingBallPosition(), currentBaller.getMaxVelocity() * 0.4f, CoreGameManager.current.football.transform.position);
            yield return new WaitForFixedUpdate();
        }
    }
}
