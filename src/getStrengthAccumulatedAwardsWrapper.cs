/// <summary>
/// Claims a strength accumulated award for taskId within activityId with no reply fields;
/// syncToMemory runs IFix patch 21386 when present and otherwise the base sync.
/// </summary>
public class getStrengthAccumulatedAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;

    public getStrengthAccumulatedAwardsWrapper()
    {
        this.route = "game.paymentHandler.getStrengthAccumulatedAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21386))
{
IFix.WrappersManagerImpl.GetPatch(21386).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tof()
    {
        base.syncToMemory();
    }
}
