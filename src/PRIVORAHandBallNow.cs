/*
 * On click, calls outSide on the core game manager, then waits for the end of the frame.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAHandBallNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .outSide();

        yield return new WaitForEndOfFrame();
    }
}
