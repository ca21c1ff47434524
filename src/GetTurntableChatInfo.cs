
/// <summary>
/// Requests turntable chat entries of one type; the reply holds separate club and world lists of
/// TurntableAwardInfo.
/// </summary>
public class GetTurntableChatInfo : SyncToMemoryObject
{
	[CCAsyncRequest]
	public TrintableType type;

	[CCAsyncResponse]
	public TurntableAwardInfo[] turnTableClubChatInfos;

	[CCAsyncResponse]
	public TurntableAwardInfo[] turnTableWorldChatInfos;

	public GetTurntableChatInfo()
	{
		route = "game.festivalHandler.getTurntableChatInfo";
	}
}
