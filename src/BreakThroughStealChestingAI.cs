/*
 * Reuses AntiChestingReceiveAI as a joystick-type steal with the ChestingBack param and a larger
 * ratio.
 */
using UnityEngine;
/// <summary>
/// 停球(抢断状态)AI
/// </summary>
public class BreakThroughStealChestingAI : AntiChestingReceiveAI
{
    public BreakThroughStealChestingAI()
    {
        ratio += 0.0591f;
        param = AnimatorParam.ChestingBack;
        this.type = AIType.Joystick;
    }
}
