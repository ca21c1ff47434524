/// <summary>
/// Claims a consume-accumulated award for taskId within activityId and receives the granted items
/// in itemGroupStr. syncToMemory runs IFix patch 21379 when present and otherwise the base sync.
/// </summary>
public class GetConsumeAccumulatedAwards : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public GetConsumeAccumulatedAwards()
    {
        this.route = "game.paymentHandler.getConsumeAccumulatedAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21379))
{
IFix.WrappersManagerImpl.GetPatch(21379).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tny()
    {
        base.syncToMemory();
    }
}
