/*
 * Claims a seven-day reward by rewardNum and writes the returned reward array to the player club.
 */
using UnityEngine;
//七天任务Wrapper
public class SevenDaysWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int[] sevenDayReward;
    [CCAsyncResponse]
    public ItemGroup itemGroup;
    [CCAsyncRequest]
    public int rewardNum;

    public SevenDaysWrapper()
    {
        route = "game.playerHandler.getSevenDayReward";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Written even when null. Listeners are invoked after the store, so they read the new
        // array.
        GM.current.playerClub.sevenDayReward = sevenDayReward;
        GM.current.playerClub.invokeEventListeners();
    }
}
