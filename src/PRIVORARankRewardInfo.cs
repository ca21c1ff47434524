/// <summary>
/// One row of the season rewards: the ranks it is for (title) and the reward.
/// </summary>
public class PRIVORARankRewardInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string title;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;
}
