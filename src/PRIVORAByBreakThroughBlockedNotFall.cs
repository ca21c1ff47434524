/*
 * Reuses the blocked-fall coroutine, level and priority, but swaps in the ByBlockedNotFall param
 * and the ByBlockedNotFallL/R clips.
 */
using UnityEngine;

/// <summary>
/// 突破被挡-不倒地
/// </summary>
public class PRIVORAByBreakThroughBlockedNotFall : PRIVORAByBreakThroughBlockedFall
{
    public PRIVORAByBreakThroughBlockedNotFall()
    {
        param = PRIVORAAnimatorParam.ByBlockedNotFall;

        ratio += 0.001f;
        L = "ByBlockedNotFallL";
        R = "ByBlockedNotFallR";
    }
}
