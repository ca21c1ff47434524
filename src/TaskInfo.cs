using System;

/// <summary>
/// A one-yuan gift task of the club: its state, whether it is paid (payState 1) and when it ends.
/// The id is the OneYuan row.
/// </summary>
public class TaskInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int state;
    [CCAsyncResponse]
    public int payState;
    [CCAsyncResponse]
    public DateTime endTime = default_time;
}
