/// <summary>
/// Claims the reward of the one-yuan gift task rewardId.
/// </summary>
public class getOneRmbRewardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int rewardId;

    public getOneRmbRewardWrapper()
    {
        this.route = "game.taskDailyHandler.getOneRmbReward";
    }
}
