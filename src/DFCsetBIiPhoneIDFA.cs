/// <summary>
/// A network request entity that sends device, OS and account identifier strings plus a device type
/// and old server id to a fixed route string set in its constructor. The response fills newServerId
/// and currency.
/// </summary>
public class DFCsetBIiPhoneIDFA : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncRequest]
	public string IDFAStr;

	[PRIVORAAsyncRequest]
	public int deviceType;

	[PRIVORAAsyncRequest]
	public string tdid;

	[PRIVORAAsyncRequest]
	public string tdid2;

	[PRIVORAAsyncRequest]
	public string mac;

	[PRIVORAAsyncRequest]
	public string androidid;

	[PRIVORAAsyncRequest]
	public string osversion;

	[PRIVORAAsyncRequest]
	public int oldServerId;

	[PRIVORAAsyncRequest]
	public string steamId;

	[PRIVORAAsyncRequest]
	public string registrationID;

	[PRIVORAAsyncResponse]
	public int newServerId;

	[PRIVORAAsyncResponse]
	public string currency;

	public DFCsetBIiPhoneIDFA()
	{
		route = "game.playerHandler.setBIiPhoneIDFA";
	}
}
