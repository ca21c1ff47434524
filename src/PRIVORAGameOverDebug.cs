/*
 * On click, calls skipTimeOut on the core game manager through SendMessage, then waits for the end
 * of the frame.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAGameOverDebug : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .SendMessage("skipTimeOut");

        yield return new WaitForEndOfFrame();
    }
}
