/// <summary>
/// Super arena log entry extended with the opposing side's area id.
/// </summary>
public class TacticianLog : SuperArenaLog
{
	[CCAsyncResponse]
	public int oppositeAreaId = -99;
}
