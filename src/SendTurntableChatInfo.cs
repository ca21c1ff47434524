
/// <summary>
/// Sends a single TurntableAwardInfo as chat to the festival handler route.
/// </summary>
public class SendTurntableChatInfo : SyncToMemoryObject
{
	[CCAsyncRequest]
	public TurntableAwardInfo chatInfo;

	public SendTurntableChatInfo()
	{
		route = "game.festivalHandler.sendTurntableChatInfo";
	}
}
