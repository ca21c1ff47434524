/*
 * Destroys its GameObject once exeTime seconds of GM.current.deltaTime have built up, checked at
 * each end of frame, or as soon as the match reaches Timeout. Init_Start starts the virtual
 * closeEffect, so a subclass replaces the whole loop.
 */
using UnityEngine;
using System.Collections;
[IFix.Patch]
public class CCFXAutoTime : CCFX
{
    public int fxId = -999;
    public float exeTime = 1f;
    public float currentElapsedTime;
    private bool isCelebrate;
    private bool isCelebrateOver;
    /// <summary>
    /// currentElapsedTime is not reset here, so a value already set shortens the run.
    /// </summary>
    public virtual void Init_Start()
    {
        isCelebrate = false;
        isCelebrateOver = false;
        StartCoroutine(closeEffect());
    }

    protected virtual IEnumerator closeEffect()
    {
        // With exeTime 1 and a deltaTime of 0.02, the loop ends after about 51 frames, when the
        // total passes 1.
        while (currentElapsedTime <= exeTime)
        {
            if(CoreGameManager.current != null && CoreGameManager.current.matchState == MatchState.Timeout)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
            currentElapsedTime += GM.current.deltaTime;
            // Entering Celebrate hides every child; index 0 is skipped because
            // GetComponentsInChildren lists the object's own Transform first. The two flags make
            // this step and the reactivation below run once per celebration.
            if(isCelebrate==false&&CoreGameManager.current != null && CoreGameManager.current.matchState == MatchState.Celebrate)
            {
                isCelebrate = true;
                isCelebrateOver = false;
                Transform[] arrayChild = transform.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < arrayChild.Length; i++)
                {
                    if (i != 0)
                    {
                        arrayChild[i].gameObject.SetActive(false);
                    }
                }
            }
            if (isCelebrate == true&& isCelebrateOver == false && CoreGameManager.current != null && CoreGameManager.current.matchState != MatchState.Celebrate)
            {
                isCelebrateOver = true;
                isCelebrate = false;
                // Every child is shown again, including any that was inactive before Celebrate.
                Transform[] arrayChild = transform.GetComponentsInChildren<Transform>(true);
                for (int i = 0; i < arrayChild.Length; i++)
                {
                    if (i != 0)//脚本要工作
                    {
                        arrayChild[i].gameObject.SetActive(true);
                    }
                }
            }
        }
        currentElapsedTime = 0;
        DestroyImmediate(gameObject);
    }
}
