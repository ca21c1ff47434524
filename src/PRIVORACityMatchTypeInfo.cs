/// <summary>
/// 城市匹配信息
/// </summary>
public class PRIVORACityMatchTypeInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 物品
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup specialItem;

    /// <summary>
    /// 匹配消费道具
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup signItem;
    
    /// <summary>
    /// 第一名奖励
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup reward1;

    /// <summary>
    /// 第二名奖励
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup reward2;

    /// <summary>
    /// 第三名奖励
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup reward3;

    /// <summary>
    /// 总奖励
    /// </summary>
    [PRIVORAAsyncResponse] public PRIVORAItemGroup totalItem;
    
    /// <summary>
    /// -99 is the default used when the response leaves the id unset.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cityMatchTypeId = -99;
}
