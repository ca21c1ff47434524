/*
 * A coroutine started from Start waits for the end of the first frame and then calls SetTarget on
 * the guidance rectangle, so the highlight follows target's laid-out position.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using IFix;

public class PRIVORAGuideClickAllCardBtn : MonoBehaviour {

    public RectGuidanceController rect;
    public RectTransform target;
    IEnumerator Start()
    {
        if (WrappersManagerImpl.IsPatched(7205))
        {
            return WrappersManagerImpl.GetPatch(7205).__Gen_Wrap_11(this);
        }
        return SetTargetAtEndOfFrame();
    }

    IEnumerator SetTargetAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        rect.SetTarget(this.target);
    }
}
