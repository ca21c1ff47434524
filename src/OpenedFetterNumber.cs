/// <summary>
/// Reports how many card bonds (fetters) the club's lineup has opened.
/// </summary>
public class OpenedFetterNumber : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int fetterNumber;

    public OpenedFetterNumber()
    {
        route = "game.fetterCardHandler.openedFetterNumber";
    }
}
