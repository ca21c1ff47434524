/// <summary>
/// Unbinds the phone for accountId using smscode. After the base sync it sets
/// playerClub.isBindPhone to 0 and clears phoneNumber, unless IFix patch 21400 runs instead.
/// </summary>
public class RemoveBindingWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int accountId;
    [CCAsyncRequest]
    public string smscode;

    public RemoveBindingWrapper()
    {
        this.route = "game.bindPhoneHandler.unbindPhone";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21400))
{
IFix.WrappersManagerImpl.GetPatch(21400).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        GM.current.playerClub.isBindPhone = 0;
        GM.current.playerClub.phoneNumber = string.Empty;
    }

    public void tou()
    {
        base.syncToMemory();
    }
}
