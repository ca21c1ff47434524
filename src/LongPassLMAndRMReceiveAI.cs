/*
 * Runs a wide player 10 units toward the opponent goal's z, keeping its own x, until it is within
 * 1 of that point, then clears the shared receive flags.
 */
using System.Collections;
using UnityEngine;

public class LongPassLMAndRMReceiveAI : TakePassAI
{
    public LongPassLMAndRMReceiveAI()
    {
        this.param = AnimatorParam.FootingReceive;
        this.ratio += 0.0041f;
        this.ballLeftTime = 0.18f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.resetTempVelocity(0f, 0f);
        // This points from the baller to the spot at its own x on the goal's z; it is normalized
        // so the run target is always 10 away.
        Vector3 towardGoalLine = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - currentBaller.transform.position;
        Vector3 runTarget = currentBaller.transform.position + towardGoalLine.normalized * 10f;
        while (!currentBaller.IsEnterArea(runTarget, 1f))
        {
            // Stops early when the AI is halted, the baller gains possession, another baller last
            // held, or play is not normal.
            if (currentBaller.stopAI || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(runTarget, currentBaller.getMaxVelocity(), runTarget);
            yield return new WaitForEndOfFrame();
        }
        this.stopThisAi(currentBaller);
        yield break;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.football.shootStarting = false;
        CoreGameManager.current.receivingBaller = null;
    }
}
