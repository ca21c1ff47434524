
/// <summary>
/// 连胜奖励
/// </summary>
public class PRIVORAContinueWinReward : PRIVORATableEnity
{
    /// <summary>
    /// 金钱
    /// </summary>
    [PRIVORATableColAttribute]
    public int money;

}
