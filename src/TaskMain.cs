/// <summary>
/// Table row for a main task: order index, reach type with two parameters, reward group, caption
/// and explanation, rateAdvance and goto target.
/// </summary>
public class TaskMain : CCTableEnity
{
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // Builds the reward ItemGroup from rewardGroup on first read and reuses it afterwards.
            if (this.itemGroup_ == null)
            {
                this.itemGroup_ = CCEntityFactory.create<ItemGroup>(this.rewardGroup);
            }
            return this.itemGroup_;
        }
    }
    private ItemGroup itemGroup_;
    [CCTableCol]
    public int taskIndex;
    [CCTableCol]
    public int reachType;
    [CCTableCol]
    public int reachParameter1;
    [CCTableCol]
    public int reachParameter2;
    [CCTableCol]
    public int rewardGroup;
    [CCTableCol]
    public string taskCaption;
    [CCTableCol]
    public string explain;
    [CCTableCol]
    public int rateAdvance;
    [CCTableCol]
    public int gotoType;
    [CCTableCol]
    public int gotoId;
    /// <summary>
    /// isNew is not a table column and starts true.
    /// </summary>
    [CCIgnore]
    public bool isNew = true;
}
