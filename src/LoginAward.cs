/// <summary>
/// Claims the festival login award and receives the granted items in itemGroupStr. syncToMemory
/// runs IFix patch 21391 when present and otherwise the base sync.
/// </summary>
public class LoginAward : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public LoginAward()
    {
        this.route = "game.festivalHandler.loginAward";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21391))
{
IFix.WrappersManagerImpl.GetPatch(21391).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tok()
    {
        base.syncToMemory();
    }
}
