/// <summary>
/// Sends applyState to oneKeyCheckSocietyApply without a club id. It then refreshes the in-memory
/// members, applyInfos and player count, and notifies listeners.
/// </summary>
public class PRIVORAOneKeyCheckSocietyApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int applyState;

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;
    public PRIVORAOneKeyCheckSocietyApplyWrapper()
	{
		route = "game.societyHandler.oneKeyCheckSocietyApply";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (society != null)
        {
            // An empty clubs array keeps the old member list, while applyInfos is replaced as
            // returned.
            if(society.clubs.Length!=0)
            DFCGM.current.PRIVORAPlayerClub.society.clubs = society.clubs;
            DFCGM.current.PRIVORAPlayerClub.society.applyInfos = society.applyInfos;
            if (society.curPlayersCount != -99)
            {
                DFCGM.current.PRIVORAPlayerClub.society.curPlayersCount = society.curPlayersCount;
            }
        }
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
