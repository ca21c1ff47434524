
/// <summary>
/// 消耗品
/// </summary>
public class PRIVORAConsumeItem : PRIVORAItem
{
    /// <summary>
	/// 物品类型 2.1消耗品 2.2旗子 2.3锦囊
	/// </summary>
	[PRIVORATableColAttribute]
    public int goodsType;

    /// <summary>
	/// 使用限制
	/// </summary>
	[PRIVORATableColAttribute]
    public int useLimit;

    /// <summary>
	/// 效果类型ID1
	/// </summary>
	[PRIVORATableColAttribute]
    public int effectId1;

    /// <summary>
	/// 效果类型ID2
	/// </summary>
	[PRIVORATableColAttribute]
    public int effectId2;

    /// <summary>
	/// 效果类型ID3
	/// </summary>
	[PRIVORATableColAttribute]
    public int effectId3;

    /// <summary>
	/// 效果类型ID4
	/// </summary>
	[PRIVORATableColAttribute]
    public int effectId4;

    /// <summary>
	/// 效果类型ID5
	/// </summary>
	[PRIVORATableColAttribute]
    public int effectId5;

    /// <summary>
	/// 转换数量
	/// </summary>
	[PRIVORATableColAttribute]
    public int consumeNumber;

    /// <summary>
    /// 转换消耗的金钱
    /// </summary>
    [PRIVORATableColAttribute]
    public int consumeMoney;

    /// <summary>
    /// Sets the class tag so code that switches on type treats this row as a consumable.
    /// </summary>
    public PRIVORAConsumeItem()
    {
        // Each PRIVORAItem subclass sets its own type here. Copying a constructor without changing
        // this tag would misclassify the item.
        this.type = PRIVORAClassType.PRIVORAConsumeItem;
    }

}
