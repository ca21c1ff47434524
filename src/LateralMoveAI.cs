/*
 * Makes a defender who is in front of the ball holder and faces the attack direction shuffle
 * sideways. If the ball is more than 4 units away, execute makes one move toward
 * football.targetPosition and ends. Otherwise, every 0.5 s of fixed steps, it sets the lateral
 * parameter to -1 or 1 depending on the holder's side. When the loop ends, the parameter is reset
 * and onBeforeRealExecute runs.
 */
using System.Collections;
using UnityEngine;

public class LateralMoveAI : DefenseChaseBallAI
{
    /// <summary>
    /// Squared radius, 4 units.
    /// </summary>
    private const float sqr_stop_distance = 16;
    public LateralMoveAI()
    {
        level++;
        ratio = 0.11f;
        param = AnimatorParam.LateralMove;
    }

    protected override bool think(Baller currentBaller)
    {
        Baller baller = CoreGameManager.current.lastHoldingBaller;
        if (base.think(currentBaller) && currentBaller.isFrontOfMe(baller.transform.position) && currentBaller.isFaceAttackDirect()) {
            return true;
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        float sqrDistance = (football.transform.position - currentBaller.transform.position).sqrMagnitude;
        if (sqrDistance > sqr_stop_distance) {
            // Speed argument is sqrDistance/24 with bounds 0.5 and 1, e.g. 18/24 = 0.75.
            currentBaller.ForwardTo(football.targetPosition, CCMath.ClampRang(sqrDistance / 24f, 0.5f, 1f));
            yield break;
        }

        float lastTimeSutffMove = 0;
        float stuffValue = 1;
        Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
        // sqrDistance is refreshed inside the loop, so the exit on leaving the 4-unit radius
        // happens one step late.
        while (think(currentBaller) && lastHoldingBaller == CoreGameManager.current.lastHoldingBaller && !currentBaller.stopAI && sqrDistance < sqr_stop_distance) {
            sqrDistance = (football.transform.position - currentBaller.transform.position).sqrMagnitude;
            lastTimeSutffMove += GM.current.fixedDeltaTime;
            if (lastTimeSutffMove > 0.5f) {
                lastTimeSutffMove = 0;
                if (currentBaller.isLeftOfMe(lastHoldingBaller.transform.position)) {
                    stuffValue = -1;
                }
                else {
                    stuffValue = 1;
                }
                currentBaller.animator.SetFloat(param.paramName, stuffValue);
            }
            yield return new WaitForFixedUpdate();
        }
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        onBeforeRealExecute(currentBaller, null);
    }
}
