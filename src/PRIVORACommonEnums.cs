using UnityEngine.EventSystems;

public enum PRIVORADirectionOfAttack
{
    // 从左往右
    FromLeftToRight,
    // 从右往左
    FromRightToLeft,
}

// 八方位
public enum PRIVORAEightDirections
{
    /// <summary>
    /// Values run from 0 in declaration order, so inserting a member shifts every later value and
    /// any stored int then names a different direction.
    /// </summary>
    DirectionUp = 0,
    DirectionDown,
    DirectionLeft,
    DirectionRight,
    DirectionLeftUp,
    DirectionRightUp,
    DirectionLeftDown,
    DirectionRightDown,
}

/// <summary>
/// Values are explicit and sparse, with 4, 19, 20, 28, 35, 37 and 38 unused. A new member needs a
/// free number, and renumbering changes what any stored int means. default(PRIVORAClassType) is Common
/// (0), not Undefined (-99).
/// </summary>
public enum PRIVORAClassType
{
    Undefined = -99,
    Common = 0,
    Money = 1,
    PopularityNumbers = 2,
    PVPScore = 3,
    Diamond = 5,
    Energy = 6,
    ClubExp = 7,
    SocietyCount = 8,
    SocietySum = 9,
    ExpeditionMoney = 10,
    SocietyLeaguePoints = 11,
    SocietyReputationPoints = 12,
    SocietyMoney = 13,
    LeagueCount = 14,
    GoldenAwardsCount = 15,
    VIPExp = 16,
    TacticsMoney = 17,
    QualifyScore = 18,
    Card = 21,
    PRIVORAConsumeItem = 22,
    HonorCup = 23,
    Badge = 24,
    Jersey = 25,
    SecretaryCloth = 26,
    PRIVORACoach = 27,
    PRIVORAConsumeItemDebris = 29,
    PRIVORACardSoulStone = 30,
    PRIVORAArmor = 31,
    PRIVORAArmorDebris = 32,
    PRIVORADesignScroll = 33,
    PRIVORADesignScrollDebris = 34,
    PRIVORAFetterLevelUpDebris = 36,
    PRIVORAFreeArmor = 39,
    DoubleScore = 40,
    FreeArmorMaterial = 41,
    PRIVORAFreeArmorDebris = 42,
    Border = 43,
    CardToCardSoulStone = 99,
    NewItemColor = 100,
    DebrisColor = 101,
    Currency = 102,
    SocietyTaskColor = 103,
    GuildStar = 104,
    CareerBig = 201,
    CardCountry = 202,
    ClubAvatar = 203,
    TrainingMatchAvatar = 301,
    WarmUpMatchAvatar = 302,
    Skill = 303,
    ResetLevel = 401,
    PRIVORACoreGameArmor = 402,
    PRIVORACoreGameSkillBook = 403,
    PRIVORACoreGameProp = 404,
    PRIVORACoreGameMatchCurrency = 405,
    PRIVORACoreGameCardPositionProperty = 406,
    /// <summary>
    /// TaskJifen sits at 1000, well above every other class range.
    /// </summary>
    TaskJifen = 1000,
}

/// <summary>
/// There is no member for 0, so default(PRIVORATaskType) is an unnamed value.
/// </summary>
public enum PRIVORATaskType
{
    DailyTask = 1,
    WeekTask = 2,
    DAILY = 2,
    Achievement = 3,
    PlayerAchievement = 4,
    InternationalCompetitionChallenges = 5,
    InternationalCompetitionPlaintiffAchievement = 6,
    InternationalCompetitionChasingIdolAchievement = 7
}

/// <summary>
/// 比赛的AI执行状态
/// </summary>
public enum DFCAIExecuteState {
    // 等待执行
    Waiting = 0,
    // 准备展示动作
    ReadyForDisplay,
    // 准备执行
    ReadyForExecuting,
    // 执行中
    Executing,
    // 全部结束
    AllOver,
}

/// <summary>
/// AI的类型
/// </summary>
public enum DFCAIType
{
    /// <summary>
    /// Implicit values run from Basis = 0 to ActivateExe = 6 in declaration order.
    /// </summary>
    Basis,
    Passive,
    Initiative,
    Joystick,
    HalfJoystick,
    Extend,
    ActivateExe
}

