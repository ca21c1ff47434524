/// <summary>
/// Table row mapping a dataType to the integer range minValue to maxValue, with a memo column.
/// </summary>
public class DataToGrade : CCTableEnity
{
	[CCTableCol]
	public dataType type;
	[CCTableCol]
	public int minValue;
	[CCTableCol]
	public int maxValue;
	[CCTableCol]
	public string memo;
}
