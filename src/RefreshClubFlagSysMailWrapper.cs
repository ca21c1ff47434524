/// <summary>
/// Marks a system mail as read; the reply's state is written to the cached mail.
/// </summary>
public class RefreshClubFlagSysMailWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    [CCAsyncRequest]
    public int mailId;
    [CCAsyncResponse]
    public MailState mailState;

    public RefreshClubFlagSysMailWrapper()
    {
        this.route = "game.mailHandler.refreshClubFlagSysMail";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        Mail[] mails = GM.current.playerClub.mails;
        for (int i = 0; mails != null && i < mails.Length; i++)
        {
            if (mails[i].id == mailId)
            {
                mails[i].state = mailState;
                break;
            }
        }
        GM.current.playerClub.invokeEventListeners();
    }
}
