/*
 * Claims the attachment of one mail and then removes that mail locally. mailId and mailState go
 * out in the request and are read back in the response. The matching mail is taken out of the
 * club's mail array, and club listeners are invoked.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class PRIVORAGetMailAccessoryWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	[PRIVORAAsyncResponse]
	public int mailId;

	[PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
	public PRIVORAMailState mailState;

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemGroup;

    public PRIVORAGetMailAccessoryWrapper()
    {
        this.route = "game.mailHandler.getMailAccessory";
    }

	public override void syncToMemory ()
	{
        base.syncToMemory();

        List<PRIVORAMail> tmpList = new List<PRIVORAMail>();
        tmpList = DFCGM.current.PRIVORAPlayerClub.mails.ToList();
        // Removes only the first mail whose id equals mailId; the break keeps the loop from
        // indexing past the shortened list. For example, ids 4, 9, 12 with mailId 9 leave 4 and
        // 12.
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