/// <summary>
/// Values are explicit and run from 0 to 25 without gaps. A new state should take 26 or higher.
/// </summary>
public enum PRIVORAMatchState
{
    // 未知
    Unknow = 0,
    NotStart = 0,
    None = 0,
    WaitingForRealState = 1,
    // 正常进行
    Normal = 2,
    KickOff = 3,
    Goal = 4,
    AfterGoal = 5,
    // 进球庆祝
    Celebrate = 6,
    Fouls = 7,
    Fouling = 8,
    LineHandBall = 9,
    FreeKick = 10,
    CornerKick = 11,
    CornerKickNext = 12,
    PenaltyKick = 13,
    GoalKick = 14,
    GoalThrow = 15,

    Timeout = 16,
    PreStart = 17,
    KickStart = 18,    // 开始阶段
    // 半场休息
    HalfTime = 19,
    PVP_Wait = 20,

    // 训练比赛开始前
    TrainGameBeforeStart = 21,
    // 训练比赛
    TrainGame2PersonPass = 22,
    TrainGame3PersonPass = 23,
    TrainGameDownPassCenter = 24,
    TrainLongPassBall = 25,
    // Shooting drill.
    TrainGameShootFootBall = 26,
}

/// <summary>
/// 政策类型
/// </summary>
public enum PRIVORADrawCardType
{
    // 常规抽取卡牌
    Normal = 1,
    // 免费且限时
    TimeLimited = 2,
    // 道具自带政策
    HasItems = 3,
    // 引导专用
    Guide = 4,
    // 固定时间
    FixTime = 5,
    // 七天乐的每日普通签名
    SevenDaysEveryDay = 6,
    // 球员羁绊升级时的抽卡
    FetterLevelUp = 10,
    // 球员的卡组
    CardGroup = 11,
    // 大转盘的抽奖
    Turntable = 12
}

/// <summary>
/// 根据抽取卡牌大类型
/// </summary>
public enum PRIVORADrawCardIsDoubleShow
{
    NotDoubleShow = 0,
    DoubleShow = 1,
}

/// 防守区域
public enum PRIVORADefenseArea
{
    // 小范围
    Small = 1,
    // 中范围
    Middle,
    // 大范围
    Big
}

/// <summary>
/// Values 1 to 5, 12 and 13 are unused. The numbers are explicit, so they do not follow declaration
/// order.
/// </summary>
public enum PRIVORAMacthHotsType
{
    NoneMatch = 0, //无
    QualifyingUnlimitedFire = 6, //无限火力模式
    QualifyingDouble = 7, //友谊赛双倍积分
    Society = 8,  //俱乐部赛双倍科研点
    CupMatch = 9, //杯赛双倍奖杯币+积分
    QualifyingSpeedRace = 10, //快速竞技双倍声望
    QualifyingRichMatch = 11, //经济赛双倍金币
    SuperDrawCard = 14, //高额政策双倍奖杯币，可直接购买政策
    QualifyingFriendly = 15, //无友谊赛商店16小时开放时间,双倍熟悉度
    SocietyWar = 16, //社团战混合区域联赛政策
    SnatchPoints = 17, //社别夺分赛
    ClimbTower = 18, //试炼之塔
    OneOnOne = 19, //1vs1新活动功能
    Exchange = 20,
}

/// <summary>
/// 抽卡的大表中的表实体类型
/// </summary>
public enum PRIVORADrawLotsPropertyEffectType
{
    NotLimited = 0,
    Country = 1,
    Club = 2,
    CardPosition = 3,
    CardId = 4,
}

/// <summary>
/// 政策大表中的表实体类型
/// </summary>
public enum PRIVORAFormationPropertyEffectType
{
    NotLimited = 0,
    Country = 1,
    Club = 2,
    CardPosition = 3,
    CardId = 4,
    /// <summary>
    /// FormationPosition has no explicit value, so it takes 5, one after CardId = 4.
    /// </summary>
    FormationPosition,
}

/// <summary>
/// 游戏的比赛类型种类
/// </summary>
public enum PRIVORAGameMatchType
{
    /// <summary>
    /// FetterGuide (9998) and Novice (9999) sit far outside the normal range and match the same
    /// numbers in PRIVORALineupMatchType.
    /// </summary>
    None = 0,
    // 排位赛
    Qualify = 1,
    // 杯赛
    Cup = 2,
    // 社团赛
    Society = 3,
    // 训练赛(移除)
    Practice = 4,
    Cup3 = 5,
    Friendly = 6,//友谊赛
    DoubleRow = 7,//双排赛
    //双代付英雄挑战赛（塔位置开放赛)
    Tower = 8,
    //[废弃类型]
    CupDoubleRow = 9,
    City = 10,
    //1vs1荣耀王座
    OneOnOne = 11,
    PractisePVE = 12,

