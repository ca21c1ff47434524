/// <summary>
/// A response holding a route path string and its message data string.
/// </summary>
public class PRIVORAPushMessage : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public string routePath;

	[PRIVORAAsyncResponse]
	public string msgData;
}
