/// <summary>
/// State of the snowball round as SnowBallWrapper.snowBallState sends it: 0 before the start,
/// doup once the round is started (the start button gives way to the peek button).
/// </summary>
public enum snowBallState
{
    doup = 1
}
