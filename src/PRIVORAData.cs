using System;
using UnityEngine;

/// <summary>
/// Values are implicit from 0 (Unstarted) to 10 (MatchEnd), the same as MatchTimeState. An unset
/// field therefore reads as Unstarted.
/// </summary>
public enum PRIVORAMatchTimeState
{
    Unstarted,
    FirstHalf,
    SecondHalf,
    ExtraFirstHalf,
    ExtraSecondHalf,
    SpotKickTime,
    TrainHuangMaTime,
    TrainBaSaTime,
    HuangMaTime,
    BaSaTime,
    MatchEnd,
}

/// <summary>
/// Values match MatchType only up to FriendChallenge (13). From 14 on the two differ:
/// CupRacePreliminary is 14 here but 16 in MatchType, and Qualifying is 23 here but 14 there, where
/// 23 is Pata. An int cast between the two therefore lands on the wrong match type, so map them by
/// name or case by case.
/// </summary>
public enum PRIVORAMatchType
{
    None = 0,
    Carrer = 1,
    Train = 2,
    Warmup = 3,
    Challenge = 4,
    EliteCarrer = 5,
    Arena = 6,
    YoungCup = 7,
    Topspeed = 8,
    Guide = 9,
    PVP = 10,
    GoldenAwards = 11,
    League = 12,
    FriendChallenge = 13,
    CupRacePreliminary = 14,
    CupRaceRound = 15,
    GuildCupRacePreliminary = 16,
    GuildCupRaceRound = 17,
    PKMatch = 18,
    GuildWorldBoss = 19,
    LadderTournament = 20,
    Pata = 21,
    Tactician = 22,
    Qualifying = 23,
    Practice = 24,
    Society = 25,
    Novice = 26,
    Costom = 27,
    Cup = 28,
    FriendlyMatch = 29,
    DoubleRow = 30,
    Tower = 31,
    CupDoubleRow = 32,
    FetterGuide = 33,
    City = 34,
    OneOnOne = 35,
}

public enum PRIVORAMyInputType
{
    Diamond = 0,
    PacketNumber = 1,
}
public enum PRIVORAOpenLineUpType
{
    LineUp = 0,
    Rank = 1,
}


/// <summary>
/// 绘制的文本的类型
/// </summary>
public enum PRIVORAOutComeType
{
    /// 未定义
    Undefined = 0,
    /// 界面小
    PRIVORACareerSmall,
    /// 界面大
    HardCareerSmall,
    /// 普通文本
    Text,
}

public enum PRIVORAPageState
{
    league = 1,
    myteam = 2,
    match = 3,
}

public enum PRIVORAPassType
{
    Normal = 0,
    LineHand = 1,
    Corner = 2,
    GoalKick = 3,
    HeadPass = 4,
    /// <summary>
    /// From here values are implicit, running HighBall 5 through GodSeeGroundPassInGoalArea 12,
    /// PRIVORAScalpelSkillAI 13 and FreeKickGround 14. A member inserted mid-list renumbers every later
    /// one, including any ints already stored or exchanged.
    /// </summary>
    HighBall,
    PRIVORALongBallSkillAI,
    HeadDuel,
    RestrictedArea,
    PassToGoalArea,
    PassTo10M,
    GodSeeGroundPass,
    GodSeeGroundPassInGoalArea,
    PRIVORAScalpelSkillAI,
    FreeKickGround,
}

public enum PRIVORAPlayMode
{
    PRIVORAAutoPlay = 1,
    HalfAutoPlay,
    HandPlay,
}
public enum PRIVORAPriceType
{
    None = 0,
    Money = 1,
    Diamond = 2,
}

/// <summary>
/// QQ游戏盒类型
/// </summary>
public enum DFCQQGameRewardType
{
    /// QQ游戏厅QQ会员
    QQHall = 1,
    /// QQ游戏厅蓝钻
    BlueVip = 2,
}

/// <summary>
/// QQ游戏盒-三个部分
/// </summary>
public enum DFCQQGameSelectType
{
    /// 新手
    Novice = 1,
    /// 升级
    Upgrade = 2,
    /// 每日
    EveryDay = 3,
}
public enum PRIVORARandomNameType
{
    Hometown = 1,
    Club = 2,

}

/// <summary>
/// City is 5 but written between 1 and 2, and OneOnOne is 6. Any lookup or loop keyed on the value
/// sees the order 0 to 6, not the order written.
/// </summary>
public enum PRIVORARankClick
{
    Homepage = 0,    // 首页微视界面
    Qualiying = 1,   // 排位赛界面
    City = 5,   // 城市球会锦标赛排行榜界面
    GuildRank = 2,    // 战队单场排行榜界面
    GuildLeague = 3,    // 战队联赛界面
    DoubleRow = 4,   // 双排赛排行榜界面
    OneOnOne = 6,    // 1v1排行榜界面
}

/// <summary>
/// 点击排行榜界面的tap的不同类型显示不同的内容
/// </summary>
public enum PRIVORARankInfoType
{
    None = 0,
    Practice = 1,   // 修行
    Tower = 2,   // 爬塔
}

/// <summary>
/// 排行奖励的类型
/// </summary>
public enum PRIVORARankRewardType
{
    /// 职业生涯
    RankRewardLevel = 1,
    /// 总战力奖励页面
    RankRewardStrength = 2,
    /// 战队排行奖励页面
    RankRewardGuild = 3,
}

/// <summary>
/// 排行类型
/// </summary>
public enum PRIVORARankType
{
    /// 当前战力   热点中有再用
    PRIVORARankStrength = 1,
    /// 初始战力
    PRIVORARankStrengthStart,
    /// 总战力
    PRIVORARankStrengthAll,
    /// 星数
    PRIVORARankStrengthStar,
    /// 竞技场
    PRIVORARankArena = 5,
    /// 竞技场实时连胜 竞技场总胜场.
    PRIVORARankArenaCupRealTime,
    /// 竞技场最高连胜 竞技场历史总场数
    PRIVORARankArenaCupLastTime,
    /// 竞技场净胜球  历史大胜.
    PRIVORARankArenaBigWinNow,
    /// 竞技场进球最多  历史进球数
    PRIVORARankArenaShootNow,
    /// 竞技场助攻最多   历史助攻数
    PRIVORARankArenaAssistNow,
    /// 职业生涯
    PRIVORARankCarrer,
    /// 职业生涯-已通关关数
    PRIVORARankCarrerStar,
    /// 精英生涯-已通关关数
    PRIVORARankCarrerEliteStar,
    /// 热点
    PRIVORARankTopic,
    /// 热点-活动次数
    PRIVORARankTopicActive,
    /// 收藏
    PRIVORARankCollect,
    /// 收藏-徽章数
    PRIVORARankCollectBadge,
    /// 收藏-球员服数
    PRIVORARankCollectCloth,
    /// 收藏-球员框数
    PRIVORARankCollectBoarder,
    /// 社团
    PRIVORARankSociety,
    /// 社团-活跃值
    PRIVORARankSocietyActive,
    /// 俱乐部等级
    PRIVORARankLevel,
    /// 道具
    PRIVORARankItemOneText,
    /// 声望值
    SocietyRankReputation,
    /// 积分
    SocietyRankLeaguePoints,

