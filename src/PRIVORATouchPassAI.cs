/*
 * Pass behaviour driven by the touch selection. think fires for the attacking team in touch mode
 * when a baller is picked or a point is valid, and the target position uses whichever one is set,
 * then clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORATouchPassAI : PRIVORAPassAI
{
    public PRIVORATouchPassAI()
    {
        this.ratio += 0.1f;
        this.type = DFCAIType.Basis;
    }
    protected override bool think(PRIVORABaller currentBaller)
    {
        return PRIVORACoreGameManager.current.touchMode == true && currentBaller.team == PRIVORACoreGameManager.current.currentAttackingTeam && (PRIVORACoreGameManager.current.currentTouchSelectedBaller != null || PRIVORACoreGameManager.current.isTouchPositionValid);
    }
    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        return PRIVORACoreGameManager.current.currentTouchSelectedBaller;
    }

    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        Vector3 targetP = PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition;
        if (nextBaller != null)
        {
            // Leads a moving receiver: a velocity of (5,0,0) puts the target 0.5 units ahead; the
            // selection is cleared so one tap yields one pass.
            targetP =nextBaller.transform.position+nextBaller.GetComponent<Rigidbody>().velocity*0.1f;
            PRIVORACoreGameManager.current.currentTouchSelectedBaller = null;
        }
        else
        {
            // Resetting to unTouchVector consumes the tapped point after it is used.
            PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition = PRIVORACoreGameManager.current.unTouchVector;
        }
        return targetP;
    }

    protected virtual IEnumerator flash(PRIVORABaller nextBaller)
    {
        yield return new WaitForSeconds(0.1f);
    }
}
