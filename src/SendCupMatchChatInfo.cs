/*
 * Request that sends a chat message for a match. It overrides no sync step, so the inherited
 * syncToMemory runs.
 */
using SimpleJson;

public class SendCupMatchChatInfo : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int matchId;
	[CCAsyncRequest]
	public string chatInfo;
	public SendCupMatchChatInfo()
	{
		route = "game.cupMatchHandler.sendCupMatchChatInfo";
	}
}
