/*
 * Sends a titled mail to the members of the sociaty given by sociatyId. The response's exist value
 * is left on the object for the caller to read. Only the base sync runs afterwards.
 */
using UnityEngine;

public class PRIVORASendMailsToSociatyMembersWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int sociatyId ;

	[PRIVORAAsyncRequest]
	public string title ;

	[PRIVORAAsyncRequest]
	public string content ;

	[PRIVORAAsyncResponse]
	public int exist ;

    public PRIVORASendMailsToSociatyMembersWrapper()
    {
        this.route = "game.mailHandler.sendMailsToSociatyMembers";
    }

	public override void syncToMemory ()
	{
		base.syncToMemory() ;
	}
}
