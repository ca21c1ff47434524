/// <summary>
/// Locally persisted chat channel switches. Each of the five flags defaults to 1 until a saved copy
/// is loaded over it.
/// </summary>
public class ChatDiskData : DiskDataBase
{
	[CCAsyncResponse]
	public int flagOfWorldChannel = 1;
	[CCAsyncResponse]
	public int flagOfUnionChannel = 1;
	[CCAsyncResponse]
	public int flagOfBigHornChannel = 1;
	[CCAsyncResponse]
	public int flagOfSystemChannel = 1;
	[CCAsyncResponse]
	public int flagOfLeagueChannel = 1;
}
