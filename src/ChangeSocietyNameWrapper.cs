/// <summary>
/// Sends a new society name for societyId; there are no response fields, so syncToMemory only runs
/// the base behaviour.
/// </summary>
public class ChangeSocietyNameWrapper : SyncToMemoryObject
{

    [CCAsyncRequest]
    public string name;
    [CCAsyncRequest]
    public int societyId;

    public ChangeSocietyNameWrapper()
    {
        route = "game.societyHandler.changeSocietyName";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
