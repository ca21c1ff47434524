/// <summary>
/// Local switches for activity entry points, persisted to disk and refreshed from server replies.
/// Each flag is 1 for entry open and 0 for closed, and defaults to open until a reply says
/// otherwise.
/// </summary>
public class SysDiskActiveData : DiskDataBase
{
    /// <summary>
    /// Not marked for async response, so server replies do not fill this array.
    /// </summary>
    public MatchItemInfo[] notifyHotMatchItems;

    /// <summary>
    /// The trailing number in each label comment is the activity's number; keep a flag paired with
    /// its label when reordering.
    /// </summary>
    [CCAsyncResponse]
    public int notifyFirstRechargeEnter = 1; //[1]入口开启，[0]入口关闭
    //首充2
    [CCAsyncResponse]
    public int notifyFirstRechargeEnter648 = 1; //[1]入口开启，[0]入口关闭
    //日充3
    [CCAsyncResponse]
    public int notifyEveryDayRechargeEnter = 1; //[1]入口开启，[0]入口关闭
    //七日充值4
    [CCAsyncResponse]
    public int notifySevenDayRechargeEnter = 1; //[1]入口开启，[0]入口关闭
    //总充值5
    [CCAsyncResponse]
    public int notifyTotalRechargeEnter = 1; //[1]入口开启，[0]入口关闭
    //限时消费21
    [CCAsyncResponse]
    public int notifyAccumulatedCostEnter = 1; //[1]入口开启，[0]入口关闭
    //限时抽卡22
    [CCAsyncResponse]
    public int notifyOutCardEnter = 1; //[1]入口开启，[0]入口关闭
    //聚力三十天23
    [CCAsyncResponse]
    public int notifyAccumulatedStrengthEnter = 1; //[1]入口开启，[0]入口关闭
    //聚能三十天24
    [CCAsyncResponse]
    public int notifyAccumulatedLevelUpEnter = 1; //[1]入口开启，[0]入口关闭
    //聚钻三十天25
    [CCAsyncResponse]
    public int notifyAccumulatedLevelDiamondEnter = 1; //[1]入口开启，[0]入口关闭
    //双倍掉落26
    [CCAsyncResponse]
    public int notifyDoubleDropEnter = 1; //[1]入口开启，[0]入口关闭
    //等级
    [CCAsyncResponse]
    public int notifyLevelRankRewordEnter = 1; //[1]入口开启，[0]入口关闭
    //战力
    [CCAsyncResponse]
    public int notifyStrengthRankRewordEnter = 1; //[1]入口开启，[0]入口关闭
    //赛事
    [CCAsyncResponse]
    public int notifyLeagueMatchRewardEnter = 1; //[1]入口开启，[0]入口关闭
    //抽卡折扣
    [CCAsyncResponse]
    public int notifyDrawCardDiscountEnter = 1; //[1]入口开启，[0]入口关闭
    //钻石转换
    [CCAsyncResponse]
    public int notifyDiamondAwardEnter = 1; //[1]入口开启，[0]入口关闭
    //材料兑换
    [CCAsyncResponse]
    public int notifyItemExchangeEnter = 1; //[1]入口开启，[0]入口关闭
    //登录大礼
    [CCAsyncResponse]
    public int notifyLoginAwardEnter = 1; //[1]入口开启，[0]入口关闭
    //小金猪
    [CCAsyncResponse]
    public int notifyGoldenPigEnter = 1; //[1]入口开启，[0]入口关闭
    //换头换装
    [CCAsyncResponse]
    public int notifySpringChangeDressEnter = 1; //[1]入口开启，[0]入口关闭
    //好运掉落 限时掉落
    [CCAsyncResponse]
    public int notifyGoldenDropEnter = 1; //[1]入口开启，[0]入口关闭
    //固定转盘
    [CCAsyncResponse]
    public int notifyTurntableFixedEnter = 1; //[1]入口开启，[0]入口关闭
    //绝版转盘
    [CCAsyncResponse]
    public int notifyTurntableBestOpenEnter = 1; //[1]入口开启，[0]入口关闭
    //替换转盘
    [CCAsyncResponse]
    public int notifyTurntableSequenceChangeEnter = 1; //[1]入口开启，[0]入口关闭
    //等级充值
    [CCAsyncResponse]
    public int notifyLevelRechargeEnter = 1; //[1]入口开启，[0]入口关闭
    //个性化充值折扣
    [CCAsyncResponse]
    public int notifyShopDiscountedEnter = 1; //[1]入口开启，[0]入口关闭
    //球星转盘
    [CCAsyncResponse]
    public int notifyTurntableCardDebrisEnter = 1; //[1]入口开启，[0]入口关闭

}
