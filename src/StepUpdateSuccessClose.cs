/*
 * Closes the parent board once the player's club data exists, checking GM.current.playerClub at
 * the end of each frame from a coroutine started by RefreshData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Pomelo.DotNetClient;

public class StepUpdateSuccessClose : CCCloseSelfBase
{
    protected override void RefreshData()
    {
        StartCoroutine(RefreshBallerInfo());
    }

    IEnumerator RefreshBallerInfo()
    {
        while (true)
        {
            if (GM.current.playerClub != null)
            {
                parent_.CCClose(true);
                // A pending return-to-enhance request becomes the flag that triggers the return,
                // and is cleared so it fires only once.
                if (CCGlobalVariable.isNeedReturnEnchance_)
                {
                    CCGlobalVariable.isNeedReturnEnchance_ = false;
                    CCGlobalVariable.isReturnEnchance_ = true;
                }

                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
