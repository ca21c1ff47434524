/// <summary>
/// Sends clubName on the createClubName route; if the response has guide states, syncToMemory
/// passes them to the player club after the base sync. baseSyncToMemory does only the base sync.
/// </summary>
public class CreateClubNameWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public GuideState[] guideStates;
    [CCAsyncRequest]
    public string clubName;

    public CreateClubNameWrapper()
        : base()
    {
        this.route = "game.playerHandler.createClubName";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (guideStates != null) {
            GM.current.playerClub.syncGuideStates(guideStates);
        }
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
