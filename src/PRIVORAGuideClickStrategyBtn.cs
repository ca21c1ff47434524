/*
 * Start returns a coroutine that waits for the end of the first frame and then calls SetTarget
 * with target, so the guidance rectangle frames the target after that frame's layout.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using IFix;

public class PRIVORAGuideClickStrategyBtn : MonoBehaviour
{
    public RectGuidanceController rect;
    public RectTransform target;
    IEnumerator Start()
    {
        if (WrappersManagerImpl.IsPatched(7240))
        {
            return WrappersManagerImpl.GetPatch(7240).__Gen_Wrap_11(this);
        }
        return SetTargetAtEndOfFrame();
    }

    IEnumerator SetTargetAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        rect.SetTarget(this.target);
    }
}
