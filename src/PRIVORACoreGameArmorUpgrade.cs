

/// <summary>
/// 装备升级消耗表
/// </summary>
public class PRIVORACoreGameArmorUpgrade : PRIVORATableEnity
{
    /// <summary>
    /// 升级到哪个id
    /// </summary>
    [PRIVORATableColAttribute]
    public int upToId;

    /// <summary>
    /// 升级的几率
    /// </summary>
    [PRIVORATableColAttribute]
    public int random;

    /// <summary>
    /// 升级消耗的经理点数
    /// </summary>
    [PRIVORATableColAttribute]
    public int costMatchMoney;

}
