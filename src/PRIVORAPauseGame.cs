/*
 * Sends skipTimeOut to the core game manager by name, just as the game-over debug action does.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAPauseGame : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .SendMessage("skipTimeOut");

        yield return new WaitForEndOfFrame();
    }
}
