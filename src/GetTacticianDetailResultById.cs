/// <summary>
/// Fetches a stored detailed match result string by detailResultId and cupMatch; the string stays
/// on the wrapper, since the sync only runs the base step.
/// </summary>
public class GetTacticianDetailResultById : SyncToMemoryObject
{
	[CCAsyncResponse]
	public string detailedResult;
	[CCAsyncRequest]
	public int detailResultId = -99;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public GetTacticianDetailResultById()
	{
		this.route = "game.tacticianHandler.getTacticianDetailResultById";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
