/*
 * After the server grants the attachments of several mails at once, drops those mails from the
 * club's in-memory list and notifies club listeners. Nothing changes, and no listener fires, when
 * the returned id array is null or empty.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class PRIVORAGetAllMailAccessoryWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public int[] mailIds;//能获得奖励的邮件id数组

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemGroup ;

    public PRIVORAGetAllMailAccessoryWrapper()
    {
        this.route = "game.mailHandler.getAllMailAccessory";
    }

	public override void syncToMemory ()
	{
        base.syncToMemory();
        if (mailIds != null && mailIds.Length > 0)
        {
            List<PRIVORAMail> mails = new List<PRIVORAMail>();

            for (int i = 0, count = DFCGM.current.PRIVORAPlayerClub.mails.Length; i < count; i++)
            {
                // Keeps every mail whose id is absent from the returned array. For example, club
                // mails 3, 5 and 7 with mailIds [5] leave 3 and 7.
                if (Array.IndexOf(mailIds, DFCGM.current.PRIVORAPlayerClub.mails[i].id) == -1)
                {
                    mails.Add(DFCGM.current.PRIVORAPlayerClub.mails[i]);
                }
            }
            //reset club mails
            DFCGM.current.PRIVORAPlayerClub.mails = mails.ToArray();
            //sendback brocast
            DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
        }
    }
}
