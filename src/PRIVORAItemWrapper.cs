/// <summary>
/// Reads all items into the player club.
/// </summary>
public class PRIVORAItemWrapper : PRIVORASyncToMemoryObject
{

    public PRIVORAItemWrapper()
    {
        route = "game.itemHandler.getItemAllList";
    }
}
