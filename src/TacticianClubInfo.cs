/// <summary>
/// Reply data describing a tactician club in more detail than TacticianClub: society id and name,
/// VIP level, club and area ids, club and server names, look ids and level. The society fields and
/// vipLevel keep the language defaults, while the rest start at -99 or an empty string.
/// </summary>
public class TacticianClubInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int societyId;
    [CCAsyncResponse]
    public string societyName;
    [CCAsyncResponse]
    public int vipLevel;
    [CCAsyncResponse]
    public int clubId = -99;
	[CCAsyncResponse]
	public int areaId = -99;
    [CCAsyncResponse]
    public string clubName = string.Empty;
    [CCAsyncResponse]
    public string serverName = string.Empty;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int jerseyId = -99; 
    [CCAsyncResponse]
    public int coachId = -99;
    [CCAsyncResponse]
    public int level = -99;
}
