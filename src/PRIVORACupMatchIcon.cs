
/// <summary>
/// 杯赛俱乐部的队徽
/// </summary>
public class PRIVORACupMatchIcon : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 图标资源ID
    /// </summary>
    [PRIVORATableColAttribute]
    public int icon;
    
}