    //特殊值
    FetterGuide = 9998,
    Novice = 9999,
}

public enum PRIVORAChampionType
{
    None = 0,
    SocietyLeagueMatch = 8,//社团联赛
    CupMatch = 9,//杯赛
    SocietyCupMatch = 10, //社团杯赛
}

///<summary>
///联动卡组开启状态
///0：非开启时期
///1：春节开启状态
///2：圣诞节开启状态
///3：元旦节开启状态
///</summary>
public enum PRIVORAFestivalOpenState
{
    /// <summary>
    /// SpringFestival, Christmas and NewYearsDay take 1, 2 and 3 implicitly, which matches the list
    /// in the summary. Reordering them breaks that match. default(PRIVORAFestivalOpenState) is Common,
    /// not Undefined.
    /// </summary>
    Undefined = -99,
    Common = 0,
    SpringFestival,
    Christmas,
    NewYearsDay,
}

public enum PRIVORALevelType
{
    /// <summary>
    /// EliteLevel and OnlyMeno take 2 and 3 implicitly.
    /// </summary>
    NormalLevel = 1,    //关卡(将领)
    EliteLevel,         //精英(将领)
    OnlyMeno     //仅金币挑战
}

public enum PRIVORALocalizeType
{
    UI = 1,//文字 UI表
    MatchUI = 2,//游戏文字
    TechnicalTerm = 3,//技术名词
    TipUI = 4,//联网提示文字
}

/// <summary>
/// 游戏结果类型
/// </summary>
public enum PRIVORAGameResult
{
    /// <summary>
    /// Each TopSpeed result is its base result plus 4, for example Lose 1 becomes TopSpeedLose 5
    /// and Over3ScoreWin 4 becomes 8. TopSpeedEndWin (9) has no base counterpart. There is no
    /// member for 0.
    /// </summary>
    Lose = 1, //输球
    Drew = 2, //平局
    Win = 3, //赢球
    Over3ScoreWin = 4, //净胜3球
    // 加速模式
    TopSpeedLose = 5,
    TopSpeedDrew = 6,
    TopSpeedWin = 7,
    TopSpeedOver3ScoreWin = 8,
    // 只有加速模式完成才会有这个值
    TopSpeedEndWin = 9,
}

/// <summary>
/// 战斗结果展示界面种类<br>
/// 这个种类决定导航按钮（领奖励，重新进行等等）的逻辑
/// </summary>
public enum PRIVORABattleResultShowType
{
    // 竞技阶梯赛的结果
    LadderTournamentResult = 0,
    // 竞技场战术家模式的结果
    TacticianResult = 1,
}

