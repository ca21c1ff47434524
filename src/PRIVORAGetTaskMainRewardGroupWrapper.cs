
///领取奖励
public class PRIVORAGetTaskMainRewardGroupWrapper : PRIVORASyncToMemoryObject
 {
    /// <summary>
    /// taskId carries both request and response attributes, so the same field is sent with the
    /// request and then refilled from the reply.
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int taskId; //任务id

    public PRIVORAGetTaskMainRewardGroupWrapper()
    {
        // Route of the server handler that grants the reward for the task in taskId.
        route = "game.taskMainHandler.getTaskMainRewardGroup";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
 }
