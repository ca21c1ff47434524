/*
 * Binds phoneNumber to accountId using a password and smscode, and receives itemGroup in the
 * reply.
 */
using System;

public class PhoneBindingWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public String phoneNumber;
    [CCAsyncRequest]
    public String password;
    [CCAsyncRequest]
    public int accountId;
    [CCAsyncRequest]
    public String smscode;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public PhoneBindingWrapper()
    {
        this.route = "game.bindPhoneHandler.bindPhone";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21399))
{
IFix.WrappersManagerImpl.GetPatch(21399).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        // Marks playerClub as bound and stores the number from this request rather than from the
        // reply, without reading the reply fields.
        GM.current.playerClub.isBindPhone = 1;
        GM.current.playerClub.phoneNumber = phoneNumber;
    }

    public void tot()
    {
        base.syncToMemory();
    }
}
