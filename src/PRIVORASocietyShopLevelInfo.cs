/// <summary>
/// Holds a society shop's level, experience and maximum level from a server reply, each defaulting
/// to -99 when not sent.
/// </summary>
public class PRIVORASocietyShopLevelInfo : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int level = -99;

	[PRIVORAAsyncResponse]
	public int exp = -99;

	[PRIVORAAsyncResponse]
	public int maxLevel = -99;
}
