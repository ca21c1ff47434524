/// <summary>
/// Table row tying a league level and rank range to a reward item group id, which is resolved on
/// demand.
/// </summary>
public class LeagueMatchesReward : CCTableEnity
{
    [CCTableCol]
    public int id;

    [CCTableCol]
    public int level;

    [CCTableCol]
    public int rankMin;

    [CCTableCol]
    public int rankMax;

    // 1奖品
    [CCTableCol]
    public int reward;

    ItemGroup itemGroup_;
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // Built on first read from the reward id and cached; later reads reuse the same
            // ItemGroup.
            if (itemGroup_ == null)
            {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(reward);
            }
            return itemGroup_;
        }
    }
}
