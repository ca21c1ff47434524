/// <summary>
/// A bag item. The table gives what the item is (type, name, quality, icon, drop places); the
/// server gives how many the club holds and whether they are locked.
/// </summary>
public class PRIVORAItem : PRIVORABaseTipData
{
    public PRIVORAItem() : base() { }

    [PRIVORATableCol]
    [PRIVORAAsyncResponse]
    public PRIVORAClassType type;

    [PRIVORATableCol]
    public int qualityId;

    [PRIVORATableCol]
    public int resId;

    /// <summary>
    /// 出售价格
    /// </summary>
    [PRIVORATableCol]
    public int price;

    /// <summary>
    /// 能否在背包中使用
    /// </summary>
    [PRIVORATableCol]
    public bool isUse;

    /// <summary>
    /// 是否在图鉴中显示, 1 shows
    /// </summary>
    [PRIVORATableCol]
    public int isShow;

    /// <summary>
    /// 产出途径
    /// </summary>
    [PRIVORATableCol]
    public PRIVORAOutCome outCome1;
    [PRIVORATableCol]
    public PRIVORAOutCome outCome2;
    [PRIVORATableCol]
    public PRIVORAOutCome outCome3;

    /// <summary>
    /// 数量, -99 means the reply did not include it.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int number = -99;

    /// <summary>
    /// 1 when locked.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isLock;

    /// <summary>
    /// Sort key the bag boards set before ordering.
    /// </summary>
    [PRIVORAIgnore]
    public int sortEnchantmentNumber;

    /// <summary>
    /// The composition tree of this item.
    /// </summary>
    public PRIVORAItemComTree getComTree()
    {
        return new PRIVORAItemComTree(type, id);
    }
}
