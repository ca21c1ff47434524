/// <summary>
/// Table row for a seven-day reward; its contexts column holds a PRIVORAItemGroup id, which
/// itemGroup builds on first read and caches.
/// </summary>
public class PRIVORASevendayItemGroup : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int integration;
    [PRIVORATableCol]
    public int contexts;

    PRIVORAItemGroup itemGroup_;

    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup {
        get {
            if (itemGroup_ == null)
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(contexts);
            return itemGroup_;
        }
    }
}
