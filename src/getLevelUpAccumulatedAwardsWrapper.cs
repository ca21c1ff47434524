/// <summary>
/// Claims one level-up tier reward; the reply carries the items given.
/// </summary>
public class getLevelUpAccumulatedAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public getLevelUpAccumulatedAwardsWrapper()
    {
        this.route = "game.paymentHandler.getLevelUpAccumulatedAwards";
    }

    public override void syncToMemory()
    {
// If patch 21384 is loaded, it replaces the base copy.
if (IFix.WrappersManagerImpl.IsPatched(21384))
{
IFix.WrappersManagerImpl.GetPatch(21384).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    /// <summary>
    /// Runs the base copy without checking for a patch.
    /// </summary>
    public void tod()
    {
        base.syncToMemory();
    }
}
