
/// <summary>
/// Sends device details (IDFAStr, deviceType, tdid, tdid2, mac, androidid, osversion, steamId) with
/// the old server id; the reply gives a new server id and a currency string.
/// </summary>
public class setBIiPhoneIDFA : CCAsyncNetEntity
{
	[CCAsyncRequest]
	public string IDFAStr;

	[CCAsyncRequest]
	public int deviceType;

	[CCAsyncRequest]
	public string tdid;

	[CCAsyncRequest]
	public string tdid2;

	[CCAsyncRequest]
	public string mac;

	[CCAsyncRequest]
	public string androidid;

	[CCAsyncRequest]
	public string osversion;

	[CCAsyncRequest]
	public int oldServerId;

	[CCAsyncRequest]
	public string steamId;

	[CCAsyncResponse]
	public int newServerId;

	[CCAsyncResponse]
	public string currency;

	public setBIiPhoneIDFA()
	{
		route = "game.playerHandler.setBIiPhoneIDFA";
	}
}
