/// <summary>
/// 抢断AI——反铲胸
/// </summary>
public class PRIVORABreakThroughStealChestingAI : PRIVORAAntiChestingReceiveAI
{
    /// <summary>
    /// Only sets ratio, animator param and Joystick type; all behavior comes from
    /// PRIVORAAntiChestingReceiveAI.
    /// </summary>
    public PRIVORABreakThroughStealChestingAI()
    {
        ratio += 0.0591f;
        param = PRIVORAAnimatorParam.ChestingBack;

        type = DFCAIType.Joystick;
    }
}
