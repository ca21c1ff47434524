/// <summary>
/// Sync-to-memory response object whose constructor sets the route to the player handler's
/// entryGame call.
/// </summary>
public class EntryGameWrapper : PRIVORASyncToMemoryObject
{
    public EntryGameWrapper()
    {
        route = "game.playerHandler.entryGame";
    }
}
