/// <summary>
/// Claims the level-diamond accumulated award for taskId within activityId and receives items in
/// itemGroupStr. syncToMemory runs IFix patch 21381 when present and otherwise the base sync.
/// </summary>
public class getLevelDiamondAccumulatedAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public getLevelDiamondAccumulatedAwardsWrapper()
    {
        this.route = "game.paymentHandler.getLevelDiamondAccumulatedAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21381))
{
IFix.WrappersManagerImpl.GetPatch(21381).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toa()
    {
        base.syncToMemory();
    }
}
