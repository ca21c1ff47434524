/// <summary>
/// Table row of a golden-awards or world-boss opponent, kept on the club while it is played.
/// </summary>
public class PRIVORAGoldenAwardsTeam : PRIVORATableEnity
{
}
