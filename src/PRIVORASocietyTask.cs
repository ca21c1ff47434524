///社团每日任务-玩家身上(根据MemoryObject取)
public class PRIVORASocietyTask : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int taskId;
    [PRIVORAAsyncResponse]
    public int totalFinish;                 //总共完成的次数
    [PRIVORAAsyncResponse]
    public int totalCount;                  //在任务期间可以完成的次数
    [PRIVORAAsyncResponse]
    public PRIVORASocietyTaskState state;       //状态0进行中 1.未领取奖励 2.已领取奖励

    /// <summary>
    /// Marked PRIVORAIgnore and not a response field, so it stays null until other code assigns the
    /// matching rule row.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORASocietyTaskRule societyTaskRule;
}
