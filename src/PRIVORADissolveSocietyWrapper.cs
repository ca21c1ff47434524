/// <summary>
/// Calls dissolveSociety and, if a society is returned, copies just its state onto the in-memory
/// society, leaving its other fields as they were.
/// </summary>
public class PRIVORADissolveSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORADissolveSocietyWrapper()
	{
		route = "game.societyHandler.dissolveSociety";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (society != null)
        {
            DFCGM.current.PRIVORAPlayerClub.society.state = society.state;
        }
    }
}
