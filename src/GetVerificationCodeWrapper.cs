/*
 * Requests an SMS code for phoneNumber. After the base sync, the returned code, the next allowed
 * send time and the server time are copied to GM.current.playerClub, while alreadySend stays on
 * the wrapper.
 */
using System;

public class GetVerificationCodeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string phoneNumber;
    [CCAsyncResponse]
    public int alreadySend;
    [CCAsyncResponse]
    public string smscode = string.Empty;
    /// <summary>
    /// Both times start at CCObj.default_time, so a time still at that default is not copied and
    /// playerClub keeps its earlier value.
    /// </summary>
    [CCAsyncResponse]
    public DateTime nextSendTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public GetVerificationCodeWrapper()
    {
        this.route = "game.bindPhoneHandler.sendSmscode";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21402))
{
IFix.WrappersManagerImpl.GetPatch(21402).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        if (smscode != string.Empty)
        {
            GM.current.playerClub.smscode = smscode;
        }
        if (nextSendTime != CCObj.default_time)
        {
            GM.current.playerClub.nextSendTime = nextSendTime;
        }
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }

    public void tow()
    {
        base.syncToMemory();
    }
}