    /// <summary>
    /// Implicit value 26, following SocietyRankLeaguePoints at 25. The whole list counts on from
    /// PRIVORARankArena = 5, for example PRIVORARankCarrer = 11 and PRIVORARankLevel = 22.
    /// </summary>
    GuildLeague,
    /// 城市球会锦标赛排行榜
    PRIVORARankCity,

    /// <summary>
    /// Implicit value 28, since PRIVORARankCity is 27.
    /// </summary>
    PRIVORARankOneOnOne,
}

/// <summary>
/// 小红包逻辑.
/// </summary>
public enum PRIVORARedPacketType
{
    Normal = 0,  // 普通
    Common = 0,
    Luck = 1,  // 手气
}

/// <summary>
/// DFC的红点的枚举类型
/// </summary>
public enum PRIVORARedPointType
{
    /// 日常任务红点
    TaskDailyRecive = 1,
    /// 主线任务红点
    TaskMainRecive = 2,
    /// 限时任务红点
    TaskLimitRecive = 3,
    /// 日常任务的new
    TaskDailyNew = 4,
    /// 主线任务的new
    TaskMainNew = 5,
    /// 限时任务的new
    TaskLimitNew = 6,
    /// 七天签到红点
    ActivitySevenDaySign = 7,
    /// 每日签到红点
    ActivitySign = 8,
    /// 首充红点
    ActivityFirstRecharge = 9,
    /// 首充648红点
    ActivityFirstRecharge648 = 10,
    /// 成长基金红点
    ActivityGrowthFund = 11,
    /// 每日充值红点
    ActivityEveryDayRecharge = 12,
    /// 七天充值红点
    ActivitySevenDayRecharge = 13,
    /// 累计充值红点
    ActivityAccumulatedRecharge = 14,
    /// 累计消耗红点
    ActivityAccumulatedCost = 15,
    /// 累计升级活动
    ActivityAccumulatedLevelUp = 16,
    /// 等级排行活动
    ActivityLevelRank = 17,
    /// 转盘固定活动
    ActivityTurntableFixed = 18,
    /// 转盘最优活动
    ActivityTurntableBestOpen = 19,
    /// 转盘巅峰活动
    ActivityTurntableSequenceChange = 20,
    /// 转盘热点活动
    ActivityTurntableHotspot = 21,
    /// 等级对应用户礼包
    ActivityLevelRecharge = 22,
    /// QQ游戏-QQ会员新手礼包
    ActivityQQHallNovice = 23,
    /// QQ游戏-QQ会员升级礼包
    ActivityQQHallUpgrade = 24,
    /// QQ游戏-QQ会员每日礼包
    ActivityQQHallEveryDay = 25,
    /// QQ游戏-蓝钻新手礼包
    ActivityBlueVipNovice = 26,
    /// QQ游戏-蓝钻升级礼包
    ActivityBlueVipUpgrade = 27,
    /// QQ游戏-蓝钻每日礼包
    ActivityBlueVipEveryDay = 28,
    /// 商店红点
    VipBuyReward = 100,
    /// 好友主界面红点
    FriendNew = 101,
    /// 邮件新增
    MAIL_NEW = 102,
    /// 热点显示红点
    HotsTop = 103,
    /// 社团申请红点
    SocietyApplyNew = 104,
    /// 有空教练名额红点
    NEW_CLUB_COACH = 105,
    /// 有可使用球衣红点
    NEW_CLUB_ITEM = 106,
    /// 有可使用俱乐部装饰红点
    NewClubCloths = 107,
    /// 意见反馈红点显示
    OpinionNew = 108,
    /// 邮件新增可领取
    MAIL_Recive_NEW = 109,
    /// 社团租卡红点
    SocietyRent = 110,
    /// 社团新的租卡申请红点
    SocietyNewRent = 111,
    /// 社团任务红点
    SocietyTask = 112,
    /// 社团buff红点
    SocietyBuff = 113,
}

/// <summary>
/// 规则界面类型.
/// </summary>
public enum PRIVORARuleType
{
    Arena = 1,  //竞技场规则。
    Sign = 2,  //签到规则。
    Challenge = 3,   //挑战规则。
    Topspeed = 4,   //巅峰7000规则。
    goldArena = 5, // 金牌竞技规则。
    league = 6, // 联赛规则

    RechargeGift = 7, // 充值礼包规则
    RechargeSevenDay = 8,  // 充值七天乐规则
    StrengthAward = 9, //战力奖励活动规则
    LevelUpAward = 10,  //升级奖励活动规则
    EveryDayCostAward = 11,  //日常消费奖励活动规则
    GrowUpAward = 12,  //投资组合活动规则
    LevelRank = 13, // 等级排行活动规则
    StrengthRank = 14, // 战力排行活动规则
    GuildRank = 15, // 战队排行活动规则

    DiscountedScout = 16, // 限定活动次数
    DiamondTips = 17, // 高价提示
    Qualifying = 18, // 排位赛规则
    GuildRule = 19,  //战队规则
    GuildRentRule = 20,  //租卡规则
    GuildLeagueRule = 21,  //战队联赛规则
    CupMatch = 22,  // 杯赛赛制玩法
    WorldRank = 23,  // 全球排行规则
    GuildLeagueRankRule = 24, // 战队单场排行规则
    GuildCupMatch = 25,  // 战队杯赛赛制玩法
    ItemExchange = 26,  // 金币兑换道具规则
    CardInheritClassicCard = 27,    // 经典卡珍藏库传承
    PKMatch = 28, // PK对决规则
    LevelRecharge = 29, // 等级大礼包规则
    FixedGrade = 30, //转盘固定活动规则
    BestOpenGrade = 31, // 转盘最优活动规则
    SequenceChange = 32, // 转盘巅峰活动规则

    GuideWorldBoss = 33,  // 公会世界boss活动规则

    SuperDrawCard = 34, // 超级抽卡规则
    LadderTournament = 35, // 天梯赛规则
    Hotspot = 36, // 全局热点玩法.
    Pata = 37, // 帕塔
    SnowBall = 38, // 滚雪球活动.

    Tactician = 39, //主教练规则

    RedPocketActive = 40 , // 红包活动规则

    TacticianCup = 41,  // 主教练杯赛赛制玩法
    TacticianSpeed = 42,   // 主教练竞速赛规则
    TacticianSpeedCup = 43,   // 主教练竞速赛杯赛规则

