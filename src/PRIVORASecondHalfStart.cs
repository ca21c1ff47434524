/// <summary>
/// Second-half start view reusing PRIVORAFirstHalfStart unchanged, with no members of its own.
/// </summary>
public class PRIVORASecondHalfStart : PRIVORAFirstHalfStart
{
}
