/// <summary>
/// Holds a device id and uid as request fields, bound to the connector.gameEntryHandler.entry
/// route.
/// </summary>
public class DFCentryWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string deviceId;
	[PRIVORAAsyncRequest]
	public string uid;
	public DFCentryWrapper()
	{
		route = "connector.gameEntryHandler.entry";
	}
}