/// <summary>
/// 游戏序章状态
/// </summary>  
public enum PRIVORAGuideStateType
{
    /// <summary>
    /// Values rise with declaration order but skip freely and cluster by range (1000s, 1100s,
    /// 1400s, 10300s, 10400s). A new step must pick an unused number inside its range.
    /// </summary>
    GuideName = 1,//引导取名
    GuideBadge = 10,//引导勋章
    GuideCloth = 20,//引导设置战袍
    GuideSpeakToCoach = 100,//引导聊天到教练
    Guide100 = 100,
    GuideClickCoachBtn = 200,//引导点击教练按钮
    Guide200 = 200,
    GuideMainCoachSpeak = 201,//引导主教练讲话
    Guide201 = 201,
    GuideClickMainCoach = 202,//引导点击主教练
    Guide202 = 202,
    GuideAssistantCoachSpeak = 203,//引导副教练讲话
    Guide203 = 203,
    GuideClickAssistantCoach = 205,//引导点击副教练
    Guide205 = 205,
    Guide206 = 206,
    GuideClickCoachBack = 207,//引导点击闪现
    Guide207 = 207,
    GuideSpeakToQualify = 300,//引导聊天到排位赛
    Guide300 = 300,
    Guide303 = 303,
    GuideBuyCardMX = 304,//引导购买球员马希
    Guide400 = 400,
    Guide500 = 500,
    Guide504 = 504,
    GuideQualify1Match = 506,//引导打第一场排位赛
    Guide506 = 506,
    GuideQualify1MatchTapCoachSkill509 = 509,//引导排位赛开始之前告诉玩家可点击教练技能（无球）
    GuideQualify1MatchTapCoachSkill510 = 510,//引导排位赛开始之前告诉玩家可点击教练技能（控球）
    Guide600 = 600,
    Guide800 = 800,
    Guide802 = 802,
    Guide805 = 805,
    Guide900 = 900,
    Guide903 = 903,
    Guide1000 = 1000,//引导10
    Guide1001 = 1001,//引导11
    Guide1002 = 1002,//引导12
    Guide1003 = 1003,//引导13
    Guide1010 = 1010,//14
    Guide1011 = 1011,//15
    Guide1012 = 1012,//16
    Guide1013 = 1013,//聊天
    Guide1014 = 1014,//购买卡
    Guide1015 = 1015,//点击购买
    Guide1100 = 1100,//高光回忆战斗引导
    Guide1101 = 1101,//高光回忆战斗引导
    Guide1102 = 1102,//高光回忆战斗引导
    Guide1103 = 1103,//高光回忆战斗引导
    Guide1104 = 1104,//高光回忆战斗引导
    Guide1105 = 1105,//高光回忆战斗引导
    Guide1106 = 1106,//适配 高光时刻战斗 之主客队属性对比；
    Guide1107 = 1107,//适配 高光时刻战斗 之解读对方AI；
    Guide1108 = 1108,//适配 高光时刻战斗 之教练技能；
    Guide1200 = 1200,
    Guide1300 = 1300,
    GuideSpeakCloseWeakGuidance = 1400,//弱引导关闭站裁讲话
    Guide1400 = 1400,
    GuideClickBtnSet = 1401,//弱引导点击设置
    GuideClickBtnFuntionWeakGuidance = 1402,//弱引导点击功能
    Guide1402 = 1402,
    Guide10100 = 10100,
    Guide10200 = 10200,
    Guide10202 = 10202,
    Guide10203 = 10203,
    Guide10204 = 10204,
    Guide10206 = 10206,
    Guide10207 = 10207,
    GuideSpeakToFetter = 10300,//聊天到羁绊
    Guide10300 = 10300,
    GuideClickBtnStrategy = 10301,//点击战术
    Guide10301 = 10301,
    GuideClickBtnCardAll = 10302,//点击球员图鉴
    GuideClickBtnFetter = 10303,//点击羁绊
    GuideFetterSpeak = 10304,//引导页羁绊-杰卡斯讲话
    Guide10304 = 10304,
    GuideFetter10400 = 10400,//HT象征图标指引
    GuideFetter10401 = 10401,//马希象征图标指引
    GuideFetter10402 = 10402,//凯恩象征图标指引
    GuideFetter10403 = 10403,//HT象征点击
    GuideFetter10404 = 10404,//切换位置
    GuideFetter10405 = 10405,//点击球员图鉴页
    GuideFetter10406 = 10406,//搜索马希
    GuideFetter10407 = 10407,//点击马希羁绊
    GuideFetter10408 = 10408,//马希进阶图标指引
    GuideFetter10409 = 10409,//点击马希进阶图标
    GuideFetter10410 = 10410,//搜索HT
    GuideFetter10411 = 10411,//点击HT羁绊
    GuideFetter10412 = 10412,//马希抽卡
    GuideFetter10413 = 10413,//点击抽卡
    GuideFetter10414 = 10414,//马希获取
    GuideFetter10415 = 10415,//点击空白
    GuideFetter10416 = 10416,//马希获取二段
    GuideFetter10417 = 10417,//搜索凯恩
    GuideFetter10418 = 10418,//点击凯恩进阶
    GuideFetter10419 = 10419,//结束
}

/// <summary>
/// Values are sparse (0, 1, 3, 12, 13, 18), so they cannot serve as array indices.
/// </summary>
public enum PRIVORAGuideTipType
{
    None = 0,                    //什么都没有
    UpToArea = 1,                  //给上区域加提示       
    SellCard = 3,                //出售卡的引导
    PosWrong = 12,                //卡牌ui引导卡牌位置错误
    TacticsWrong = 13,             //卡牌ui引导战术没装备
    ArmorWrong = 18,               //卡牌ui引导护甲没装备           
    FIFAAttacking = 19,
    FIFADefense = 20,
}

public enum PRIVORAGuideTipBgType
{
    Top = 1,                   //上方
    Left = 2,                  //左方
    Right = 3,                  //右方
}

/// <summary>
/// 公会内部任务的跳转
/// </summary>
public enum PRIVORAGuildGoto
{
    GuildInfo = 0,             //公会信息页
    GuildRent = 4,             //公会借用
    GuildTask = 5,             //公会任务
    GuildLeague = 6,           //公会联赛
}

