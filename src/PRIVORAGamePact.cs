/// <summary>
/// Only a memo column beyond the base network entity.
/// </summary>
public class PRIVORAGamePact : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 描述
    /// </summary>
    [PRIVORATableCol]
    public string memo;
}
