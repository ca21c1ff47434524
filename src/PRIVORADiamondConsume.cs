

/// <summary>
/// 钻石转换，消耗
/// </summary>
public class PRIVORADiamondConsume : PRIVORATableEnity
{
	/// <summary>
	/// 货币类型
	/// </summary>
	[PRIVORATableColAttribute]
	public int priceType;

	/// <summary>
	/// The row only stores initialPrice and the four changeCount/changePrice pairs. The class
	/// computes no price from them.
	/// </summary>
	[PRIVORATableColAttribute]
	public int initialPrice;

	/// <summary>
	/// Each changeCountN goes with the changePriceN that follows it, for N from 1 to 4.
	/// </summary>
	[PRIVORATableColAttribute]
	public int changeCount1;

	[PRIVORATableColAttribute]
	public int changePrice1;

	[PRIVORATableColAttribute]
	public int changeCount2;

	[PRIVORATableColAttribute]
	public int changePrice2;

	[PRIVORATableColAttribute]
	public int changeCount3;

	[PRIVORATableColAttribute]
	public int changePrice3;


	[PRIVORATableColAttribute]
	public int changeCount4;

	[PRIVORATableColAttribute]
	public int changePrice4;
}