/// <summary>
/// 公会活动的阶段
/// </summary>
public enum PRIVORAGuildMatchStage
{
    /// <summary>
    /// GLPrepare, GLFighting and GLEnd take 2, 3 and 4 implicitly.
    /// </summary>
    GLSignUp = 1,            // 报名(无)
    GLPrepare,               // 准备
    GLFighting,              // 进行中
    GLEnd                    // 活动结束(无)
}

/// <summary>
/// 联赛的排名类型(本赛季、本轮)
/// </summary>
public enum PRIVORAGuildMatchesRankType
{
    Round = 1,
    Season = 2
}

/// <summary>
/// 教练技能触发的种类
/// </summary>
public enum PRIVORAHeadingTriggerType
{
    /// <summary>
    /// None is the implicit 0, so default(PRIVORAHeadingTriggerType) is None.
    /// </summary>
    None,
    JoyPass,
    JoyShoot,
    GoalKick,
    Skill
}

///<summary>
///对局聊天的种类
///</summary>
public enum PRIVORAChatType
{
    //文字聊天
    Text = 0,
    //红包
    RedPacket,
    //社团招募
    SocietyRecruit,
    //社团赛11招募
    SocietyMatch,
    //表情
    Emoji,
    //双排赛
    DoubleRow,
    //城市赛
    City,
    //跨服赛
    Qualifying,
    //空
    None,
    AllPeopleSystem = 9,
}

/// <summary>
/// 卡牌总信息的页签的种类
/// </summary>
public enum PRIVORACardAllChannel
{
    ToggleCard = 0,
    ToggleArmor = 1,
    ToggleProp = 2,
    ToggleSkillBook = 3,
    ToggleCoachSkill = 4,
    ToggleFetter = 5
}

/// <summary>
/// 卡牌总信息的三个功能页签中的第三个道具（2020/12/24的UI改版）
/// </summary>
public enum PRIVORACardCoreItem
{
    /// <summary>
    /// SkillBook takes 3, right after the three armor slots 0 to 2.
    /// </summary>
    Armor1 = 0,
    Armor2 = 1,
    Armor3 = 2,
    SkillBook = 3
}

/// <summary>
/// 教练技能状态
/// </summary>
public enum PRIVORACoachSkillState
{
    //禁用
    Forbit,
    //准备中
    WaitingForKickStart,
    //技能cd中
    WaitingForSkillCD,
    //可用
    Ready,
    //已使用（球员射门时将所有教练技能进度置为“已使用”）
    Done,
    None = 5,
}

/// <summary>
/// 教练类型
/// </summary>
public enum PRIVORACoachItemType
{
    // 主教练
    ChiefCoach = 0,
    // 副教练
    AssistantCoach = 1,
    // 租借
    RentCoach = 2,
    /// <summary>
    /// NormalCoach (3) follows RentCoach (2).
    /// </summary>
    NormalCoach = 3,
}

/// <summary>
/// 教练品质白蓝紫金钻
/// </summary>
public enum PRIVORACoachQuality
{
    /// <summary>
    /// The values 3 to 7 span the same numbers as PRIVORAItemQuality Blue to God. There is no member
    /// for 0.
    /// </summary>
    D = 3,
    C = 4,
    B = 5,
    A = 6,
    S = 7,
}

/// <summary>
/// 教练提示状态
/// </summary>
public enum PRIVORACoachTipType
{
    None,
    // 正常
    Normal,
    // 重复
    Repeat
}

/// <summary>
/// 公会随机名字种类（姓、名）
/// </summary>
public enum PRIVORAGuildRandomNameType
{
    //名
    FirstName = 1,
    //姓
    SecondName = 2
}

/// <summary>
/// Declaration order is the reverse of value order (Month 9, Season 8, Year 7). Enum.GetValues
/// sorts by value, so it returns Year first.
/// </summary>
public enum PRIVORACupMatchChampionsType
{
    None = 0,
    Month = 9,//月赛金币赛
    Season = 8,//季赛
    Year = 7,//年赛
}
/// <summary>
/// 推荐充值界面中充值种类
/// </summary>
public enum PRIVORAExchangeType
{
    Diamond = 1,
    GoldCard = 2
}

/// <summary>
/// 小球相关事件类型
/// </summary>
public enum PRIVORABallerChangeType
{

