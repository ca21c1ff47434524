/*
 * Coroutines that wait a set time, then close one of three camera views, with the head-shot and
 * breakthrow ones also calling StopScaleTime.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    IEnumerator DelayCloseHeadShootCamera(float delay)
    {
        if (playAnimKeyTime)
        {
            // The key-time delay replaces the caller's delay; the flag clears after the wait, so
            // it applies once.
            delay = this.AnimKeyTime;
        }
        yield return new WaitForSeconds(delay);
        if (playAnimKeyTime)
        {
            playAnimKeyTime = false;
        }

        PRIVORACoreGameManager.current.StopScaleTime();
        closeHeadShootCamera();
    }
    IEnumerator DelayCloseCornerCamera()
    {
        float count = 0;
        // Sums CMM.current.deltaTime per frame until 4.4 is reached.
        while (count < 4.4f)
        {
            count += CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        closeCornerCamera();
    }


    IEnumerator DelayCloseBreakthrowCamera(float delay)
    {
        // Splits the delay 30/70: delay 2 gives 0.6 s, StopScaleTime, then 1.4 s.
        yield return new WaitForSeconds(delay * 0.3f);
        PRIVORACoreGameManager.current.StopScaleTime();
        yield return new WaitForSeconds(delay * 0.7f);
        closeBreakthrowCamera();
    }
}
