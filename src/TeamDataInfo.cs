/// <summary>
/// The opponent of a match, handed to CCMaskBehaviour.LoadTeamData: its club look, its coach, the
/// match type, and its lineup with the cards that lineup takes its players from (null when the
/// lineup finds its cards itself, as NPC lineups do).
/// </summary>
public class TeamDataInfo
{
    public string clubName;
    public int badgeId = -99;
    public int borderId = -99;
    public int jerseyId = -99;
    public int coachId = -99;
    public MatchType matchType;
    public Card[] cards;
    public Lineup lineup;
}
