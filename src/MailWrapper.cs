/// <summary>
/// Reads the system mails into the player club.
/// </summary>
public class MailWrapper : SyncToMemoryObject
{
    [CCAsyncResponse] public Mail[] mails;

    public MailWrapper()
    {
        route = "game.mailHandler.getSysMail";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (mails != null)
        {
            GM.current.playerClub.mails = mails;
        }
    }
}
