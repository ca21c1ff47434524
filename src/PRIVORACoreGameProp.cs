
/// <summary>
/// 主周游戏卡片
/// </summary>
public class PRIVORACoreGameProp : PRIVORAItem
{
    /// <summary>
	/// 物品类型 5.1球员卡
	/// </summary>
	[PRIVORATableColAttribute]
    public int goodsType;

    /// <summary>
	/// 使用限制 0可以使用 1不可以
	/// </summary>
	[PRIVORATableColAttribute]
    public int useLimit;

    /// <summary>
    /// 选择出战时是否是大卡
    /// </summary>
    [PRIVORATableColAttribute]
    public bool isCoreGame;

    /// <summary>
    /// 是否可转卡
    /// </summary>
	[PRIVORATableColAttribute]
	public int transferCard;

	/// <summary>
	/// 升级ID
	/// </summary>
	[PRIVORATableColAttribute]
	public int upgradeId;

	/// <summary>
	/// 升级消耗基础金币
	/// </summary>
	[PRIVORATableColAttribute]
	public int consumeMoney;
	
	/// <summary>
	/// 成功率 为0为100%  为百分值
	/// </summary>
	[PRIVORATableColAttribute]
	public int probability;

    /// <summary>
    /// Tags the row as a player card item.
    /// </summary>
    public PRIVORACoreGameProp()
    {
        this.type = PRIVORAClassType.PRIVORACoreGameProp;
    }


	/// <summary>
	/// 是否为升级道具
	/// </summary>
	public bool isUpGrage
	{
		// A positive upgradeId marks the item as one that can be upgraded. Zero or negative means
		// it cannot.
		get { return this.upgradeId > 0; }
	}
	
	
	/// <summary>
	/// 是否配置了成功率
	/// </summary>
	public bool ispPobabilitye
	{
		// True only when a success rate is configured. probability 0 means 100%, so a false result
		// here does not mean the upgrade fails.
		get { return this.probability > 0; }
	}
}
