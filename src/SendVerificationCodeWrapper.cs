/*
 * Carries cuid and phoneNumber for route game.smsHandler.sendSmscode. After the base sync, an
 * smscode response that differs from string.Empty is stored on GM.current.playerClub.
 */
using UnityEngine;

public class SendVerificationCodeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string cuid;
    [CCAsyncRequest]
    public string phoneNumber;

    [CCAsyncResponse]
    public string smscode = string.Empty;

    public SendVerificationCodeWrapper()
    {
        route="game.smsHandler.sendSmscode";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if(this.smscode != string.Empty)
        {
            GM.current.playerClub.smscode = this.smscode;
        }
    }
}
