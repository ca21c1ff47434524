/*
 * On click, does nothing except wait until the end of the frame.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAResetConsole : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
