/// <summary>
/// Debris item that converts into conversionNumber of another item, at a cost of consumeNumber
/// pieces and consumeMoney.
/// </summary>
public class ConsumeItemDebris : Item
{
    /// <summary>
    /// 碎片兑换所需物品数量,服务器只要求做好服务器表的数据同步即可，
    /// </summary>
    [CCTableCol]
    public int consumeNumber;

    /// <summary>
    /// 兑换花费游戏币数量
    /// </summary>
    [CCTableCol]
    public int consumeMoney;
	/// <summary>
	/// 兑换后获得物品类型
	/// </summary>
	[CCTableCol]
	public int conversionItemType;

    /// <summary>
    /// 兑换后获得物品的id
    /// </summary>
    [CCTableCol]
    public int conversionItemId;

    /// <summary>
    /// 兑换后获得的物品数量
    /// </summary>
    [CCTableCol]
    public int conversionNumber;

    /// <summary>
    /// 转换成上阵卡牌每级所提升的数值
    /// </summary>
    [CCTableCol]
    public int playNumber;

    public ConsumeItemDebris()
    {
        // Sets the ClassType for typed lookups.
        type = ClassType.ConsumeItemDebris;
    }
}
