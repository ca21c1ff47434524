/// <summary>
/// Server response for a seven-day daily task, holding its task id and state; SevendayItemGroup
/// builds the matching PRIVORASevendayItemGroup from taskId on first read and caches it.
/// </summary>
public class PRIVORAAsyncTaskDailyAward : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int taskId;

    [PRIVORAAsyncResponse]
    public PRIVORASevendayTaskDailyState state;

    private PRIVORASevendayItemGroup sevendayItemGroup_;

    [PRIVORAIgnore]
    public PRIVORASevendayItemGroup SevendayItemGroup
    {
        get
        {
            if (sevendayItemGroup_ == null)
            {
                sevendayItemGroup_ = PRIVORAEntityFactory.create<PRIVORASevendayItemGroup>(taskId);
            }
            return this.sevendayItemGroup_;
        }
    }
}
