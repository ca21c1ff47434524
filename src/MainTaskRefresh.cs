/*
 * Waits frame by frame until a player club exists, then syncs main tasks from the server into
 * memory, sets a global flag from their states and closes the parent. A server error ends the
 * coroutine and leaves the parent open.
 */
using UnityEngine;
using System.Collections;

public class MainTaskRefresh : CCCloseSelfBase
{
    protected override void RefreshData()
    {
        StartCoroutine(RefreshMainTask());
    }

    IEnumerator RefreshMainTask()
    {
        while (true)
        {
            if (GM.current.playerClub == null)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }

            var main = new TaskMainWrapper();
            yield return StartCoroutine(main.sync());
            if(main.hasServerError)
            {
                  yield break;
            }  
            main.syncToMemory();

            // The flag stays true only if no sorted task is in the Completed state.
            CCGlobalVariable.isFinishAllMainTasks_ = true;
            AsyncTaskMain[] mains = GM.current.playerClub.getSortedTaskMain();
            for (int i = 0, n = mains.Length; i < n; i++)
            {
                if (mains[i].state == TaskMainState.Completed)
                {
                    CCGlobalVariable.isFinishAllMainTasks_ = false;
                }
            }

            UIExtend.CCClose(parent_, true);
            yield break;
        }
    }
}
