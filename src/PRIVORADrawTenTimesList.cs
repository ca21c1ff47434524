/// <summary>
/// 十连抽
/// </summary>
public class PRIVORADrawTenTimesList : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 剩余次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int drawTenTimesCount;
}
