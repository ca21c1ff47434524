/*
 * Pass AI driven by the player's touch selection. It fires only in touch mode, for the attacking
 * team, once a baller or a valid point is chosen. A chosen baller is led by a tenth of a second of
 * its velocity and flashed briefly; otherwise the stored point is the target. Each selection is
 * cleared once it is used.
 */
using System.Collections;
using UnityEngine;

public class TouchPassAI : PassAI
{
    public TouchPassAI()
    {
        ratio += 0.1f;
        type = AIType.Basis;
    }

    protected override bool think(Baller currentBaller)
    {
        return CoreGameManager.current.touchMode && currentBaller.team == CoreGameManager.current.currentAttackingTeam &&((CoreGameManager.current.currentTouchSelectedBaller != null) || CoreGameManager.current.isTouchPositionValid);
    }

    protected override Baller findPassedBaller(Baller currentBaller)
    {
        return CoreGameManager.current.currentTouchSelectedBaller;
    }

    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        var targetPosition = CoreGameManager.current.currentTouchSelectedTargetPosition;
        if (nextBaller != null)
        {
            // Leads the receiver: at 5 units per second the target sits 0.5 units ahead.
            targetPosition = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity * 0.1f;;
            StartCoroutine(flash(nextBaller));
            CoreGameManager.current.currentTouchSelectedBaller = null;
        }
        else {
            CoreGameManager.current.currentTouchSelectedTargetPosition = CoreGameManager.current.unTouchVector;
        }

        return targetPosition;
    }

    protected virtual IEnumerator flash(Baller nextBaller){

        nextBaller.openShaderFlash(5);
        yield return new WaitForSeconds(0.1f);

        nextBaller.closeShaderFlash();
    }
}
