/// <summary>
/// Sends a new name and societyId to changeSocietyName; the local sync runs only the base step, so
/// society fields stay untouched.
/// </summary>
public class PRIVORAChangeSocietyNameWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string name;

    [PRIVORAAsyncRequest]
    public int societyId;
    public PRIVORAChangeSocietyNameWrapper()
	{
		route = "game.societyHandler.changeSocietyName";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
    }
}
