/// <summary>
/// Reply data for a tactician club: its name plus badge, border, jersey, coach and area ids, which
/// read -99 until filled.
/// </summary>
public class TacticianClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string clubName = string.Empty;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int jerseyId = -99;
    [CCAsyncResponse]
    public int coachId = -99;
	[CCAsyncResponse]
	public int areaId = -99;
}
