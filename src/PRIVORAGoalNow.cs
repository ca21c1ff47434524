/*
 * Triggers a goal immediately. It resets the celebration index to -1, credits the last holding
 * baller as the shooter and calls goal with the manager's default vector.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAGoalNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .celbrateIndex = -1;

        PRIVORACoreGameManager.current
            .lastShootBaller =
                PRIVORACoreGameManager
                    .current
                        .lastHoldingBaller;

        PRIVORACoreGameManager.current
            .goal(PRIVORACoreGameManager.current.defaultVec3);

        yield return new WaitForEndOfFrame();
    }
}