    /// <summary>
    /// A separate range begins at 1001. Keep new rules of each family in their own range so the two
    /// never collide.
    /// </summary>
    PRIVORAQualify = 1001, // 资格赛规则
    PRIVORAPractice = 1002, // 修行规则
    PRIVORALeaguePoints = 1003, // 排名规则
    PRIVORACoach = 1004, // 教练规则
    PRIVORAQualifyFriendly = 1005, // 友谊赛规则
    PRIVORASocietyWar = 1006, // 联盟大战规则
    PRIVORASnatchPoints = 1007, // 积分规则
    PRIVORATower = 1008,// 巅峰挑战规则
    PRIVORADoubleRow = 1009, // 双排赛规则
    /// <summary>
    /// This range jumps from 1009 to 1112, so 1010 to 1111 are unnamed. PRIVORAStarCard through
    /// PRIVORAOneOnOne run 1112 to 1116.
    /// </summary>
    PRIVORAStarCard = 1112, // 星卡规则.
    PRIVORAMoneyReward = 1113, // 累计球币礼包规则
    PRIVORALineupNotice = 1114, // 阵容备份提示
    PRIVORACityMatch = 1115, // 城市球会锦标赛规则
    PRIVORAOneOnOne = 1116, // 1v1竞技场规则
}

/// <summary>
/// 未保存的类型
/// </summary>
public enum PRIVORASaveType
{
    // 无
    None = 0,
    //守门员没有扑出来，
    UnSave = 1,
    //成功进球，
    GoalIn = 2,
    //守门员扑出来了，球保持在守门员身上，
    HasSaved = 3,
    //守门员扑出来了，但是又被后续的守门员扑走了，
    HasPushed = 4,
    // 射门时射到后卫身体了.
    ShooOnDefenderBody = 5,
    // The shot is only prepared (shootData filled), not kicked, and the keeper is not triggered.
    TimeOut = 6,
}

/// <summary>
/// 卡片选择位置的枚举
/// </summary>
public enum PRIVORASelectingPosition
{
    /// 未定义
    Undefined = 0,
    /// 左
    First,
    /// 中
    Second,
    /// 右
    Third,
}


/// <summary>
/// Undefined is -1, so default(PRIVORASevendayTaskDailyState) is Waiting (0), not Undefined.
/// </summary>
public enum PRIVORASevendayTaskDailyState
{
    /// 未定义
    Undefined = -1,
    /// 等待领取
    Waiting = 0,
    Untriggered = 0,
    /// 可领取
    CanGet = 1,
    /// 已领取
    Gotten = 2,
}
public enum PRIVORAShootButtonColors 
{
    NONO,
    GREEN,
    YELLOW,
    RED,
}


public enum PRIVORAShootType
{
    Normal = 0,
    /// 头球射门
    Head = 1,
    /// 动力脚射门
    Kinetic = 2,
}

public enum PRIVORAShopBoardType
{
    ShopNormalBoard = 1,
    ShopMysticBoard = 2,
    ShopRichBoard = 3,
    ShopSocietyBoard = 4,
}

/// <summary>
/// Values 1 to 9 are per-action skills. Equipment-style families sit at 50, 60 and 70, leaving room
/// between them.
/// </summary>
public enum PRIVORASkillType
{
    /// 传球技能
    PASS = 1,
    /// 射门技能
    SHOOT = 2,
    /// 铲球技能
    TACLE = 3,
    /// 盘带过人技能
    DRIBBLINGPASS = 4,
    /// 头球技能
    HEADING = 5,
    /// 任意球
    FREEKICK = 6,
    /// 点球
    PENALTYKICK = 7,
    /// 防头球技能
    ANTIHEADING = 8,
    /// 边线球1点
    LINEBALL = 9,

    //神装技能 50
    ArmorSkill = 50,
    //奥术之书技能  60 
    BookSkill = 60,
    //情缘卡技能  70
    FetterSkill = 70,
}

/// <summary>
/// 社团说说日志类型.
/// </summary>
public enum PRIVORASocietyLogType
{
    DownToNormal = 1,  // 降为普通
    UpToLeader = 2,  // 提升为社长
    UpToViceLeader = 3,  // 提升为副社长
    KickClub = 4,  // 踢出成员
    QuitSociety = 5,  // 退离社团
    CreateSociety = 6,  // 创立社团
    JoinSociety = 7,  // 加入社团
    AcceptJoinSociety = 8,  // 通过加入申请
    ChangeSocietyName = 9,  // 修改社团名称
    ChangeDeclaration = 10, // 修改社团宣言
    SendRedPacket = 11, // 发送社团红包
    ReturnRedPacket = 12, // 红包过期返还
    UpgradeSociety = 13, // 升级社团
    UpgradeSocietyShop = 14, // 升级社团商店
    DissolveSociety = 15, // 解散社团（发起解散）
    CancelDissolveSociety = 16, // 取消解散社团
}

/// <summary>
/// 社团权限操作记录的位置权限
/// </summary>
public enum PRIVORASocietyPos
{
    Pos_Top = 0,  // 顶端
    Pos_Normal = 1,  // 普通
    Pos_First = 2,  // 第一操作位
}
/// <summary>
/// 社团权限枚举类型.
/// </summary>
public enum PRIVORASocietyPrivilege
{
    /// <summary>
    /// Values rise from leader (1) to newest member (4). Ranking at least vice leader is therefore
    /// a value of 2 or less.
    /// </summary>
    Leader = 1,    //社长都可以操作
    ViceLeader = 2, //副社长
    Normal = 3, //普通成员
    Newpeople = 4, //新加入社团成员都可以操作.
}

/// <summary>
/// 社团加成作用对象
/// </summary>
public enum PRIVORASocietyPropertyEffectType
{
    /// <summary>
    /// Same 0 to 4 numbering as PRIVORAStarCardPropertyEffectType, PRIVORATowerBuffEffectType and
    /// DrawLotsPropertyEffectType, so an int cast maps member for member among them.
    /// </summary>
    NotLimited = 0,  // 不限
    Country = 1,  // 国家
    Club = 2,  // 俱乐部
    CardPosition = 3,  // 位置
    CardId = 4,  // 球员
}
/// <summary>
/// 社团状态
/// </summary>
public enum PRIVORASocietyState
{
    Normal = 0,     //正常
    Dissolving = 1, //解散中
    Dissolved = 2   //已解散
}

/// <summary>
/// 社团任务状态
/// </summary>
public enum PRIVORASocietyTaskState
{
    Uncompleted = 0,    //未完成
    Completed = 1,      //已完成
}

/// <summary>
/// 社团任务类型
/// </summary>
public enum PRIVORASocietyTaskType
{
    /// <summary>
    /// PRIVORAItem is 0, so an unset task type reads as PRIVORAItem.
    /// </summary>
    PRIVORAItem = 0,            //道具
    Arena_Rank = 1,         //全球排行榜
    PVE_Add = 2,            //击败城市球会
    PVE_Goal = 3,           //城市球会进球
    PVE_Win = 4,            //城市球会积分
    Arena_Win = 5,          //竞技场积分
    PVE_S_Goal = 6,         //击败城市球会天梯赛
    PVE_Add_Goal = 7,       //城市球会天梯赛进球
    Card_Step = 8,          //卡牌突破
    Card_Exp = 9,           //卡片升级

    Arena_Goal = 10,        //竞技场进球
    Arena_Add = 11,         //击败城市球会天梯赛
}

public enum PRIVORASoundPlay
{
    /// 打开
    On = 0,
    /// 关闭
    Off = 1,
}

