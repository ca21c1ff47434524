/// <summary>
/// Network entity with table-marked columns for a resource id, title and item group id; itemGroup
/// is built from itemGroupId on first read and cached.
/// </summary>
public class ThreeRecharge : CCAsyncNetEntity
{
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            if (this.itemGroup_ == null)
            {
                this.itemGroup_ = CCEntityFactory.create<ItemGroup>(this.itemGroupId);
            }
            return this.itemGroup_;
        }
    }
    private ItemGroup itemGroup_;

    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int itemGroupId;
    [CCTableCol]
    public string title;
}
