///加群任务
public class PRIVORAAddQQgroupTaskWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAAddQQgroupTaskWrapper()
    {
        // Route string naming the server handler that this request wrapper is sent to.
        route = "game.taskDailyHandler.addQQgroupTask";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
