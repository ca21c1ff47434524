/// <summary>
/// Calls cancelDissolveSociety and, when a society comes back, copies only its state onto the
/// in-memory society, leaving other fields as they were.
/// </summary>
public class PRIVORACancelDissolveSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORACancelDissolveSocietyWrapper()
	{
		route = "game.societyHandler.cancelDissolveSociety";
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
