/// <summary>
/// Claims a league-home accumulated award for taskId within activityId and receives items in
/// itemGroupStr. syncToMemory defers to IFix patch 21388 when present and otherwise runs the base
/// sync.
/// </summary>
public class GetLeagueMatchRewardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public GetLeagueMatchRewardWrapper()
    {
        this.route = "game.paymentHandler.getLeagueHomeAccumulatedAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21388))
{
IFix.WrappersManagerImpl.GetPatch(21388).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toh()
    {
        base.syncToMemory();
    }
}
