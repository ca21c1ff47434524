/// <summary>
/// 比赛中断的方式: how a match was cut short, which decides the title CoreGameManager.showYW shows.
/// </summary>
public enum RefreashMatchType
{
    None,
    // 比赛没有开球就结束
    GeneralRefreashType,
    // 强制结束
    ForecRefreashType,
    // PVP 对手离开
    PVPRefreashType,
}
