/*
 * Runs an effect for exeTime seconds of game time and then destroys its object, with Init_Start
 * resetting the celebration flags and starting the loop. Each frame adds CMM.current.deltaTime to
 * currentElapsedTime, and a Timeout match state ends the loop early. While the match is in
 * Celebrate, every descendant is hidden, and all are shown again once it leaves Celebrate. The two
 * flags make each switch happen only once per transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DFCFXAutoTime : DFCFX
{
    public int fxId = -999;
    public float currentElapsedTime = 0;
    public float exeTime = 1f;
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    bool isCelebrate = false;
    bool isCelebrateOver = false;

    public virtual void Init_Start()
    {
        isCelebrate = false;
        isCelebrateOver = false;
        // currentElapsedTime is not reset here; it goes back to zero only when the loop finishes.
        StartCoroutine(closeEffect());
    }



    protected virtual IEnumerator closeEffect()
    {
        while (currentElapsedTime <= exeTime)
        {
            if (PRIVORACoreGameManager.current != null && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout)
                break;

            yield return waitForEndOfFrame;
            currentElapsedTime += CMM.current.deltaTime;

            if (!isCelebrate && PRIVORACoreGameManager.current != null && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate)
            {
                isCelebrate = true;
                isCelebrateOver = false;
                // Index 0 is this object's own transform, so skipping it hides only the children
                // and keeps the coroutine running.
                var trans = transform.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < trans.Length; i++)
                {
                    if (i != 0)
                        trans[i].gameObject.SetActive(false);
                }
            }

            if (isCelebrate && !isCelebrateOver && PRIVORACoreGameManager.current != null && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
            {
                isCelebrateOver = true;
                isCelebrate = false;
                var trans = transform.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < trans.Length; i++)
                {
                    if (i != 0)
                        trans[i].gameObject.SetActive(true);
                }
            }
        }
        currentElapsedTime = 0;
        DestroyImmediate(gameObject);
    }
}
