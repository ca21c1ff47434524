
/// <summary>
/// 玩家的货币数据
/// </summary>
public class PRIVORACurrencyData : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 俱乐部经验
    /// </summary>
    [PRIVORATableColAttribute]
    public string ClubExp;
    /// <summary>
    /// 现金
    /// </summary>
    [PRIVORATableColAttribute]
    public string Money;
    /// <summary>
    /// 钻石
    /// </summary>
    [PRIVORATableColAttribute]
    public string Diamond;
    /// <summary>
    /// 能量值
    /// </summary>
    [PRIVORATableColAttribute]
    public string Energy;
    /// <summary>
    /// 人气值
    /// </summary>
    [PRIVORATableColAttribute]
    public string PopularityNumbers;
    /// <summary>
    ///  冠军数量
    /// </summary>
    [PRIVORATableColAttribute]
    public string LeagueCount;
    /// <summary>
    /// 荣誉数量
    /// </summary>
    [PRIVORATableColAttribute]
    public string SocietyCount;
    /// <summary>
    /// 远征金钱
    /// </summary>
    [PRIVORATableColAttribute]
    public string ExpeditionMoney;
    /// <summary>
    /// VIP经验
    /// </summary>
    [PRIVORATableColAttribute]
    public string VIPExp;
    /// <summary>
    /// 金靴奖杯次数
    /// </summary>
    [PRIVORATableColAttribute]
    public string GoldenAwardsCount;

    /// <summary>
    /// 社团能量
    /// </summary>
    [PRIVORATableColAttribute]
    public string SocietySum;
    /// <summary>
    /// 社团联赛积分
    /// </summary>
    [PRIVORATableColAttribute]
    public string SocietyLeaguePoints;
    /// <summary>
    /// 社团名人堂积分
    /// </summary>
    [PRIVORATableColAttribute]
    public string SocietyReputationPoints;
    /// <summary>
    /// 社团资金
    /// </summary>
    [PRIVORATableColAttribute]
    public string SocietyMoney;
    /// <summary>
    /// 社团战术资金
    /// </summary>
    [PRIVORATableColAttribute]
    public string TacticsMoney;
    /// <summary>
    /// 排位赛积分
    /// </summary>
    [PRIVORATableColAttribute]
    public string QualifyScore;
    /// <summary>
    /// 双人赛积分
    /// </summary>
    [PRIVORATableColAttribute]
    public string DoubleScore;
}
