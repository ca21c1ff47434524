/*
 * Asks the server to claim one mail's attachments on the route set in the constructor. After the
 * reply, syncToMemory removes the first cached mail whose id equals mailId and notifies the club's
 * listeners, also when nothing matched.
 */
using System.Collections.Generic;

/// <summary>
/// Claims the attachments of a system mail and drops it from the cached mails.
/// </summary>
public class GetMailAccessoryWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int mailId;

    public GetMailAccessoryWrapper()
    {
        this.route = "game.mailHandler.getMailAccessory";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        Mail[] mails = GM.current.playerClub.mails;
        if (mails != null)
        {
            List<Mail> tmpList = new List<Mail>(mails);
            for (int i = 0, max = tmpList.Count; i < max; i++)
            {
                if (tmpList[i].id == mailId)
                {
                    tmpList.RemoveAt(i);
                    break;
                }
            }
            // A new array is assigned rather than the old one edited, so code still holding the
            // previous array keeps seeing it unchanged.
            GM.current.playerClub.mails = tmpList.ToArray();
        }
        GM.current.playerClub.invokeEventListeners();
    }
}
