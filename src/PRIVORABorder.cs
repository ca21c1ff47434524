/// <summary>
/// A plain table row. Unlike PRIVORABaseTipData, the name and memo do not switch to English.
/// </summary>
public class PRIVORABorder : PRIVORATableEnity
{
    /// <summary>
    /// 名称
    /// </summary>
    [PRIVORATableCol]
    public string name;

    /// <summary>
    /// 备注
    /// </summary>
    [PRIVORATableCol]
    public string memo;
}
