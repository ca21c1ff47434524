/// <summary>
/// Table row for a small match: unlock level, NPC team, energy cost and reward ids, with the reward
/// ItemGroup resolved lazily from itemGroupId.
/// </summary>
public class SmallMatchData : CCTableEnity
{
    [CCTableCol]
    public int openLevel;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int badgeId;
    [CCTableCol]
    public int strength;
    [CCTableCol]
    public int npcTeamId;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int consumeEnergy;
    [CCTableCol]
    public int outputId;
    [CCTableCol]
    public int itemGroupId;

    private ItemGroup itemGroup_;

    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // Created once on first access and cached, so later changes to itemGroupId are not
            // picked up.
            if (itemGroup_ == null)
            {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            }
            return itemGroup_;
        }
    }

    /// <summary>
    /// Left out of table loading and starts at -99.
    /// </summary>
    [CCIgnore]
    public int stars_ = -99;
}
