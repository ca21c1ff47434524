/*
 * Request for a cup match's detail. It returns one club array per stage, named by its number, a
 * challenge flag, and the chat list, which it copies into the player club's barrage.
 */
using SimpleJson;

public class getCupMatchDetailInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_32;
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_16;
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_8;
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_4;
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_2;
	[CCAsyncResponse]
	public CupMatchGroup[] clubs_1;
	[CCAsyncResponse]
	public int canChallenge;
	[CCAsyncResponse]
	public BrrrageInfo[] matchChatList;
	[CCAsyncRequest]
	public int matchId;
	public getCupMatchDetailInfo()
	{
		route = "game.cupMatchHandler.getCupMatchDetailInfo";
	}

	/// <summary>
	/// Does not call base.syncToMemory. A null chat list leaves the old barrage in place, while an
	/// empty array clears it. Otherwise the list replaces the barrage in the same order.
	/// </summary>
	public override void syncToMemory()
	{
		if (matchChatList!=null)
		{
			GM.current.playerClub.barrage.Clear();
			for (int i = 0; i < matchChatList.Length; i++)
			{
				GM.current.playerClub.barrage.Add(matchChatList[i]);
			}
		}
	}
}
