
/// <summary>
/// 消耗品碎片
/// </summary>
public class PRIVORAConsumeItemDebris : PRIVORAItem
{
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
    /// 转换消耗品道具类型
    /// </summary>
    [PRIVORATableColAttribute]
    public int conversionItemType;

    /// <summary>
    /// 转换消耗品道具id
    /// </summary>
    [PRIVORATableColAttribute]
    public int conversionItemId;
    
    /// <summary>
    /// 能转化消耗品数量
    /// </summary>
    [PRIVORATableColAttribute]
    public int conversionNumber;

    /// <summary>
    /// 单场累计限制
    /// </summary>
    [PRIVORATableColAttribute]
    public int playNumber;

    /// <summary>
    /// Tags the row as consumable debris. The conversion fields say how many pieces, plus how much
    /// money, turn into which consumable item.
    /// </summary>
    public PRIVORAConsumeItemDebris()
    {
        this.type = PRIVORAClassType.PRIVORAConsumeItemDebris;
    }
}