/// <summary>
/// 星卡加成作用对象
/// </summary>
public enum PRIVORAStarCardPropertyEffectType
{
    NotLimited = 0,  // 不限
    Country = 1,  // 国家
    Club = 2,  // 俱乐部
    CardPosition = 3,  // 位置
    CardId = 4,  // 球员
}
public enum PRIVORAStateType
{
    /// 开局
    Start = 0,
    /// 结束
    Over = 1,
    /// 浏览
    Show = 2,
}

/// <summary>
/// 阵容攻防风格类型
/// </summary>
public enum PRIVORAStrategyType
{
    /// 新攻防风格配置，动画编辑器上配置好
    NewStrategy = 1,  
    /// 攻防风格的表格配置，但是没有动画
    Strategy, 

    /// FAQ的界面
    FAQ,
}

/// <summary>
/// 进攻战术类型
/// </summary>
public enum PRIVORATacticsAttackType
{
    /// <summary>
    /// Values are not in declaration order: SideAI is 2 though written after RightGround (9).
    /// Enum.GetValues yields members sorted by value, not as written. Left and right use 4 to 9,
    /// and the side variants use 2, 10 and 11.
    /// </summary>
    None = 0,
    Middle = 1,
    LongPass = 3,
    LeftAI = 4,
    LeftHead = 5,
    LeftGround = 6,
    RightAI = 7,
    RightHead = 8,
    RightGround = 9,
    SideAI = 2,
    SideHead = 10,
    SideGround = 11,
}

/// <summary>
/// Middle, Side and LongPass share their values with PRIVORATacticsAttackType. Left (4) and Right (5)
/// do not: in PRIVORATacticsAttackType, 4 is LeftAI and 5 is LeftHead. A plain cast between these two
/// enums is only correct for 0 to 3.
/// </summary>
public enum PRIVORATacticsAttackMaxType
{
    None = 0,
    Middle = 1,
    Side = 2,
    LongPass = 3,
    Left = 4,
    Right = 5,
}

/// <summary>
/// 防守类型配置
/// </summary>
public enum PRIVORATacticsDefenseType
{
    None = 0,
    Stance = 1,
    FrontCourt = 2,
    Bus = 3,
}

/// <summary>
/// 每日任务第一个的功能开放ID
/// </summary>
public enum PRIVORATaskDailyGotoType
{
    MoneyExchange = 1,  // 兑换1
    MonthCard = 2,  // 月卡
    Qualitying = 3,  // 排位赛
    RentCard = 4, // 租卡
    GuildTask = 5, // 战队任务
    coach = 6, // 训练教练
    practiceL = 7, // 高级修行
    joinGuild = 8, // 加入战队
    secretary = 9, // 随从
    colorEgg = 10, // 彩蛋
    shop = 11, // 商城
    practiceM = 12, // 中级修行
    practiceH = 13, // 进阶修行
    Hotspot = 14,  // 全局热点
    City = 15,  // 城市球会锦标赛
    OneOnOne = 16,  // 1v1对战
    /// <summary>
    /// 25 matches PRIVORATaskDailyType.ADD_QQ_GROUP, which is CITY_MATCH_SIGN_UP 24 plus 1. The values
    /// 1 to 16 above do not line up with that enum: MonthCard is 2 here and 4 there.
    /// </summary>
    ADD_QQ_GROUP = 25,  // 加QQ群
}

/// <summary>
/// 每日任务每一个的状态
/// </summary>
public enum PRIVORATaskDailyState
{
    // 未解锁
    Unlock = 0,
    // 未完成状态
    Uncompleted = 1,
    // 已完成未领取
    Completed = 2,
    // 已经领取
    Rewarded = 3,
}

/// <summary>
/// 任务的前往的类型
/// </summary>
public enum PRIVORATaskDailyType
{
    //  体力领取
    Energy = 1,
    //  VIP每日登陆 
    VIP_LOGIN,
    //  钻石兑换
    MONEY_EXCHANGE,
    // 月卡领取
    MonthCard,
    // 每周限购的礼物
    limitWeekPackage,
    // 每日充值
    EVERY_DAY_PAYMENT,
    // 参与天梯赛
    EVERY_DAY_RANK_MATCH,
    // 天梯赛获胜
    EVERY_DAY_RANK_WIN,
    // 连续3场天梯赛获胜
    EVERY_WEEK_CHAMPION,
    // 教练培养
    LEAGUE_COACH,
    // 社团任务
    SOCIETY_TASK,
    // 将俱乐部的教练设置为主教练
    SET_MASTER_COACH,
    // 参与排位赛N场
    QUALIFY_MATCH_COUNT,
    // 进行1场修行
    PRACTICE_MATCH_LOW,
    // 升级N级俱乐部
    CLUB_LEVEL,
    // 加入社团
    ADD_SOCIETY,
    // 更换秘书
    CHANGE_SECRETARY,
    // 开启彩蛋
    OPEN_COLOR_EGG,

    // 商店购买一次
    BUY_SHOP,

    // 排位赛使用礼物包N次
    QUALIFY_USE_ITEM,
    // 排位赛连胜3次
    QUALIFY_RANK,

    // 进行1场中级修行
    PRACTICE_MATCH_MIDDLE,

    // 参与1次城市球会锦标赛.
    CITY_MATCH_SIGN_UP = 24,

    // 新手每日任务,点击任务项跳转qq群界面.
    ADD_QQ_GROUP,

    // 参与进行1v1对战
    COMPLETE_SINGLE,
    STRENGTHEN = 27,
    PRACTICE = 28,
    LOCATION = 29,
    POSITION_WEAKEN = 30,
    ORG = 31,
    CLUB_TRAIN = 32,
    COMPOSE = 33,
    SHOP = 34,
    QUALIFIYING = 35,
    RENT_CHANGE = 36,

}

/// <summary>
/// 任务的前往的类型
/// </summary>
public enum PRIVORATaskMainGotoType
{
    // 修行矩阵
    practiceL = 1,
    // 更换秘书
    changeSecretary,
    // 商城
    shop,
    // 排位赛
    Qualitying,
    // 社团商店
    societyMatch,
    // 中级修行
    practiceM,
    // 高级修行
    practiceH,
    // 双排赛
    QualityingDouble = 8,
}

/// <summary>
/// 主线任务完成的类型
/// </summary>
public enum PRIVORATaskMainReachType
{
    // 第一次进行修行
    FIRST_PRACTICE_MATCH = 1,
    // 修行x场
    PRACTICE_MATCH,
    // 第一次替换秘书
    FIRST_CHANGE_SECRETARY,
    // 第一次购买商品
    FIRST_BUY_SHOP,
    // 第一次排位赛获胜
    FIRST_WIN_RANK_MATCH,
    // 排位赛积分上升
    RANK_MATCH_RISE,
    // 获得x排位赛积分
    RANK_MATCH_INTEGRAL,
    // 第一次社团商店对战
    FIRST_SOCIETY_MATCH,
    // 获得x社团商店积分
    SOCIETY_MATCH_INTEGRAL,
    // 第一次社团商店对战获胜
    FIRST_WIN_SOCIETY_MATCH_WITH_SOCIETY,
}

