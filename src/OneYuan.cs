/// <summary>
/// Table row entity holding money, type, item group id, introduce text and recharge id. The
/// itemGroup property builds its ItemGroup through the factory on first read and caches it.
/// </summary>
public class OneYuan : CCTableEnity {
	[CCTableCol] public int money;
	[CCTableCol] public int type;
	[CCTableCol] public int itemGroupId;
    private ItemGroup itemGroup_;

    [CCIgnore]
    public ItemGroup itemGroup
    {
        get {
            if (itemGroup_ == null)
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            return itemGroup_;
        }
    }

	[CCTableCol] public string introduce;
	[CCTableCol] public int RechargeId;



}
