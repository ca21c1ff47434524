/// <summary>
/// Holds a topic, four result strings and an int solution, all as CCTableCol fields.
/// </summary>
public class Answer:CCAsyncNetEntity
{
	[CCTableCol]
	public string topic;

	[CCTableCol]
	public string result1;

	[CCTableCol]
	public string result2;

	[CCTableCol]
	public string result3;

	[CCTableCol]
	public string result4;

	[CCTableCol]
	public int solution;
}
