public class PRIVORAArmorDebris : PRIVORAItem
{
    /// <summary>
    /// 消耗数量
    /// </summary>
	[PRIVORATableCol]
	public int consumeNumber;

    /// <summary>
    /// 消耗金币
    /// </summary>
	[PRIVORATableCol]
	public int consumeMoney;

    /// <summary>
    /// 每片经验
    /// </summary>
	[PRIVORATableCol]
	public int enchantmentNumber;

    /// <summary>
    /// Tags the item type as PRIVORAArmorDebris, just as PRIVORAArmor tags itself.
    /// </summary>
    public PRIVORAArmorDebris()
    {
        type = PRIVORAClassType.PRIVORAArmorDebris;
    }
}
