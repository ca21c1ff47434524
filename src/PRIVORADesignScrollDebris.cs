

/// <summary>
/// 设计图碎片
/// </summary>
public class PRIVORADesignScrollDebris : PRIVORAItem
{
    /// <summary>
    ///转换数量
    /// </summary>
    [PRIVORATableColAttribute]
    public int consumeNumber;

    /// <summary>
    ///转换消耗的金钱
    /// </summary>
    [PRIVORATableColAttribute]
    public int consumeMoney;

    /// <summary>
    ///技能ID
    /// </summary>
    [PRIVORATableColAttribute]
    public int enchantmentNumber;

    /// <summary>
    /// Tags the row as design scroll debris. consumeNumber pieces plus consumeMoney are the cost of
    /// converting them.
    /// </summary>
    public PRIVORADesignScrollDebris()
    {
        this.type = PRIVORAClassType.PRIVORADesignScrollDebris;
    }
}
