/// <summary>
/// 抢断AI——反头球  
/// </summary>
public class PRIVORABreakThroughStealHeadingAI : PRIVORAAntiHeadShootAI
{
    /// <summary>
    /// Only sets ratio, animator param and Joystick type; behavior comes from
    /// PRIVORAAntiHeadShootAI.
    /// </summary>
    public PRIVORABreakThroughStealHeadingAI()
    {
        ratio += 0.061f;
        param = PRIVORAAnimatorParam.HeadReceive;

        type = DFCAIType.Joystick;
    }
}
