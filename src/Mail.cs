/*
 * Holds one mail as plain public fields marked CCAsyncResponse, with no behaviour of its own.
 * sendTime starts at CCObj.default_time rather than the DateTime default, and keeps that value if
 * nothing sets it.
 */
using System;

/// <summary>
/// Mail from the server. type: 0 system, 1 personal, 2 guild, 3 guild invite.
/// </summary>
[Serializable]
public class Mail : CCAsyncNetEntity
{
    [CCAsyncResponse] public string sendName;
    [CCAsyncResponse] public string title;
    [CCAsyncResponse] public string content;
    [CCAsyncResponse] public Accessory[] accessory;
    [CCAsyncResponse] public DateTime sendTime = CCObj.default_time;
    [CCAsyncResponse] public MailState state;

    [CCAsyncResponse] public int type;
    [CCAsyncResponse] public int badgeId;
    [CCAsyncResponse] public int borderId;

    [CCAsyncResponse] public int societyResId;
    [CCAsyncResponse] public int societyId;
}
