
/// <summary>
/// Fetches the club ranking as an array of SuperDrawCarInfo entries.
/// </summary>
public class getSuperDrawCardClubRank : SyncToMemoryObject
{
	[CCAsyncResponse]
	public SuperDrawCarInfo[] rankList;

	public getSuperDrawCardClubRank()
	{
		route = "game.festivalHandler.getSuperDrawCardClubRank";
	}
}
