/// <summary>
/// Reads identity-binding state into two fields that start at -99 so an unfilled value can be
/// recognised. After the base sync, only isOpneBindIdentity is copied to GM.current.playerClub, and
/// only when it is not -99.
/// </summary>
public class GetBindingIdentityStateWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int isOpneBindIdentity = -99;
    [CCAsyncResponse]
    public int isBindIdentity = -99;

    public GetBindingIdentityStateWrapper()
    {
        this.route = "game.playerHandler.getBindingIdentityState";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21404))
{
IFix.WrappersManagerImpl.GetPatch(21404).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        if (isOpneBindIdentity != -99)
        {
            GM.current.playerClub.isOpneBindIdentity = isOpneBindIdentity;
        }
    }

    public void toy()
    {
        base.syncToMemory();
    }
}
