/// <summary>
/// Table row that maps an id to a name and a flag string.
/// </summary>
public class PRIVORALeagueMatchesName : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int id;
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public string flag;


}
