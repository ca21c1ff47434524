/// <summary>
/// Table row for a daily task: unlock level, reach type with two parameters, reward group, name and
/// memo, resource, goto target, integral and rateAdvance.
/// </summary>
public class TaskDaily : CCTableEnity
{
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // The ItemGroup is built from rewardGroup on first read and then kept, so a later
            // change to rewardGroup is not picked up.
            if (this.itemGroup_ == null)
            {
                this.itemGroup_ = CCEntityFactory.create<ItemGroup>(this.rewardGroup);
            }
            return this.itemGroup_;
        }
    }
    private ItemGroup itemGroup_;
    [CCTableCol]
    public int unlockLevel;
    [CCTableCol]
    public TaskDailyType reachType;
    [CCTableCol]
    public int reachParameter1;
    [CCTableCol]
    public int reachParameter2;
    [CCTableCol]
    public int rewardGroup;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int gotoType;
    [CCTableCol]
    public int gotoId;
    [CCTableCol]
    public int integral;
    /// <summary>
    /// isNew is not read from the table and starts true for each new row.
    /// </summary>
    [CCIgnore]
    public bool isNew = true;
    [CCTableCol]
    public int rateAdvance;
}
