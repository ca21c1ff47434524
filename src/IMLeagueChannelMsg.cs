/*
 * Holds a league channel IM message: leagueMatchId, isServerMsg and msgMemo, each tagged
 * CCAsyncRequest.
 */
using UnityEngine.Networking;

/// <summary>
/// 联赛频道IM消息
/// </summary>
public class IMLeagueChannelMsg : CCAsyncNetEntity
{
    [CCAsyncRequest]
    public int leagueMatchId;
    [CCAsyncRequest]
    public int isServerMsg;
    [CCAsyncRequest]
    public string msgMemo;
}
