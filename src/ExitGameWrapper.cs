/*
 * Sends the match type and careerSmallId to the forced match quit route; syncing adds nothing
 * beyond the base class.
 */
using UnityEngine;

public class ExitGameWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public MatchType matchType;

    [CCAsyncRequest]
    public int careerSmallId;

    public ExitGameWrapper()
    {
        route = "game.matchHandler.forceQuitMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
