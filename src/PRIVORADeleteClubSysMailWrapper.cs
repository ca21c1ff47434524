/*
 * Removes one mail from the club's in-memory mail list once the server route for deleting a club
 * system mail has answered. The sent mailId picks the mail. The club mail array is copied to a
 * list, the entry is removed, the array is replaced, and club listeners are told to refresh.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class PRIVORADeleteClubSysMailWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
	public int mailId;

    public PRIVORADeleteClubSysMailWrapper()
    {
        this.route = "game.mailHandler.deleteClubSysMail";
    }

	public override void syncToMemory ()
	{
        base.syncToMemory();

        List<PRIVORAMail> tmpList = new List<PRIVORAMail>();
        tmpList = DFCGM.current.PRIVORAPlayerClub.mails.ToList();
        // Only the first mail with a matching id is removed, and the break stops the loop before
        // it reads past the shortened list. With no match, the same mails are written back and
        // listeners still fire.
        for (int i = 0, max = tmpList.Count; i < max; i++)
        {
            if (tmpList[i].id == mailId)
            {
                tmpList.RemoveAt(i);
                break;
            }
        }
        //reset club mails
        DFCGM.current.PRIVORAPlayerClub.mails = tmpList.ToArray();

        //sendback brocast
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