/// <summary>
/// 主线任务每一个目标的状态
/// </summary>
public enum PRIVORATaskMainState
{
    // 未解锁
    Unlock = 0,
    // 未完成
    Uncompleted,
    // 已经完成
    Completed,
    // 已经领取
    Rewarded,
}

/// <summary>
/// 抛球类型配置
/// </summary>
public enum PRIVORAThrowBallType
{
    /// 横传
    Sideways = 1,
    /// 地抛
    GroundBall,
    /// 开球
    FootKickOff,
}

/// <summary>
/// 切换聊天类型
/// </summary>
public enum PRIVORAToggleChatType
{
    /// 切到世界
    ToggleWorld = 0,
    /// 切换联盟
    ToggleUnion = 1,
}

/// <summary>
/// 领取将拆解 的钻石的状态
/// </summary>
public enum PRIVORATotalAllCardsGetDiamond
{
    NotGet = 0,
    AlreadyGet = 1,
}

/// <summary>
/// 爬塔建筑加成样式
/// </summary>
public enum PRIVORATowerBuffEffectType
{
    NotLimited = 0,  // 不限
    Country = 1,  // 国家
    Club = 2,  // 俱乐部
    CardPosition = 3,  // 位置
    CardId = 4,  // 球员
}

public enum PRIVORATrintableType
{
    // 固定活动
    FixedGrade = 1,
    // 最优活动
    BestOpenGrade = 2,
    // 巅峰活动
    SequenceChange = 3,
    // 特定转盘抽奖
    Card = 4,
    // 超级抽卡
    SuperDrawCard = 5,
    // 热点
    Hotspot = 6,
}

/// <summary>
/// Unity rich text accepts both #rrggbb and #rrggbbaa. redAlpha carries alpha 0x99, which is 153 of
/// 255, about 60 percent. These are const, so each use is fixed at the compiler's build of the
/// calling code.
/// </summary>
public static class DFCUIRichTextColor
{
    public const string red = "#ff0000";
    public const string redAlpha = "#ff000099";
    public const string green = "#00ff00";
    public const string white = "#ffffff";
    public const string darkRed = "#b02d2d";
    public const string darkGray = "#d4d4d4";
    public const string textBlue = "#4d9dec";
}
/// <summary>
/// 训练所用数据
/// </summary>
public enum DFCdataType
{
    /// 速度
    speed = 1,
    /// 射门
    shootStrength,
}

/// <summary>
/// 阵形类型
/// </summary>
public enum DFCformationType
{
    /// 4-4-2 ; 
    _442 = 1,
    /// 4-3-3
    _433,
    /// 4-2-3-1
    _4231,
    /// 4-5-1
    _451,
    /// 3-5-2
    _352,
    /// 3-4-3
    _343,
    /// 5-3-2
    _532,
    /// 5-4-1;
    _541,
    /// 5-2-3
    _523,
}


/// <summary>
/// Values rise with area size from 1 to 3. 0 is unnamed.
/// </summary>
public enum DefenseArea
{
    Small = 1,  // 小禁区
    Middle = 2, // 中禁区
    Big = 3,  // 大禁区
}

/// <summary>
/// 描述类型.
/// </summary>
public enum DescType
{
    PRIVORA = 0,  // DFC相关.
    KOF = 1,  //KOf相关描述.
}

/// <summary>
/// Values start at 3, so 0 to 2 are unnamed and default(DiamondConsumeType) matches no member.
/// </summary>
public enum DiamondConsumeType
{
    ExchangeEnergy = 3,
    ExchangeMoney = 4,
    ResetEliteCarrerTimes = 5
}

/// <summary>
/// 进攻方向
/// </summary>
public enum DirectionOfAttack
{
    FromLeftToRight = 0,
    FromRightToLeft = 1,
}
public enum DoubleGotoType
{
    CareerMatch = 0,  // 职业生涯.
    EliteCarrerMatch = 1,  //精英生涯
    Topspeed = 2,  // 巅峰挑战.
    Arena = 3,  //竞技场.
    GoldenAwards = 4,   //金牌竞技  
}

/// <summary>
/// 拖动的方向
/// </summary>
public enum DragPosition
{
    /// <summary>
    /// Implicit values Left 0, Right 1, Up 2, Down 3, so an unset field reads as Left.
    /// </summary>
    Left,
    Right,
    Up,
    Down
}
/// <summary>
/// 彩蛋宠物.
/// </summary>
public enum DrawCardIsDoubleShow
{
    NotDoubleShow = 0,
    DoubleShow = 1,
}

/// <summary>
/// SevenDaysEveryDay's explicit 6 equals what it would get implicitly, since FixTime is 5. 7 to 9
/// are unnamed before FetterLevelUp at 10.
/// </summary>
public enum DrawCardType
{
    Normal = 1,
    TimeLimited,
    HasItems,
    Guide,
    FixTime,
    SevenDaysEveryDay = 6,

    FetterLevelUp = 10,   // 情缘等级提升
    CardGroup = 11,  // 卡包
    Turntable = 12, // 转盘
}

public enum DrawLotsPropertyEffectType
{
    NotLimited = 0,  // 不限
    Country = 1,  // 国家
    Club = 2,  // 俱乐部
    CardPosition = 3,  // 位置
    CardId = 4,  // 球员
}

/// <summary>
/// 八方向操作按钮
/// </summary>
public enum EightDirections
{
    //上 
    DirectionUp = 0,
    //下
    DirectionDown = 1,
    //左
    DirectionLeft = 2,
    //右
    DirectionRight = 3,
    //左上
    DirectionLeftUp = 4,
    //右上
    DirectionRightUp = 5,
    //左下
    DirectionLeftDown = 6,
    //右下
    DirectionRightDown = 7
}

/// <summary>
/// 兑换类型
/// </summary>
public enum ExchangeType
{
    /// 钻石
    Diamond = 1,
    /// 金卡
    GoldCard = 2,
    /// 球券
    Ticket = 3,
}
/// <summary>
/// Implicit values run Amateur 1 to GodCard 7, so numeric comparison follows the declared tiers.
/// </summary>
public enum FIFAAbilityEnum
{
    Amateur = 1,  //业余
    Normal, //普通
    BronzeCard = 2,
    Star, // 明星
    SilverCard = 3,
    Master,// 大师
    GoldCard = 4,
    Legend,// 传奇
    DiamondCard,  //钻石卡
    GodCard, //金卡
}

public enum FXPositionType
{
    /// 当前位置
    currentPosition = 1,
    /// 左脚位置
    leftFootTransform = 2,
    /// 左手位置
    leftHandTransform = 3,
    /// 左小腿位置
    leftLowLegTranform = 4,
    /// 右手
    rightHandTransform = 5,
    /// 右脚
    rightFootTransform = 6,
    /// 右小腿
    rightLowLegTranform = 7,
    /// 双脚
    bothFootTransform = 8,
    /// 双手
    bothHandTransform = 9,
    /// 双腿
    bothLowLegTransform = 10,
    /// 头部
    headTranform = 11,
    /// 身体
    bodyTranform = 12,
    /// 重心
    pelvis = 13,
    /// 嘴部
    mouth = 14,

