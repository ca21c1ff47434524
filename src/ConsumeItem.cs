/// <summary>
/// Usable item with up to five effect ids. useLimit caps how many times it can be used.
/// </summary>
public class ConsumeItem : Item
{

    /// <summary>
    /// 物品类型
    /// </summary>
    [CCTableCol]
    public int goodsType;

    /// <summary>
    /// 使用次数限制
    /// </summary>
    [CCTableCol]
    public int useLimit;

    /// <summary>
    /// 效果1
    /// </summary>
    [CCTableCol]
    public int effectId1;

    /// <summary>
    /// 效果2
    /// </summary>
    [CCTableCol]
    public int effectId2;

    /// <summary>
    /// 效果3
    /// </summary>
    [CCTableCol]
    public int effectId3;

    /// <summary>
    /// 效果4
    /// </summary>
    [CCTableCol]
    public int effectId4;

    /// <summary>
    /// 效果5
    /// </summary>
    [CCTableCol]
    public int effectId5;

    public ConsumeItem()
    {
        // Sets the ClassType so typed lookups treat this as a consumable.
        type = ClassType.ConsumeItem;
    }
}
