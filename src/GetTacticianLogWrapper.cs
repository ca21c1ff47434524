/// <summary>
/// Fetches tactician match logs for cupMatch; the logs stay on the wrapper for the caller to read.
/// </summary>
public class GetTacticianLogWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TacticianLog[] tacticianLogs;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public GetTacticianLogWrapper()
	{
		this.route = "game.tacticianHandler.getTacticianLog";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
