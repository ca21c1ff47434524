/*
 * Reuses the fall reaction's execute with the not-fall animator parameter, a slightly higher ratio
 * and the BlockedNotTack clip names.
 */
using UnityEngine;

public class PRIVORAByBreakThroughTacklingNotFall : PRIVORAByBreakThroughTacklingFall
{
    public PRIVORAByBreakThroughTacklingNotFall()
        : base()
    {
        param = PRIVORAAnimatorParam.ByTacklingNotFall;
        ratio += 0.001f;
        L = "BlockedNotTackL";
        R = "BlockedNotTackR";
    }
}
