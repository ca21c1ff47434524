/// <summary>
/// A request entity whose response fills one PRIVORAPushMessage from its set route.
/// </summary>
public class PRIVORAGetIOSHttpPushMessage : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public PRIVORAPushMessage param;

	public PRIVORAGetIOSHttpPushMessage()
	{
		route = "game.playerHandler.getIOSHttpPushMessage";
	}
}
