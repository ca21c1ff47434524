/// <summary>
/// Submits idCard and realName and receives isWait as the reply. The syncToMemory override only
/// calls IFix patch 21403 when one exists, while tox runs the base sync.
/// </summary>
public class RealNameCertifyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string idCard;
    [CCAsyncRequest]
    public string realName;
    [CCAsyncResponse]
    public int isWait;

    public RealNameCertifyWrapper()
    {
        this.route = "game.playerHandler.realNameCertify";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21403))
{
IFix.WrappersManagerImpl.GetPatch(21403).__Gen_Wrap_2(this);
return;
}
    }

    public void tox()
    {
        base.syncToMemory();
    }
}
