/*
 * Sends every player except the last ball holder back to its formation position, using a moving
 * factor of 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class ReturnFormationPositionAI : AttackAI {

    public ReturnFormationPositionAI() 
    {
        level++;
        defaultMovingFactor = 4f;
    }
    protected override bool ready(Baller baller)
    {
        return base.ready(baller) && baller != CoreGameManager.current.lastHoldingBaller;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        // Resetting the dynamic position to the fixed formation spot and then clamping it gives
        // singleScopeAI a target within the bounds that clampDynamicFormationPosition enforces.
        currentBaller.dynamicFormationPosition = currentBaller.formationPosition;
        currentBaller.clampDynamicFormationPosition();
        onBeforeRealExecute(currentBaller);
        singleScopeAI(currentBaller);
        yield return new WaitForFixedUpdate();
    }


}
