/// <summary>
/// Table row holding a league level's name; boards fetch it by leagueMatchLevel.
/// </summary>
public class LeagueMatchesName : CCTableEnity
{
    [CCTableCol]
    public int id;

    [CCTableCol]
    public string name;

    [CCTableCol]
    public string flag;

}
