/*
 * Holds one barrage message: sender name, club, club area, match and text, filled from a response.
 */
using UnityEngine;
using UnityEngine.Events;

public class BrrrageInfo: CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string name;
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public int clubAreaId;
    [CCAsyncResponse]
    public int matchId;
    [CCAsyncResponse]
    public string chatInfo;
}
