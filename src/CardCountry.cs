/// <summary>
/// CCTableEnity for a country with its resource id and abbreviation.
/// </summary>
public class CardCountry : CCTableEnity {

	[CCTableCol]
	public string country;
	[CCTableCol]
	public int resId;
	[CCTableCol]
	public string abbreviation;
}
