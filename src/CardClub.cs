/// <summary>
/// CCTableEnity naming a footballer club, with a resource id and abbreviation.
/// </summary>
public class CardClub : CCTableEnity {

	[CCTableCol]
	public string footballerClub;
	[CCTableCol]
	public int resId;
	[CCTableCol]
	public string abbreviation;
}
