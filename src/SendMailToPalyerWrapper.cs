/// <summary>
/// Sends a mail with content to the club toClubId.
/// </summary>
public class SendMailToPalyerWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int toClubId;
    [CCAsyncRequest]
    public string content;

    public SendMailToPalyerWrapper()
    {
        this.route = "game.mailHandler.sendMailToPalyer";
    }
}
