
/// <summary>
/// 分解教练
/// </summary>
public class PRIVORADecomposeCoachWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int coachId = -99;
	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemGroup;

	public PRIVORADecomposeCoachWrapper()
	{
		route = "game.coachHandler.decompose";
	}

    /// <summary>
    /// Chief and assistant slots that point at this coach are cleared before it is deleted.
    /// "updateCoachInfo" is raised last, so listeners see the final state.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        if(DFCGM.current.PRIVORAPlayerClub.isChiefCoach(coachId))
        {
            DFCGM.current.PRIVORAPlayerClub.SetChiefCoach(null);
        }
        if (DFCGM.current.PRIVORAPlayerClub.isAssistantCoach(coachId))
        {
            DFCGM.current.PRIVORAPlayerClub.SetAssistantCoach(null);
        }
        DFCGM.current.PRIVORAPlayerClub.DelectCoach(coachId);

        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateCoachInfo");
    }
}