    /// <summary>
    /// 正常
    /// </summary>
    Normal = 0,

    /// <summary>
    /// 切换小球
    /// </summary>
    ChangeIndex = 1,

    /// <summary>
    ///  新建单位
    /// </summary>
    NewOne = 2,

}

#region 钻石消耗
/// <summary>
/// 钻石消耗种类
/// </summary>
public enum PRIVORADiamondConsumeType
{
    //英雄之路体力购买
    ExchangeEnergy = 3,
    //英雄之路金币购买
    ExchangeMoney = 4,
    //重置精英之路次数
    ResetEliteCarrerTimes = 5,
}
#endregion

#region 球拍邀请相关枚举
/// <summary>
/// 朋友类型
/// </summary>
public enum PRIVORAFriendType
{
    //好友
    Friend = 1,
    //陌生人
    Stranger = 2,
}

/// <summary>
/// 友谊赛状态枚举
/// </summary>
public enum PRIVORAFrienflyMatchStage
{
    //准备
    Ready = 1,
    //阵容准备
    SignUp = 2,
    //比赛中
    Match = 3,
    //活动结束
    End = 4,
}
#endregion
#region 静态历史3v3特殊参数枚举

/// <summary>
/// Values are explicit and consecutive from 1 to 7. 0 is unnamed.
/// </summary>
public enum DFCFIFAAbilityEnum
{
    //业余
    Amateur = 1,
    //正式
    Normal = 2,
    //新星
    Star = 3,
    //大师
    Master = 4,
    //传奇
    Legend = 5,
    //钻石卡
    DiamondCard = 6,
    //神话卡
    GodCard = 7,
}
#endregion

#region 关卡类型

/// <summary>
/// Values 1 to 15 are consecutive, and then streamerEffects jumps to 101.
/// </summary>
public enum DFCFXPositionType
{
    currentPosition = 1,
    leftFootTransform = 2,
    leftHandTransform = 3,
    leftLowLegTranform = 4,
    rightHandTransform = 5,
    rightFootTransform = 6,
    rightLowLegTranform = 7,
    bothFootTransform = 8,
    bothHandTransform = 9,
    bothLowLegTransform = 10,
    headTranform = 11,
    bodyTranform = 12,
    pelvis = 13,
    mouth = 14,
    NONO = 15,
    streamerEffects = 101,
}

//DFC任务类型的判定依据
public interface DFCITaskTypeData
{
    //DFC任务类型枚举
    int getTaskTye();
}

#endregion

#region AI

// AI条目的种类
public enum DFCAIItemType
{
    Unkonow = 0,
    PRIVORATactics = 1,
    PRIVORABallerAICondition = 2,
    PRIVORASingleAI = 3,
}

// AI的优先级
public enum DFCAIPriority
{
    /// <summary>
    /// A larger value means a higher priority, from Low = 0 up to Immediately = 6.
    /// </summary>
    Low = 0,
    Medium = 1,
    High = 2,
    Higher = 3,
    Higheset = 4,
    HighesetHigher = 5,
    Immediately = 6,
}

#endregion

#region 活动

public enum PRIVORAActiveState
{
    recharge = 0,
    none = 0,
    readyGet = 0,
    undone = 0,
    uncomplete = 0,
    irreceivable = 0,
    doing = 0,
    getted = 1,
    complete = 2,
    over = 3,
    blueVip = 3,
    specialBlueVip = 4,
    yearBlueVip = 5,
}

/// <summary>
/// Declaration order does not follow value order: members 7 to 22 come after LanternRiddles = 1000.
/// Enum.GetValues returns them sorted by value. 13, 14 and 27 are unused.
/// </summary>
public enum PRIVORAActiveType
{
    None = 0,
    Null = 0,
    FirstRecharge = 1,
    EveryDayRecharge = 2,
    SevenDayRecharge = 3,
    AccumulatedRecharge = 4,
    AccumulatedCost = 5,
    AccumulatedLevelUp = 6,
    GrowthFund = 10,
    LevelRankReward = 11,
    FirstRecharge648 = 20,
    TurntableFixed = 23,
    TurntableBestOpen = 24,
    TurntableSequenceChange = 25,
    LevelRecharge = 26,
    HighShopping = 28,
    TurntableHotspot = 29,
    DrawLots = 30,
    QQHallNovice = 61,
    QQHallUpgrade = 62,
    QQHallEveryDay = 63,
    BlueVipNovice = 64,
    BlueVipUpgrade = 65,
    BlueVipEveryDay = 66,
    EveryDaySign = 67,
    Pentagram = 68,
    SevenDaySign = 69,
    LanternRiddles = 1000,
    LeagueHome = 7,
    StrengthAward = 8,
    GoldCardOutAward = 9,
    DiscountedScount = 12,
    BuySoulStoneBox = 15,
    ExchangeGoods = 16,
    LoginAward = 17,
    GoldenPig = 18,
    ChangeDress = 19,
    DoubleDallDown = 21,
    GoldenDrop = 22,
}

