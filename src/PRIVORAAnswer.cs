/// <summary>
/// A table row holding a topic string, four result strings and an int solution.
/// </summary>
public class PRIVORAAnswer : PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	public string topic;

	[PRIVORATableCol]
	public string result1;

	[PRIVORATableCol]
	public string result2;

	[PRIVORATableCol]
	public string result3;

	[PRIVORATableCol]
	public string result4;

	[PRIVORATableCol]
	public int solution;
}
