/// <summary>
/// 俱乐部等级表
/// </summary>
public class ClubLevel : UpgradeLevel
{
    /// <summary>
    /// Energy cap at this club level.
    /// </summary>
    [CCTableCol]
    public int energyLimit;
    /// <summary>
    /// 每天领取体力有效时间，秒
    /// </summary>
    [CCTableCol]
    public int giveBack;
    [CCTableCol]
    public int cardLevelLimit;
    [CCTableCol]
    public int resId;
    /// <summary>
    /// 功能参数 是否有活动等
    /// </summary>
    [CCTableCol]
    public string function;

}
