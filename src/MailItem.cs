using System;

/// <summary>
/// The club a mail is written to.
/// </summary>
[Serializable]
public class MailItem : CCAsyncNetEntity
{
    public string clubName;
    public int borderId;
    public int badgeId;
    public int clubId;
}
