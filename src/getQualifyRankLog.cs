/// <summary>
/// Asks for the club's ranking log of a match mode.
/// </summary>
public class getQualifyRankLog : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncResponse]
	public PRIVORARanklogInfo[] ranklogs;

	public getQualifyRankLog()
	{
		route = "game.matchHandler.getQualifyRankLog";
	}
}
