/// <summary>
/// Claims the reward for taskId and writes the resulting society totals, completed count, task list
/// and daily task data into shared club state, then pushes an updateGuildTask event. League points,
/// society money and reputation points are each copied only when not -99.
/// </summary>
public class PRIVORAGetRewardSocietyTaskWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASocietyTask[] societyTasks;

    [PRIVORAAsyncResponse]
    public PRIVORATaskSocietyDaily[] taskSocietyDaily;

    /// <summary>
    /// itemGroupStr is not synced; it stays on this object.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    [PRIVORAAsyncResponse]
    public int completedCount;

    [PRIVORAAsyncRequest]
    public int taskId;

    [PRIVORAAsyncResponse]
    public int leaguePoints = -99;

    [PRIVORAAsyncResponse]
    public int societyMoney = -99;

    [PRIVORAAsyncResponse]
    public int reputationPoints = -99;

    public PRIVORAGetRewardSocietyTaskWrapper()
    {
        route = "game.societyTaskHandler.getRewardSocietyTask";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (leaguePoints != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.society.leaguePoints = leaguePoints;
        }
        if (societyMoney != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.society.societyMoney = societyMoney;
        }
        if (reputationPoints != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.society.reputationPoints = reputationPoints;
        }

        if (completedCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.completedCount = completedCount;
        }
     
        // Both task arrays are assigned without a check, so whatever the response holds, including
        // null, replaces the stored lists.
        DFCGM.current.PRIVORAPlayerClub.society.societyTasks = societyTasks;
        DFCGM.current.PRIVORAPlayerClub.taskSocietyDailys = taskSocietyDaily;
        // The push event fires after all fields are written, so handlers see the updated values.
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateGuildTask");
    }
}
