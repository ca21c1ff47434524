/// <summary>
/// Persisted match settings. flagOfAutoPlay defaults to 2 and flagOfSwitchCameras to 1.
/// </summary>
public class MatchDiskData : DiskDataBase
{
	[CCAsyncResponse]
	public int flagOfAutoPlay = 2;
	[CCAsyncResponse]
	public int flagOfSwitchCameras = 1;
}
