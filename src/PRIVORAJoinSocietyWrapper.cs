/// <summary>
/// Joins society societyId. It stores the returned id and privilege id when each is not -99, and
/// replaces the whole in-memory society when one is returned. No listeners are notified.
/// </summary>
public class PRIVORAJoinSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;         //申请成功后的工会数据

    /// <summary>
    /// applySocietyInfo is not synced; it stays on this object.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int applySocietyInfo;        //已经申请的工会信息

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    public PRIVORAJoinSocietyWrapper()
	{
		route = "game.societyHandler.joinSociety";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (societyId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
        }
        if (societyPrivilegeId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId = societyPrivilegeId;
        }
        if (society != null)
        {
            DFCGM.current.PRIVORAPlayerClub.society = society;
        }
    }
}
