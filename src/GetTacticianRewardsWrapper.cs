/// <summary>
/// Fetches the tactician reward list for cupMatch and stores it on the player club as
/// tacticianRewardList.
/// </summary>
public class GetTacticianRewardsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public TacticianReward[] tacticianRewardList;
    [CCAsyncRequest]
    public int cupMatch = -99;

    public GetTacticianRewardsWrapper()
    {
        this.route = "game.tacticianHandler.getTacticianRewards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // A null list keeps the rewards already stored.
        if (tacticianRewardList != null)
        {
            GM.current.playerClub.tacticianRewardList = tacticianRewardList;
        }
    }
}
