/*
 * Holds an IM account's nickname and uid, both tagged CCAsyncRequest.
 */
using UnityEngine.Networking;

/// <summary>
/// IM消息账号
/// </summary>
public class IMAccount : CCAsyncNetEntity
{
    [CCAsyncRequest]
    public string nickname;
    [CCAsyncRequest]
    public string uid;
}
