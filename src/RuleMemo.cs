/// <summary>
/// Holds a single memo text field marked CCTableCol.
/// </summary>
public class RuleMemo:CCAsyncNetEntity
{
	[CCTableCol]
	public string memo;
}
