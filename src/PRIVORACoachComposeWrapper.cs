
/// <summary>
/// 合成教练
/// </summary>
public class PRIVORACoachComposeWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int itemId = -99;
	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemGroup;
	[PRIVORAAsyncResponse]
	public PRIVORACoach coach;

	public PRIVORACoachComposeWrapper()
	{
		route = "game.coachHandler.compose";
	}

    /// <summary>
    /// Runs the base sync first, then adds the returned coach to the player club and raises
    /// "updateBag" so listeners refresh the bag view.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.AddCoach(coach);
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateBag");
    }
}