// 答题种类
public enum PRIVORAAnswerType
{
    Normal = 1,
    LanternRiddles = 2,
}

#endregion

/// <summary>
/// There are two bands: 1 to 3 for the ready steps, and from 100 for the start and end steps. A new
/// ready step fits between them.
/// </summary>
public enum PRIVORAAnimationEventState
{
    NotSet = 0,
    Ready = 1,
    ReadyNext2 = 2,
    ReadyNext3 = 3,
    Start = 100,
    RealStart = 101,
    RealStartEnd = 102,
    End = 103,
}

public enum PRIVORAArenaMatchLogState
{
    Lose = 0,
    Win = 1,
    Draw = 2,
}

public enum PRIVORAAssistantMemoPosition
{
    Main = 0,
    Center = 0,
    Left = 1,
    Right = 2,
}

public enum PRIVORAAssistantPropertyEffectType
{
    NotLimited = 0,
    Country = 1,
    Club = 2,
    CardPosition = 3,
    CardId = 4,
}

// 属性数值种类
public enum PRIVORAAttributeType
{
    Value = 0,
    Normal = 0,
    Percent = 1,
}

// 背包道具种类
public enum PRIVORABagItemType
{
    PRIVORAItemBagItem = 1,
    PRIVORADebrisBagItem = 2,
}

// 弹幕种类
public enum PRIVORABarrageType
{
    CupMatch = 0,
    Chat = 0,
    Currency = 1,
}

// 绑定种类
public enum PRIVORABindingType
{
    Account = 1,
    Phone = 2,
    Change = 3,
}

public enum PRIVORABloodChangeType
{
    DECREASE = 0,
    EXTRADECREASE = 1,
    ADD = 2,
}

public enum PRIVORABuffType
{
    Formation = 1,
    Guild = 2,
}

#region 卡牌

/// <summary>
/// Undefined is -1, so default(PRIVORACardAllAwardState) is Waiting, not Undefined.
/// </summary>
public enum PRIVORACardAllAwardState
{
    Undefined = -1,
    Waiting = 0,
    CanGet = 1,
    Gotten = 2,
}

public enum PRIVORACardAttackDir
{
    C = 0,
    L = 1,
    R = 2,
}

public enum PRIVORACardJerseyType
{
    club = 1,
    country = 2,
}

// 卡牌位置
public enum PRIVORACardPostion
{
    none = 0,
    nobody = 0,
    GK = 1,
    LB = 2,
    CB = 3,
    RB = 4,
    CDM = 5,
    CM = 6,
    LM = 7,
    RM = 8,
    CAM = 9,
    LW = 10,
    ST = 11,
    RW = 12,
}

// 卡牌位置（大类）
public enum PRIVORACardPostionMini
{
    /// <summary>
    /// These numbers do not line up with PRIVORACardPostion, where GK is 1 and ST is 11. Map between
    /// the two by member, not by casting.
    /// </summary>
    ST = 1,
    M = 2,
    B = 3,
    GK = 4,
}

// 卡牌筛选种类
public enum PRIVORACardScreeType
{
    Name = 0,
    Country = 1,
    Club = 2,
    Postion = 3,
}

public enum PRIVORACareerTopType
{
    Fast = 1,
    HightGoal = 2,
    LowStrength = 3,
}

/// <summary>
/// 13 is unused, and None is 99.
/// </summary>
public enum PRIVORAComposeEnum
{
    FaGuo = 1,
    XiBanYa = 2,
    BaXi = 3,
    ManCheng = 4,
    HongMo = 5,
    HongJun = 6,
    LanJun = 7,
    MaJing = 8,
    YouWen = 9,
    YinHe = 10,
    YuZhou = 11,
    Italia = 12,
    Liwupu = 14,
    BaiHe = 15,
    God = 16,
    HongHei = 17,
    None = 99,
}

#endregion

#region 聊天

public enum PRIVORAChannelOn
{
    Off = 0,
    On = 1,
}

