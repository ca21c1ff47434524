/// <summary>
/// Applies to society societyId, then copies the returned list of applied societies onto the shared
/// player club when one is present, and notifies that club's event listeners.
/// </summary>
public class PRIVORAApplyForSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAApplySocietyInfo[] applySocietyInfos;    //已经申请的工会信息

    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    public PRIVORAApplyForSocietyWrapper()
	{
		route = "game.societyHandler.applyForSociety";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (applySocietyInfos != null)
        {
            DFCGM.current.PRIVORAPlayerClub.applySocietyInfos = applySocietyInfos;
        }
        // Listeners run even when no list arrived, so each sync triggers a refresh.
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
