/*
 * A grab variant with the inherited ratio raised by 0.03, using the BigGrab animator parameter and
 * names.
 */
using UnityEngine;

public class PRIVORABreakThroughBigGrabAI : PRIVORABreakThroughGrabAI
{

    public PRIVORABreakThroughBigGrabAI() : base()
    {
        this.ratio += 0.03f;
        this.param = PRIVORAAnimatorParam.BigGrab;
        this.L = "BigGrabL";
        this.R = "BigGrabR";
    }
}
