/// <summary>
/// Timing of a set piece's ball-to-ball approach (FarFreeKickAI).
/// </summary>
public static class Ball2Ball
{
    /// <summary>
    /// Seconds of the fixed first approach before the taker closes on the spot. 0 leaves only the
    /// closing walk, as in PRIVORAFarFreeKickAI.
    /// </summary>
    public const float waitTime = 0f;
}
