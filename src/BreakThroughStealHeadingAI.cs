/*
 * Reuses AntiHeadShootAI as a joystick-type steal with the HeadReceive param and a larger ratio.
 */
using UnityEngine;
/// <summary>
/// 抢断截头球AI
/// </summary>
public class BreakThroughStealHeadingAI : AntiHeadShootAI
{
    public BreakThroughStealHeadingAI()
    {
        ratio += 0.061f;
        param = AnimatorParam.HeadReceive;
        this.type = AIType.Joystick;
    }
}
