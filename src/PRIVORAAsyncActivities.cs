/// <summary>
/// Server reply for one activity task, with its state, reward group, VIP need and recharge cost.
/// </summary>
public class PRIVORAAsyncActivities : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 活动值
    /// </summary>
    [PRIVORAAsyncResponse]
    public int taskId;

    /// <summary>
    /// 活动状态
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAActiveState state;

    /// <summary>
    /// 空字符串
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    /// <summary>
    /// Vip等级
    /// </summary>
    [PRIVORAAsyncResponse]
    public int vipNeed;

    /// <summary>
    /// 名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;

    /// <summary>
    /// Unset fields keep ClientConst.INIT_INT_FIELD until the response fills them.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rechargeId = ClientConst.INIT_INT_FIELD;

    [PRIVORAAsyncResponse]
    public int costCount = ClientConst.INIT_INT_FIELD;
}
