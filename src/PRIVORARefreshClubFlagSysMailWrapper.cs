/*
 * Updates the state of one club mail from the server's answer and then notifies club listeners so
 * views can redraw.
 */
using UniLinq;
using UnityEngine;

public class PRIVORARefreshClubFlagSysMailWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
	public int mailId;

	[PRIVORAAsyncResponse]
	public PRIVORAMailState mailState;

    public PRIVORARefreshClubFlagSysMailWrapper()
    {
        this.route = "game.mailHandler.refreshClubFlagSysMail";
    }

	public override void syncToMemory ()
	{
        base.syncToMemory();
        // Sets the returned state on the first in-memory mail whose id matches mailId.
        DFCGM.current.PRIVORAPlayerClub.mails.FirstOrDefault(a => a.id == mailId).state = mailState;
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
