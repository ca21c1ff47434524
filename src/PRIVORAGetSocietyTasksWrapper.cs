/// <summary>
/// Loads society tasks and stores league points, society money, completed and maximum task counts,
/// and both task arrays on the shared club; numeric values equal to -99 are skipped. Unlike the
/// reward-claim wrapper, this one pushes no event after updating.
/// </summary>
public class PRIVORAGetSocietyTasksWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASocietyTask[] societyTasks;

    [PRIVORAAsyncResponse]
    public PRIVORATaskSocietyDaily[] taskSocietyDaily;

    [PRIVORAAsyncResponse]
    public int maxTaskCount;

    [PRIVORAAsyncResponse]
    public int completedCount;

    [PRIVORAAsyncResponse]
    public int leaguePoints = -99;

    [PRIVORAAsyncResponse]
    public int societyMoney = -99;

    public PRIVORAGetSocietyTasksWrapper()
	{
		route = "game.societyTaskHandler.getSocietyTasks";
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

        if (completedCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.completedCount = completedCount;
        }

        if (maxTaskCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.maxTaskCount = maxTaskCount;
        }
        // The task arrays are replaced as returned, including null, with no merge.
        DFCGM.current.PRIVORAPlayerClub.society.societyTasks = societyTasks;
        DFCGM.current.PRIVORAPlayerClub.taskSocietyDailys = taskSocietyDaily;
    }
}
