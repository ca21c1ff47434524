/// <summary>
/// Searches societies by societyName; the matches stay in returnSocietys on this object, and
/// nothing is written to shared club state.
/// </summary>
public  class PRIVORASearchSocietyByIdWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string societyName;

    [PRIVORAAsyncResponse]
    public PRIVORASociety[] returnSocietys;   //查询的工会信息

    public PRIVORASearchSocietyByIdWrapper()
	{
		route = "game.societyHandler.searchSocietyByName";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
	}
}
