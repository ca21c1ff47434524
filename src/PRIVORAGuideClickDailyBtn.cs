/*
 * Start launches a coroutine that waits until the end of the first frame and then points the
 * guidance rectangle at target, so SetTarget reads the target after that frame has been laid out
 * and drawn. Awake does nothing unless WrappersManagerImpl holds a replacement for it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using IFix;

public class PRIVORAGuideClickDailyBtn : MonoBehaviour
{
    [SerializeField]
    protected GameObject leftImageButtons_;
    public RectGuidanceController rect;
    public RectTransform target;
    void Awake()
    {
        if (WrappersManagerImpl.IsPatched(7224))
        {
            WrappersManagerImpl.GetPatch(7224).__Gen_Wrap_2(this);
            return;
        }
    }

    IEnumerator Start()
    {
        if (WrappersManagerImpl.IsPatched(7225))
        {
            return WrappersManagerImpl.GetPatch(7225).__Gen_Wrap_11(this);
        }
        return SetTargetAtEndOfFrame();
    }

    IEnumerator SetTargetAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        rect.SetTarget(this.target);
    }
}
