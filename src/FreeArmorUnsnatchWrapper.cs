/// <summary>
/// Takes the free armor off slot armorIndex of cardId.
/// </summary>
public class FreeArmorUnsnatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int armorIndex;

    public FreeArmorUnsnatchWrapper()
    {
        this.route = "game.freeArmorHandler.unsnatch";
    }
}
