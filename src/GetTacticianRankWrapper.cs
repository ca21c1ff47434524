/// <summary>
/// Fetches the tactician ranking for cupMatch on a rank route: the player's own entry plus the list
/// of ranked entries, both left on the wrapper.
/// </summary>
public class GetTacticianRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public TacticianData myTacticianData;
    [CCAsyncResponse]
    public TacticianData[] tacticianDataList;
    [CCAsyncRequest]
    public int cupMatch = -99;

    public GetTacticianRankWrapper()
    {
        this.route = "game.rankHandler.getTacticianRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