    /// <summary>
    /// NONO (15) directly follows mouth (14). streamerEffects sits apart at 101, so a loop over 1
    /// to 15 never reaches it.
    /// </summary>
    NONO = 15,

    // 与技能的特效冲突.
    streamerEffects = 101,
}

/// <summary>
/// 当前节日状态
/// </summary>
public enum FestivalOpenState
{
    /// <summary>
    /// Undefined is -99, not 0. A field that was never assigned holds 0, which reads as Common
    /// rather than Undefined.
    /// </summary>
    Undefined = -99, // 未知.
    Common = 0,// 普通节日
    SpringFestival = 1,// 春节
    Christmas = 2,// 圣诞节
    NewYearsDay = 3,// 元旦
}
/// <summary>
/// 0 to 4 mean the same here as in the other property-effect enums, and 5 (FormationPosition)
/// exists only here. Casting FormationPosition into one of those enums yields an unnamed value.
/// </summary>
public enum FormationPropertyEffectType
{
    NotLimited = 0,  // 不限
    Country = 1,  // 国家
    Club = 2,  // 俱乐部
    CardPosition = 3,  // 位置
    CardId = 4,  // 球员
    FormationPosition = 5,  // 阵型
}
/// <summary>
/// 好友状态
/// </summary>
public enum FriendState
{
    //好友在线
    onLine = 1,
    //好友在房间
    room = 2,
    //好友游戏
    game = 3,
    //好友离线
    offLine = 4,
}
/// <summary>
/// 好友类型
/// </summary>
public enum FriendType
{
    //好友
    Friend = 1,
    //陌生申请
    Stranger = 2,
}
/// <summary>
/// No member is 0, so default(GameResult) is an unnamed value. An unset field therefore matches
/// none of these cases.
/// </summary>
public enum GameResult
{
    /// 输
    Lose = 1,
    /// 平
    Drew,
    /// win
    Win,
    ///赢3分
    Over3ScoreWin,
    /// 竞速赛
    TopSpeedLose,
    /// <summary>
    /// For the first four, each TopSpeed result equals the plain result plus 4, for example Lose 1
    /// and TopSpeedLose 5, or Win 3 and TopSpeedWin 7. TopSpeedEndWin (9) has no plain counterpart.
    /// </summary>
    TopSpeedDrew,
    TopSpeedWin,
    TopSpeedOver3ScoreWin,
    TopSpeedEndWin,
}
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
}
/// <summary>
/// 登陆奖励进度条状态
/// </summary>
public enum GiftState
{
    //可以领取
    show = 0,
    //已经领取
    getted,
    //全部完成
    complete,
    error = 3,
}

public enum SelleTorPayType
{
    // BQQ 暂时不支持.
    None = 0,
    PayWeChat = 1,
    PayAliPay = 2,
}

/// <summary>
/// 跳转工会里面的信息
/// </summary>
public enum GuildGoto
{
    /// <summary>
    /// 1 to 3 are unnamed. Values jump from GuildInfo 0 to GuildRent 4.
    /// </summary>
    GuildInfo = 0,  // 战队
    GuildRent = 4,  // 战队租卡
    GuildTask = 5,  // 战队任务
    GuildMatch = 6,  // 战队商店赛
    WorldBoss = 7,   // 世界boss界面.
}

/// <summary>
/// 战队联赛比赛阶段枚举.
/// </summary>
public enum GuildMatchStage
{
    GLSignUp = 1,
    GLPrepare = 2,
    GLFighting = 3,
    GLEnd = 4,
}
/// <summary>
/// 战队联赛排行榜类型.
/// </summary>
public enum GuildMatchesRankType
{
    Round = 1,
    Season = 2,
}

public enum GuildRandomNameType
{
    FirstName = 1,
    名字部分一 = 1,
    SecondName,
    名字部分二 = 2,
}

/// <summary>
/// 触发顶头球时的触发状态
/// </summary>
public enum HeadingTriggerType
{
    // 什么都没按
    None = 0,
    // 摇杆传球解危
    JoyPass = 1,
    // 摇杆解危防守
    JoyShoot = 2,
    // 0.12 秒门球解危
    GoalKick = 3,
    // 游戏技能封顶
    Skill = 4,
}
public enum HotspotLogType
{
    LadderTournamentLog = 0,//天梯赛
    TacticianLog = 1,//主教练
    TacticianLogCupMatch = 2,//主教练杯赛
}

public enum HotspotRankType
{
    LadderTournamentRank = 0,//天梯赛
    TacticianRank = 1,//主教练
    TacticianRankCup = 2,//主教练杯赛
    PVPArenaRank = 3,
}

public interface IBackBoard
{
    void back();
}
/// <summary>
/// The members are identical to IDFCDataEventListener, but the two are separate types. Implementing
/// one does not satisfy a parameter or cast of the other.
/// </summary>
public interface ICCDataEventListener
{
    void addEventListener(Action action);
    void removeEventListener(Action action);
    void clearEventListeners();
    void invokeEventListeners();
}

public interface ICCFixedUpdateDispatcher
{
    void AddFixedUpdateSource(ICCFixedUpdateSource source);
    void RemoveFixedUpdateSource(ICCFixedUpdateSource source);
}

public interface ICCFixedUpdateSource
{
    void CCFixedUpdate();
}

/// <summary>
/// Identical to IDFCShowHide, but the two are distinct interface types.
/// </summary>
public interface ICCShowHide
{
    void show();
    void hide();
}

public interface ICardAllData
{
    Card[] getCards();
    int allCardsLength();
    int currentCardsLength();
    ComposeEnum currentComposeId();
}
public interface ICardBagData
{
    Card[] getBagCards();
    Card[] getLocalCards();
    bool isRecruit();
    /// <summary>
    /// 0 代表正常 1 选人 2 rentCard 租卡
    /// </summary>
    /// <returns></returns>
    int isShow();
}

public interface ICareerMatchRankData
{
    CareerRankData[] getCareerRankDatas();
    string getTextInfoValue();
}

public interface IChatData
{
    RectTransform getCurrentRectTransform();
}

public interface IDFCDataEventListener
{
    void addEventListener(Action action);
    void removeEventListener(Action action);
    void clearEventListeners();
    void invokeEventListeners();
}

public interface IDFCEnergy
{
    void ShowEnergy();
}

public interface IDFCFixedUpdateDispatcher
{
    void AddFixedUpdateSource(IDFCFixedUpdateSource source);
    void RemoveFixedUpdateSource(IDFCFixedUpdateSource source);
}

/// <summary>
/// The method name matches ICCFixedUpdateSource. A class implementing both interfaces satisfies
/// both with a single public CCFixedUpdate method.
/// </summary>
public interface IDFCFixedUpdateSource
{
    void CCFixedUpdate();
}

