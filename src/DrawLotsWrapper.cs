/// <summary>
/// Calls the drawLots route and receives the drawn items in itemGroupStr; syncToMemory runs IFix
/// patch 21395 when present and otherwise only the base sync.
/// </summary>
public class DrawLotsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public DrawLotsWrapper()
    {
        this.route = "game.festivalHandler.drawLots";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21395))
{
IFix.WrappersManagerImpl.GetPatch(21395).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void too()
    {
        base.syncToMemory();
    }
}
