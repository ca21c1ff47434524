/*
 * Start runs a coroutine that waits for the end of the first frame and then aims the guidance
 * rectangle at target, so the target's position is read after that frame's layout.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using IFix;

public class PRIVORAGuideBtnSet : MonoBehaviour {

    public RectGuidanceController rect;
    public RectTransform target;
    IEnumerator Start()
    {
        if (WrappersManagerImpl.IsPatched(7178))
        {
            return WrappersManagerImpl.GetPatch(7178).__Gen_Wrap_11(this);
        }
        return SetTargetAtEndOfFrame();
    }

    IEnumerator SetTargetAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        rect.SetTarget(this.target);
    }
}