public interface IDFCHotsPot
{
    void ShowHotspot();
}
public interface IDFCLineUp
{
    void loadItemInfo(int index);
    PRIVORALineUpType getLineUpType();
}
/// <summary>
/// A default argument on an interface member applies only when the call goes through the interface
/// type. A call through the implementing class uses that class's own default for fromServer.
/// </summary>
public interface IDFCRedPoint
{
    void ShowRedPoint(bool fromServer = false);
}
public interface IDFCShowHide
{
    void show();
    void hide();
}
public interface IGuildItemBagData
{
    /// <summary>
    /// 获取筛选后的所有道具
    /// </summary>
    Item[] getBagItems();

    /// <summary>
    /// 0 不可用 1可用
    /// </summary>
    int showSelect();
}
/// <summary>
/// Identical members to IGuildItemBagData, but a separate type. Code taking one does not accept the
/// other.
/// </summary>
public interface IItemBagData
{
    /// <summary>
    /// 获取筛选后的所有道具
    /// </summary>
    Item[] getBagItems();

    /// <summary>
    /// 0 不可用 1可用
    /// </summary>
    int showSelect();
}
public interface ILineupCardBagData
{
    Card[] getBenchCards();
    CardPostionMini getCardPostionMini();
    bool isRentCardTab();
}
public interface ITaskTypeData
{
    int getTaskTye();
}

public enum InheritType
{
    //普通传承
    normal = 1,
    //完美传承
    perfect = 2
}
/// <summary>
/// 道具的主类型
/// </summary>
public enum ItemGoodType
{
    /// <summary>
    /// Values are sparse and unordered: OptionalBox (103) is declared after Ticket (1000). No
    /// member is 0, so an unset field matches nothing.
    /// </summary>
    ExpPotion = 2,
    SweepTicket = 11,
    EnchantItem = 13,   // 附魔道具
    Jersey = 14,
    Scout = 15,
    DressingRoomKey = 16,  //更衣室钥匙
    inheritCoupom = 37,  //继承券
    SignPackage = 100,   //签到礼包
    FreeArmorExp = 101,  // 免费神装积分
    DrawLots = 102,
    ExchangeProps = 200, // 兑换道具
    Ticket = 1000,
    OptionalBox = 103,  // 可选择宝箱
}

public enum JoyState
{
    //未知
    Unknow,
    //传球
    Pass,
    //切人
    ChangeBaller,
    //射门
    Shoot,
    //拦截
    Intercept,
    //铲球
    Steal,
    // 技能
    Skill,
    // 摇杆一般传球
    JoystickPass,
    // 八方向传球
    EightDirection,
}

/// <summary>
/// 天梯赛战斗类型.
/// </summary>
public enum LadderBattleType
{
    //普通
    Ordinary = 0,
    //困难
    Difficult = 1,
    //疯狂
    Crazy = 2,
}

/// <summary>
/// 联赛聊天记录发送方
/// </summary>
public enum LeagueChatCS
{
    //客户端
    Client = 0,
    //服务器
    Server = 1,
}
/// <summary>
/// 联赛比赛状态
/// </summary>
public enum LeagueState
{
    //主队占优
    Home = 0,
    SELF_IS_HOME = 0,
    //客队占优
    Guest = 1
}

/// <summary>
/// 关卡类型
/// </summary>
public enum LevelType
{
    /// 普通关卡
    NormalLevel = 1,
    /// 精英关卡
    EliteLevel = 2,
    /// 门将ONLY
    OnlyMeno = 3,
}
public enum LineupMatchType
{
    None = 0,
    common = 0,
    Tactics = 1,
    Battle = 2,
    LadderBetsMatch = 3,
}
public enum LineupType
{
    None = 0, 
    US = 0,
    //排位赛类型，
    LineupWarmUpMatch = 1,
    //巅峰7000类型，
    LineupGoldenAwardsMatch = 2
}
/// <summary>
/// 客户端日志等级
/// </summary>
public enum LogLevel
{
    /// <summary>
    /// Apart from NONE, every level is a distinct power of two (1, 2, 4, 8, 16, 32). Levels can be
    /// OR-ed into a mask, for example WARNING | ERROR = 12, and they still compare in rising
    /// severity. The enum has no [Flags] attribute, so ToString on such a mask prints "12" rather
    /// than the names.
    /// </summary>
    NONE = 0,
    DEBUG = 1,
    INFO = 2,
    WARNING = 4,
    ERROR = 8,
    EXCEPT = 16,
    CRITICAL = 32
}
/// <summary>
/// 比赛类型
/// 只有退出比赛时需要使用。
/// </summary>
public enum MacthType
{
    /// 非比赛
    NoneMatch = 0,
    // PRIVORA 球队比赛类型  7
    Qualifying = 7,     //排位赛
    /// <summary>
    /// Only Qualifying has an explicit value. The rest count up from 7, so GuildMatch is 8,
    /// LadderTournament 13 and TacticsMasterCupSpeed 22. Inserting a member shifts every later
    /// value, and 1 to 6 are unnamed.
    /// </summary>
    GuildMatch,         //战队对战
    CupMatch,           //杯赛赛制
    GuildCupMatch,      //战队杯赛
    PKMatch,            //PK对决
    WorldBoss,          //世界BOSS
    LadderTournament,   //天梯赛
    SuperDrawCard,      //超级抽卡
    Pata,               //帕塔

    SnowBall, // 滚雪球活动的竞技场.
    DrawCard, // 彩蛋的竞技场
    TacticsMaster, //主教练
    RedPocketActive,//红包活动
    TacticsMasterCupMatch,//主教练杯赛赛制
    TacticsMasterSpeed,//主教练竞速赛
    TacticsMasterCupSpeed//主教练竞速赛杯赛赛制
}

public enum MailState
{
    //未查看状态
    New = 0,
    //已查看状态
    Read = 1,
    //已领取状态
    Reward = 2,
}

public enum MailType
{
    // 系统邮件
    System = 0,
    // 个人邮件
    Personal = 1,
    // 社团邮件
    Soicety = 2,
    // 加入社团邀请邮件.
    SoicityInvite = 3,
}

/// <summary>
/// Shares values 1 and 2 with MatchOutputItemType, while the two remain distinct types.
/// </summary>
public enum MatchDifficultyItemType
{
    WarmUpMatchDifficultyItem = 1,
    TrainingMatchDifficultyItem = 2,
}
public enum MatchOutputItemType
{
    WarmUpMatchOutputItem = 1,
    TrainingMatchOutputItem = 2,
}

/// <summary>
/// 比赛状态
/// </summary>
public enum MatchState
{
    /// 未知
    Unknow = 0,
    Init = 0,

    //未定义，等待服务器消息同步当前状态
    WaitingForRealState,
    //比赛开始时的状态
    Normal,   //开球(入场动画结束)

    //比赛初始化状态
    KickOff,       //开球
    //球进门状态
    Goal,          //进球
    EventGoal = 4,
    /// <summary>
    /// All MatchState values after Unknow are implicit, which makes AfterGoal 5 and Celebrate 6.
    /// Adding a state anywhere above shifts all of these numbers.
    /// </summary>
    AfterGoal,
    Celebrate,
    //犯规，声明警告状态
    Fouls,
    //犯规处罚状态
    Fouling,
    //手球
    LineHandBall,       //手球犯规点球(发任意球)
    //犯规后获得任意球状态
    FreeKick,     //任意球
    //开角球状态
    CornerKick,        //角球
    //角球补充，防守球员开始退场
    CornerKickNext,
    //点球状态，防守方球员要退场，只留守门员
    PenaltyKick,       //点球
    //球员打门球，让后卫开始回防状态
    GoalKick,        //球门球
    //发界外球状态，
    GoalThrow,        //界外球

