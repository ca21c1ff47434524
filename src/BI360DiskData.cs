/// <summary>
/// Persisted flag record with a single integer, flagOfActive, which reads 0 until a saved copy is
/// loaded.
/// </summary>
public class BI360DiskData : DiskDataBase
{
	[CCAsyncResponse]
	public int flagOfActive;
}
