/*
 * Forces a ball-out-at-bottom situation. It credits team A's second baller as the last holder,
 * re-enables the ball collider, stops the ball's rigidbody and moves the ball to a fixed point
 * before calling outBottom.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAGangSytleNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        // Index 1 needs team A to have at least two ballers.
        PRIVORACoreGameManager.current
            .lastHoldingBaller =
                 PRIVORACoreGameManager
                    .current
                        .teamA
                            .ballers[1];

        PRIVORACoreGameManager.current
            .football
                .setColliderEnabled(true);

        PRIVORACoreGameManager.current
            .football
                .StopRigibodyMove();

        // The fixed point is x 0, y 0.2 and z 60.
        PRIVORACoreGameManager.current
            .football
                .transform
                    .position = new Vector3(0f, 0.2f, 60f);

        PRIVORACoreGameManager.current
            .outBottom();

        yield return new WaitForEndOfFrame();
    }
}
