/// <summary>
/// A player of a lineup: the card that stands in it.
/// </summary>
public class PRIVORALineupPlayer
{
    public PRIVORACardBase card;
}