// 聊天频道
public enum PRIVORAChatChannel
{
    /// <summary>
    /// 11 is unused, and None takes 13. The numbering differs from ChatChannel, so ints must not be
    /// cast between the two.
    /// </summary>
    World = 0,
    Union = 1,
    BigHorn = 2,
    SystemHorse = 3,
    System = 4,
    Private = 5,
    Friend = 6,
    LeagueMatch = 7,
    GM = 8,
    MatchRoom = 9,
    SystemNotice = 10,
    DoubleRowTeam = 12,
    None = 13,
}

#endregion

#region 比赛

// 射门判定种类
public enum PRIVORACheckShootType
{
    Shoot = 0,
    ShootSkill = 1,
    Head = 2,
    HeadSkill = 3,
    FreeKick = 4,
    Penalty = 5,
}

public enum PRIVORACheckType
{
    Lineup = 0,
    Normal = 1,
    Head = 2,
    FreeKick = 3,
    Penalty = 4,
    Goal = 5,
}

// 比赛中道具种类
public enum PRIVORACoreGamePropType
{
    /// <summary>
    /// Values are sparse: 1, then 6 to 10.
    /// </summary>
    repeatedly = 1,
    mascot = 6,
    eggMachine = 7,
    resultWin = 8,
    resyktLose = 9,
    changeCard = 10,
}

// 摇杆状态
public enum PRIVORAJoyState
{
    Unknow = 0,
    Pass = 1,
    ChangeBaller = 2,
    Shoot = 3,
    Intercept = 4,
    Steal = 5,
    Skill = 6,
    JoystickPass = 7,
    PRIVORAEightDirection = 8,
}

/// <summary>
/// Shares numbers with PRIVORAGameMatchType for 1 to 4, 6, 8 and 11. It adds other = 5 and has no 7, 9
/// or 10.
/// </summary>
public enum PRIVORAMacthType
{
    None = 0,
    Qualify = 1,
    Cup = 2,
    Society = 3,
    Practice = 4,
    other = 5,
    Friendly = 6,
    Tower = 8,
    OneOnOne = 11,
    Exchange = 12,
}

#endregion

#region 道具

/// <summary>
/// OptionalBox (103) and the ticket types after Ticket = 1000 are declared out of value order.
/// </summary>
public enum PRIVORAItemGoodType
{
    ExpPotion = 2,
    SweepTicket = 11,
    EnchantItem = 13,
    Jersey = 14,
    Scout = 15,
    DressingRoomKey = 16,
    inheritCoupom = 37,
    SignPackage = 100,
    CoachOffer = 101,
    DrawLots = 102,
    CaiDan = 104,
    ExchangeProps = 200,
    Ticket = 1000,
    OptionalBox = 103,
    FriendTicket = 105,
    CupTicket = 106,
    CityTicket = 107,
}

// 道具品质
public enum PRIVORAItemQuality
{
    Blue = 3,
    Purple = 4,
    Gold = 5,
    Diamond = 6,
    God = 7,
}

#endregion

#region 阵容

/// <summary>
/// This numbering is independent of PRIVORALineupMatchType, where Friendly is 6 rather than 3.
/// </summary>
public enum PRIVORALineUpType
{
    Qualify = 1,
    SocietyAndCupMatch = 2,
    Friendly = 3,
    DoubleRow = 4,
    CupDoubleRowNormal = 5,
    CupDoubleRowMatch = 6,
    CupNormal = 7,
    CityNormal = 8,
    OneOnOneNormal = 9,
}

/// <summary>
/// Matches PRIVORAGameMatchType for the shared members, adds Battle = 99, and has no 10 or 11.
/// </summary>
public enum PRIVORALineupMatchType
{
    Qualifying = 1,
    Cup = 2,
    Society = 3,
    Practice = 4,
    Friendly = 6,
    DoubleRow = 7,
    Tower = 8,
    CupDoubleRow = 9,
    Battle = 99,
    FetterGuide = 9998,
    Novice = 9999,
}

/// <summary>
/// The only member is None.
/// </summary>
public enum PRIVORALineupType
{
    None = 0,
}

#endregion

#region 邮件

// 邮件状态
public enum PRIVORAMailState
{
    New = 0,
    Read = 1,
    Reward = 2,
}

// 邮件种类
public enum PRIVORAMailType
{
    System = 0,
    Personal = 1,
    Soicety = 2,
    SoicityInvite = 3,
}

#endregion
