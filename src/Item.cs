using UniLinq;

/// <summary>
/// A bag item. The table gives what the item is (type, name, quality, icon, drop places); the
/// server gives how many the club holds and whether they are locked.
/// </summary>
public class Item : BaseTipData
{
    public Item() : base() { }

    [CCTableCol]
    [CCAsyncResponse]
    public ClassType type;

    [CCTableCol]
    public int qualityId;

    [CCTableCol]
    public int resId;

    /// <summary>
    /// 出售价格
    /// </summary>
    [CCTableCol]
    public int price;

    /// <summary>
    /// 能否在背包中使用
    /// </summary>
    [CCTableCol]
    public bool isUse;

    /// <summary>
    /// 产出途径
    /// </summary>
    [CCTableCol]
    public OutCome outCome1;
    [CCTableCol]
    public OutCome outCome2;
    [CCTableCol]
    public OutCome outCome3;

    /// <summary>
    /// 数量, -99 means the reply did not include it.
    /// </summary>
    [CCAsyncResponse]
    public int number = -99;

    /// <summary>
    /// 1 when locked.
    /// </summary>
    [CCAsyncResponse]
    public int isLock;

    /// <summary>
    /// Sort key the bag boards set before ordering.
    /// </summary>
    [CCIgnore]
    public int sortEnchantmentNumber;

    /// <summary>
    /// The composition tree of this item (ArmorFormula).
    /// </summary>
    public ItemComTree getComTree()
    {
        return new ItemComTree(type, id);
    }

    /// <summary>
    /// The free armor this item is a material of, by ArmorFormula; -99 when none.
    /// </summary>
    public int getTargetFreeArmorId()
    {
        var formula = CCEntityFactory.createBySource<ArmorFormula>().FirstOrDefault(a =>
            a.itemType == ClassType.FreeArmor && a.materialItems.Any(m => m != null && m.type == type && m.id == id));
        return formula == null ? -99 : formula.itemId;
    }
}
