/// <summary>
/// Activity match table row that adds a class type column.
/// </summary>
public class TrainBig : ActivityMatchBigData
{
	[CCTableCol]
	public ClassType classTypeId;
}
