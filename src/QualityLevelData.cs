/// <summary>
/// Persisted record with one integer, qualityLevel, which reads 0 when nothing was loaded.
/// </summary>
public class QualityLevelData : DiskDataBase
{
	[CCAsyncResponse]
	public int qualityLevel;
}
