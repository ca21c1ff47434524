/// <summary>
/// Response holding one string, contexts, which stays null until filled.
/// </summary>
public class CupMatchRewardInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public string contexts;
}
