/*
 * Runs a full-turn receive: it sets OPLeg from the leading foot, starts the FullTurn parameter,
 * fires both hooks, then sets the end value after hitTime.
 */
using System.Collections;
using UnityEngine;

public class FullTurnAI : UnionReceiveAI
{
    public FullTurnAI()
    {
        this.level++;
        this.ratio = 0.2f;
        this.param = AnimatorParam.FullTurn;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Transform frontFoot = currentBaller.currentFrontFootCollider();
        // OPLeg is -1 when the left foot leads and 1 for any other front foot.
        if (frontFoot == currentBaller.leftFootTransform)
        {
            currentBaller.animator.SetFloat("OPLeg", -1f);
        }
        else
        {
            currentBaller.animator.SetFloat("OPLeg", 1f);
        }
        currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
        this.onBeforeRealExecute(currentBaller, null);
        this.onAnimationExecuting(currentBaller);
        yield return new WaitForSeconds(this.param.hitTime);
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        yield break;
    }
}
