/*
 * Fetches phone-binding state for accountId. After the base sync, each reply field that no longer
 * holds its initial default is copied into GM.current.playerClub, and the player's other values
 * are left untouched.
 */
using System;

public class GetBindingStateWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int accountId;
    /// <summary>
    /// -99, string.Empty and CCObj.default_time mark a field as unfilled, so a real reply value
    /// equal to one of these is treated as absent and is not copied.
    /// </summary>
    [CCAsyncResponse]
    public int isOpneBindPhone = -99;
    [CCAsyncResponse]
    public int bindCount = -99;
    [CCAsyncResponse]
    public int isBindPhone = -99;
    [CCAsyncResponse]
    public string phoneNumber = string.Empty;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public GetBindingStateWrapper()
    {
        this.route = "game.bindPhoneHandler.getBindPhoneInfo";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21401))
{
IFix.WrappersManagerImpl.GetPatch(21401).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        // For example, isBindPhone 1 with bindCount still at -99 updates only isBindPhone;
        // playerClub.bindCount keeps its old value.
        if (isOpneBindPhone != -99)
        {
            GM.current.playerClub.isOpneBindPhone = isOpneBindPhone;
        }
        if (isBindPhone != -99)
        {
            GM.current.playerClub.isBindPhone = isBindPhone;
        }
        if (phoneNumber != string.Empty)
        {
            GM.current.playerClub.phoneNumber = phoneNumber;
        }
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        if (bindCount != -99)
        {
            GM.current.playerClub.bindCount = bindCount;
        }
    }

    public void tov()
    {
        base.syncToMemory();
    }
}
