/// <summary>
/// Table row for one enchantment level of an attribute type, giving the value gained, the total
/// needed, a money rate, and a consumed item group that is created on first access and cached.
/// </summary>
public class Enchantment :CCTableEnity
{
    [CCTableCol]
    public int typeId; //提升的具体属性

    [CCTableCol]
    public int level; //当前等级

    [CCTableCol]
    public int levelUpEnchantment; //升级提供附魔值

    [CCTableCol]
    public int totalEnchantment; //总共需要附魔值

    [CCTableCol]
    public int consumeMoneyRate; //消耗游戏币的百分比

    [CCTableCol]
    public int itemGroupId; //消耗物品

    private ItemGroup itemGroup_;

    [CCIgnore]
    public ItemGroup itemGroup {
        get {
            if (itemGroup_ == null) {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            }

            return itemGroup_;
        }
    }
}
