/// <summary>
/// 购买扫荡次数
/// </summary>
public class BuySuperArenaTime : SyncToMemoryObject
{
    public BuySuperArenaTime()
    {
        route = "game.qualifyHandler.buyQualifyTime";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21832))
        {
            IFix.WrappersManagerImpl.GetPatch(21832).__Gen_Wrap_2(this);
            return;
        }
        // The class has no response fields of its own and writes nothing to playerClub, so the
        // base sync is all that runs, and only when no IFix patch is registered.
        base.syncToMemory();
    }
}
