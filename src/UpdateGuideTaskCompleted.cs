/*
 * Sends guideTaskId on the updateGuideTaskCompleted route and adds no sync handling of its own.
 */
using UnityEngine;

public class UpdateGuideTaskCompleted : SyncToMemoryObject
{

    [CCAsyncRequest]
    public int guideTaskId;

    public UpdateGuideTaskCompleted():
        base()
    {
        this.route = "game.playerHandler.updateGuideTaskCompleted";
    }

}
