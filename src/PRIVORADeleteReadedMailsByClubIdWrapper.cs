/*
 * Calls the server route that deletes read mails by club id, and changes no local memory beyond
 * the base sync.
 */
using UnityEngine;

public class PRIVORADeleteReadedMailsByClubIdWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORADeleteReadedMailsByClubIdWrapper()
    {
        this.route = "game.mailHandler.deleteReadedMailsByClubId";
    }

	public override void syncToMemory ()
	{
        base.syncToMemory();
	}
}