    //暂停状态.
    Timeout,

    ///训练比赛状态.
    PreStart,  // 开始比赛开始动画.
    /// <summary>
    /// KickStart is 18, HalfTime 19 and PVP_Wait 20. The guide states then run from
    /// TrainGameBeforeStart 21 to TrainLongPassBall 25.
    /// </summary>
    KickStart,  //开球状态.
    HalfTime,  // 半场暂停.
    PVP_Wait,  // 开球等待
    // 新手引导状态.
    TrainGameBeforeStart,  // 开球状态.
    TrainGame2PersonPass,  // 出球状态.
    CoreGame = 22,
    TrainGame3PersonPass,  // 寻找机会状态.
    TrainGameDownPassCenter,  // 中路推进.
    TrainLongPassBall, //  长传球过程
}

/// PRIVORA 的比赛状态类型.
public enum MatchTimeState
{
    Unstarted,
    FirstHalf,
    SecondHalf,
    ExtraFirstHalf,
    ExtraSecondHalf,
    SpotKickTime,
    TrainHuangMaTime,
    TrainBaSaTime,
    HuangMaTime,
    BaSaTime,
    MatchEnd,
}

/// <summary>
/// 比赛类型 
/// </summary>
public enum MatchType
{
    /// 未定义
    None = 0,
    /// 职业生涯
    Carrer = 1,
    /// 火龙训练
    Train = 2,
    /// 排位赛
    Warmup = 3,
    /// 挑战
    Challenge = 4,
    /// 精英生涯
    EliteCarrer = 5,
    /// 竞技场
    Arena = 6,
    /// 育成杯
    YoungCup = 7,
    /// 巅峰7000
    Topspeed = 8,
    MatchType_Topspeed = 8,
    /// 新手引导
    Guide = 9,
    /// PVP ,
    PVP = 10,
    /// 冠军赏金赛
    GoldenAwards = 11,
    /// 联赛
    League = 12,
    /// 好友约战
    FriendChallenge = 13,
    /// 修行赛
    Qualifying = 14,
    // 公会对战.
    GuildBattle = 15,
    /// 杯赛赛制训练赛
    CupRacePreliminary = 16,
    /// 杯赛赛制正式赛
    CupRaceRound = 17,
    /// 战队杯训练赛
    GuildCupRacePreliminary = 18,
    /// 战队杯正式赛
    GuildCupRaceRound = 19,
    /// PK对决
    PKMatch = 20,
    /// 战队世界BOSS
    GuildWorldBoss = 21,
    /// 天梯赛
    LadderTournament = 22,
    /// 帕塔
    Pata = 23,
    /// 主教练.
    Tactician = 24,
    FootballShow = 25,
    CityMatch = 26,
}

/// <summary>
/// Same names and values as PRIVORAMyInputType, so an int cast between the two keeps the meaning. This
/// holds for the other duplicated pairs below too, though not for MatchType and PRIVORAMatchType.
/// </summary>
public enum MyInputType
{
    Diamond = 0,
    PacketNumber = 1,
}
/// <summary>
/// 神装位置枚举
/// Card -> 球员界面进入，FreeArmor ->神装界面进入.
/// </summary>
public enum OpenFreeArmorInfoPos
{
    Card = 0,
    FreeArmor = 1,
}
public enum OpenLineUpType
{
    LineUp = 0,
    Rank = 1,
}
/// <summary>
/// Login and registration steps run 0 to 14. The activation entries live in a separate range at 100
/// and 101.
/// </summary>
public enum OperateType
{
    /// 打开平台Center
    Open = 0,
    /// 退出平台Center
    Quit = 1,
    /// 发送验证码短信
    SendSMS = 2,
    /// 使用手机收到的验证码登录
    LoginPhone = 3,
    /// 进入注册界面
    EnterRegister = 4,
    /// 从注册界面注册
    Register = 5,
    /// 放弃注册
    CancelRegister = 6,
    /// 进入身份认证界面
    IDCard = 7,
    /// 放弃认证
    CancelIDCard = 8,
    /// 进入微信登录
    EnterWeChat = 9,
    /// 进入账号登录
    EnterPhoneOrAccount = 10,
    /// 使用账号密码登录
    LoginAccountPassword = 11,
    /// 切换账号登录
    ChangeAccount = 12,
    /// 进入游戏
    EnterGame = 13,
    /// 返回游戏首页
    ReturnToHome = 14,
    /// ASA的激活
    ASAActivate = 100,
    /// ASA的激活老方案
    ASAActivateOld = 101,
}
/// <summary>
/// 绘制的文本的类型
/// </summary>
public enum OutComeType
{
    /// 未定义
    Undefined = 0,
    /// 界面小
    CareerSmall,
    /// 界面大
    HardCareerSmall,
    /// 普通文本
    Text,
}
public enum PKMatchType
{
    None = 0,
    Battle = 1,
    AlreadyBattle = 2,
    PassiveBattle = 3,
    AgreeBattle = 4,
}
public enum PageState
{
    league = 1,
    myteam = 2,
    match = 3,
}
/// <summary>
/// Values 0 to 12 equal PRIVORAPassType member for member. PassType has nothing for 13
/// (PRIVORAScalpelSkillAI) or 14 (FreeKickGround), so casting those from PRIVORAPassType gives unnamed
/// values.
/// </summary>
public enum PassType
{
    Normal = 0,
    LineHand = 1,
    Corner = 2,
    GoalKick = 3,
    HeadPass = 4,
    HighBall,
    LongBallSkillAI,
    HeadDuel,
    RestrictedArea,
    PassToGoalArea,
    PassTo10M,
    GodSeeGroundPass,
    GodSeeGroundPassInGoalArea,
}

/// <summary>
/// 玩家当前的状态
/// </summary>
public enum PlayMainActorState
{
    Normal = 0,
    GuideBeforeActor = 1,
    GuideAfterActor = 2,
    GuidePlayActorNow = 3,
    FirstEneter = 4,
}
/// <summary>
/// Matches PRIVORAPlayMode by value (1, 2, 3), although the first member is named PRIVORAAutoPlay there.
/// Neither enum names 0, so default is not a play mode.
/// </summary>
public enum PlayMode
{
    AutoPlay = 1,
    HalfAutoPlay,
    HandPlay,
}
public enum PracticeLevel
{
    low = 1,
    mid,
    hight
}
public enum PriceType
{
    None = 0,
    Money = 1,
    Diamond = 2,
}

/// <summary>
/// TYPEn is n + 10, running 11 to 20. 7 to 10 are unnamed.
/// </summary>
public enum ProfileType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    WEIXIN = 6,
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20,
}
public enum RandomNameType
{
    Hometown = 1,
    Club = 2,
}
