/// <summary>
/// A table row of display texts (title, subtitle, comment, content) with a price type and a price
/// string.
/// </summary>
public class PRIVORATipData : PRIVORATableEnity
{
	[PRIVORATableCol]
	public string title;

	[PRIVORATableCol]
	public string subTitle;

	[PRIVORATableCol]
	public string comment;

	[PRIVORATableCol]
	public string content;

	[PRIVORATableCol]
	public PRIVORAPriceType priceType;

	[PRIVORATableCol]
	public string price;
}
