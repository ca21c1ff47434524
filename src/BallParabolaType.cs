/// <summary>
/// 球飞行的抛物线类型 (CCBallFlyWay).
/// </summary>
public enum BallParabolaType
{
    /// <summary>
    /// A kicked ball: one arc from the start through the control point to the end.
    /// </summary>
    KICK,
}
