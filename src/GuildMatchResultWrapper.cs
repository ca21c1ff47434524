/// <summary>
/// 俱乐部战报
/// </summary>
public class GuildMatchResultWrapper : SyncToMemoryObject {
    /// <summary>
    /// logId starts at -99 until the caller assigns it.
    /// </summary>
    [CCAsyncRequest]
    public int logId = -99;//俱乐部战报的Id

    [CCAsyncResponse]
    public string guildMatchResultLog = string.Empty;//比赛关键数据

    public GuildMatchResultWrapper()
    {
        route = "game.societyHandler.getSocietyMatchResult";
    }

    /// <summary>
    /// After the IFix patch check only the base sync runs; the returned log string is not copied
    /// anywhere here.
    /// </summary>
    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21817))
        {
            IFix.WrappersManagerImpl.GetPatch(21817).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
