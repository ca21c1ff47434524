
/// <summary>
/// Reply data for one turntable: the prize group, cost groups for one and for ten spins, the held
/// group, a refresh cost group, VIP and level values, and an array of TurnTableExtraInfo.
/// </summary>
public class TurnTableInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public ItemGroup consumeItemGroup;

	[CCAsyncResponse]
	public ItemGroup haveItemGroup;

	[CCAsyncResponse]
	public ItemGroup consumeTenItemGroup;

	[CCAsyncResponse]
	public int bestItem;

	[CCAsyncResponse]
	public int vipLevel;

	[CCAsyncResponse]
	public int level;

	[CCAsyncResponse]
	public int[] bestTableGotInfo;

	[CCAsyncResponse]
	public int consumeOneDiamond;

	[CCAsyncResponse]
	public TurnTableExtraInfo[] extraInfo;

	[CCAsyncResponse]
	public ItemGroup refreshItemGroup;
}
