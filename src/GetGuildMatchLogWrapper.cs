/*
 * Asks for an area's GuildMatchLog entries on the getSocietyMatchLog route; syncToMemory copies
 * nothing beyond the base call.
 */
using UnityEngine;

public class GetGuildMatchLogWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId = -99 ;//赛区

	[CCAsyncResponse]
	public GuildMatchLog[] guildMatchLogs;  //会长日志


    public GetGuildMatchLogWrapper()
    {
        route = "game.societyHandler.getSocietyMatchLog";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
