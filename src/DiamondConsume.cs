/// <summary>
/// Table row for a diamond price: a priceType, an initialPrice, and four changeCount and
/// changePrice column pairs numbered 1 to 4.
/// </summary>
public class DiamondConsume : CCTableEnity
{
	[CCTableCol]
	public int priceType;
	[CCTableCol]
	public int initialPrice;
	[CCTableCol]
	public int changeCount1;
	[CCTableCol]
	public int changePrice1;
	[CCTableCol]
	public int changeCount2;
	[CCTableCol]
	public int changePrice2;
	[CCTableCol]
	public int changeCount3;
	[CCTableCol]
	public int changePrice3;
	[CCTableCol]
	public int changeCount4;
	[CCTableCol]
	public int changePrice4;
}
