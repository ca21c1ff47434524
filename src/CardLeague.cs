/// <summary>
/// CCTableEnity whose only own column is a name string.
/// </summary>
public class CardLeague : CCTableEnity {

	[CCTableCol]
	public string name;
}
