/// <summary>
/// UI文本颜色16进制
/// </summary>
public static class UIRichTextColor
{
  public const string red = "#ff0000"; //红,失败
   /// <summary>
   /// Eight hex digits are read as RRGGBBAA. The trailing 99 is alpha 0x99 = 153 of 255, about 60%
   /// opaque.
   /// </summary>
   public const string redAlpha = "#ff000099"; //红,失败,带透明
  public const string green = "#00ff00"; //绿,成功
  public const string white = "#ffffff"; //白色
   public const string darkRed = "#b02d2d"; //深红
  public const string darkGray = "#d4d4d4"; //浅灰
  public const string textBlue = "#4d9dec"; //浅蓝
}

public enum RequestCmdID
{
    /// <summary>
    /// Later members count up from 1, so Cmd_GetToken is 10. Add new commands at the end to keep
    /// the existing numbers.
    /// </summary>
    Cmd_GetEmulatorName = 1,
    Cmd_IsRootDevice,
    Cmd_DeviceID,
    Cmd_OpenPipe,
    Cmd_RecvPipe,
    Cmd_ClosePipe,
    Cmd_GetHTPVersion,
    Cmd_GetCollectData,
    Cmd_GetEncHTPVersion,
    Cmd_GetToken
}

public enum e_chat_msgtype
{
    /// <summary>
    /// Declaration order gives image 0, audio 1 and text 2, so reordering changes every stored
    /// number.
    /// </summary>
    chat_msgtype_image,
    chat_msgtype_audio,
    chat_msgtype_text
}

public enum StateType  //进攻，防守等状态
{
    Start,
    Over,
    Show
}

public enum SmallMatchBoardType
{
    WarmUpSmallMatchBoard = 1,//热身赛
    TrainingSmallMatchBoard = 2//训练赛
}

public enum SmallMatchBoardItemType
{
    /// <summary>
    /// These use the same 1 and 2 as SmallMatchBoardType.
    /// </summary>
    WarmUpSmallMatchBoardItem = 1,//热身赛
    TrainingSmallMatchBoardItem = 2//训练赛
}

public enum StageSmallType
{
    /// <summary>
    /// Numbering starts at 1, so an unset field of this type holds 0, which names no phase.
    /// StageBigType is the same.
    /// </summary>
    SMALL_READY = 1,//第一阶段准备
    SMALL_MATCH = 2//第二阶段中场
}

public enum StageBigType
{
    BIG_READY = 1,//大阶段开头准备
    BIG_MATCH = 2,//大阶段中场
    BIG_SETTLEMENT = 3//战斗结算
}

public enum formationType  //各阵型枚举
{
    /// <summary>
    /// Names carry a leading underscore because a C# identifier cannot begin with a digit. Values
    /// start at 1, so default(formationType) is 0 and matches no formation.
    /// </summary>
    _442 = 1,
    _433 = 2,
    _4231 = 3,
    _451 = 4,
    _352 = 5,
    _343 = 6,
    _532 = 7,
    _541 = 8,
    _523 = 9,
    _334 = 10
}

public enum RuleType
{
    Arena = 1,
    Sign = 2,//签到
    Challenge = 3,//挑战赛
    Topspeed = 4,//车位赛
    goldArena = 5,//黄金赛
    league = 6,//联赛
    RechargeGift = 7,//充值大礼
    RechargeSevenDay = 8,//充值礼包7日倒计时
    StrengthAward = 9,//战力奖励倒计时
    LevelUpAward = 10,//升级奖励倒计时
    EveryDayCostAward = 11,//每日消耗倒计时
    GrowUpAward = 12,//成长基金倒计时
    LevelRank = 13,//等级排行倒计时
    StrengthRank = 14,//战力排行倒计时
    GuildRank = 15,//球会排行倒计时
    DiscountedScout = 16,//限时棒子
    DiamondTips = 17,//钻石冲榜
    Qualifying = 18,//资格赛
    GuildRule = 19,//球队规则
    GuildRentRule = 20,//球队(租赁)规则
    GuildLeagueRule = 21,//球队联赛规则
    CupMatch = 22,//杯赛
    WorldRank = 23,//世界排行倒计时
    GuildLeagueRankRule = 24,
    GuildCupMatch = 25,//球队杯赛
    ItemExchange = 26,
    CardInheritClassicCard = 27,
    PKMatch = 28,
    LevelRecharge = 29,
    FixedGrade = 30,
    BestOpenGrade = 31,
    SequenceChange = 32,
    GuideWorldBoss = 33, //引导世界boss规则
    SuperDrawCard = 34, //超级抽卡规则
    LadderTournament = 35,
    Hotspot = 36, //热点活动
    Pata = 37,
    SnowBall = 38,
    Tactician = 39,
    RedPocketActive = 40,
    TacticianCup = 41,
    TacticianSpeed = 42,
    TacticianSpeedCup = 43,
    CardDebris = 44,
    RankTacticianCupYear = 45,
    RankTacticianCupMonth = 46,
    RankSuperCapYear = 47,
    RankSuperCapMonth = 48,
}

//技能类型
public enum skillType
{
    PASS = 1, //传球技能
    SHOOT = 2, //射门技能
    TACLE = 3, //铲断技能
    DRIBBLINGPASS = 4, //盘带技能
    HEADING = 5, //头球技能
    FREEKICK = 6, //任意球技能
    PENALTYKICK = 7, //点球技能
    ANTIHEADING = 8, //防头球技能
    LINEBALL = 9, //界外球技能
}

public enum ShopBoardType
{
    ShopNormalBoard = 1,
    ShopMysticBoard = 2,
    ShopRichBoard = 3,
    ShopExpeditionBoard = 4,
    ShopArenaBoard = 5,
    ShopSocietyBoard = 6,
    GuildShopBoard = 7,
    QiuChangShopBoard = 8,
    ShopLeagueBoard = 9,
    ShopGoldenAwardsBoard = 10,
}

public enum ShopItemType
{
    /// <summary>
    /// These use the same numbers and order as ShopBoardType, 1 to 10.
    /// </summary>
    ShopNormalItem = 1,
    ShopMysticItem = 2,
    ShopRichItem = 3,
    ShopExpeditionItem = 4,
    ShopArenaItem = 5,
    ShopSocietyItem = 6,
    GuildShopItem = 7,
    QiuchangShopItem = 8,
    ShopLeagueItem = 9,
    ShopGoldenAwardsItem = 10,
}

public enum TaskDailyType
{
    CollectCards = 1,//集卡
    StepUpgrade = 2,//进阶
    GatherK_League = 3,//联赛积分
    /// <summary>
    /// No member has the value 4, nor 26 or 31 to 33. A raw number in those gaps casts to an
    /// unnamed value that Enum.IsDefined rejects.
    /// </summary>
    ClubLevel = 5,//球队等级
    PassTest = 6,//基础赛
    PassEliteTest = 7,//精英赛
    PassYoungCup = 8,//青年赛
    PassTraining = 9,//训练赛
    UseJoyBtnWin = 10,//加速赢
    LeagueMatch = 11,//联赛胜利数
    LeagueLevel = 12,//联赛等级
    MoneyExchange = 13,//金币兑换
    BuyCards = 14,//球员购买
    VIPDailyReward = 15,//VIP每日奖励
    Energy = 16,//体力
    DressingRoom = 17,//换装备
    MonthCard = 18,//月卡激活
    SkillLevelUp = 19,//技能升级
    Enchant = 20,//附魔
    RentCard = 21,//租赁
    WinCareerMatch = 22,//基础赛
    WinCareerEliteMatch = 23,//精英赛
    ArenaMatch = 24,//竞技赛
    WearArmor = 25,//防具和头盔
    limitWeekPackage = 27,//限时周礼包
    GuildTask = 28,//球会任务
    Qualitying = 29,//资格赛胜场
    PKMatch = 30,      //PK赛
    HotActive = 34, //20级以上完成1次热点活动
}

public enum RankType
{
    RankStrength = 1,//战力排行
    RankStrengthStart = 2,//战力排行本周开荒
    RankStrengthAll = 3,//战力排行总战力
    RankStrengthStar = 4,//战力排行明星数量
    RankArena = 5,//竞技赛排行
    RankArenaCupRealTime = 6,//本周欧冠冠军排行
    RankArenaCup = 6,
    RankArenaCupLastTime = 7,//上周欧冠冠军排行
    RankArenaBigWinNow = 8,//本周连胜拿下数量排行
    RankArenaShootNow = 9,//本周进球数量
    RankArenaAssistNow = 10,//本周助攻数量
    RankCarrer = 11,//生涯赛
    RankCarrerStar = 12,//生涯赛本周通关人数排行
    RankCarrerEliteStar = 13,//精英赛本周通关人数排行
    RankTopic = 14,//话题排行
    RankTopicActive = 15,//点赞排行
    RankCollect = 16,//收藏排行
    RankCollectBadge = 17,//收藏===》徽章
    RankCollectCloth = 18,//球衣
    RankCollectBoarder = 19,//边框
    RankSociety = 20,//球会总数排行
    RankSocietyActive = 21,//周排行
    RankLevel = 22,//等级排行
    RankItemOneText = 23,
    SocietyRankReputation = 24,//声望排行
    RankSupercupYear = 25,//超级杯年排行
    RankSupercupMonth = 26,//超级杯月排行
    RankTacticiancupYear = 27,//战术大师杯年排行
    RankTacticiancupMonth = 28,//战术大师杯月排行
    SocietyRankLeaguePoints = 29,//联赛积分排行
    GuildLeague = 30,//球队联赛
}

public enum TaskMainReachType
{
    CollectCards = 1,//集卡
    StepUpgrade = 2,//进阶
    GatherK_League = 3,//联赛积分
    ClubLevel = 5,//球队等级
    PassTest = 6,//基础赛
    PassEliteTest = 7,//精英赛
    PassYoungCup = 8,//青年赛
    PassTraining = 9,//训练赛
    UseJoyBtnWin = 10,//加速赢
    LeagueMatch = 11,//联赛胜利数
    LeagueLevel = 12,//联赛等级
    /// <summary>
    /// From 13 on, this numbering parts from TaskDailyType: 13 is MoneyExchange there and
    /// DownPassCenterTraining here. Values cannot be cast between the two.
    /// </summary>
    DownPassCenterTraining = 13,//下破中训练胜利
    LongPassBallTraining = 14,//长传反击训练胜利
    ArenaMatch = 15,//竞技赛
    JoinGuild = 17,//加入球会
    Qualitying = 18,//资格赛
    IDBinding = 19,//身份绑定
    Phone = 20,//手机绑定
    Lineup = 21,//排阵
    QQGroup = 22,//QQ群
}

public enum TaskMainGotoType
{
    /// <summary>
    /// Below 10 these numbers differ from TaskMainReachType, where PassTest is 6 instead of 1. From
    /// UseJoyBtnWin = 10 up they match, except that 16 and 30 exist only here.
    /// </summary>
    PassTest=1,//基础赛
    PassEliteTest=2,//精英赛
    PassYoungCup=3,//青年赛
    CollectCards=8,//集卡
    PassTraining=9,//训练赛
    UseJoyBtnWin = 10,//加速赢
    LeagueMatch = 11,//联赛胜利数
    LeagueLevel = 12,//联赛等级
    DownPassCenterTraining = 13,//下破中训练胜利
    LongPassBallTraining = 14,//长传反击训练胜利
    ArenaMatch = 15,//竞技赛
    UnwindCard = 16,//拆卡
    JoinGuild = 17,//加入球会
    Qualitying = 18,//资格赛
    IDBinding = 19,//身份绑定
    Phone = 20,//手机绑定
    Lineup = 21,//排阵
    QQGroup = 22,//QQ群
    ChangeBaller = 30
}

public enum TaskDailyGotoType
{
    /// <summary>
    /// This numbering is separate from TaskDailyType: UseJoyBtnWin is 18 here but 10 there, and
    /// PKMatch is 22 here against 30. Map between them by name, not by cast.
    /// </summary>
    CareerMatch = 1,//基础赛
    CareerEliteMatch = 2,//精英赛
    ArenaMatch = 3,//竞技赛
    WarmUpMatch = 4,//热身赛
    TrainingMatch = 5,//训练赛
    ChallengeMatch = 6,//欧冠杯
    BuyCards = 7,//购买卡牌
    SkillLevelUp = 8,//技能升级
    Enchant = 9,//附魔
    MoneyExchange = 10,//货币兑换
    MonthCard = 11,//月卡
    RentCard = 12,//租赁卡牌
    GoldenAwards = 13,//竞技赛商店
    Topspeed = 14,//车位赛
    WearArmor = 15,//盔甲配置
    LeagueMatch = 16,//联赛
    DressingRoom = 17,//更换球衣
    UseJoyBtnWin = 18,//加速赢
    PassTraining = 19,//训练赛
    GuildTask = 20,//球会任务
    Qualitying = 21,//资格赛
    PKMatch = 22,      //PK赛
    HotActive = 23, //热点活动
}

public enum CommandType
{
    COMMANDACTIONWALK = 0,	//走
    COMMANDACTIONRUN = 1,	//跑
    COMMANDACTIONSTOP = 2,	//站
    COMMANDACTIONPASS = 3,	//传球
    COMMANDACTIONDRIBBLINGPASS = 4,	//盘带传球（带球传球）
    COMMANDACTIONSHOOT = 5,	//射门
    COMMANDACTIONHEAD = 6,	//头球
    COMMANDACTIONANTIHEADING = 7,	//防头球
    COMMANDACTIONFORWARD = 8,	//往前跑
    COMMANDACTIONSTRAFE = 9,	//侧跑
    COMMANDACTIONDEFENCE = 10,	//防守
    COMMANDACTIONTACE = 11,	//铲球
    COMMANDACTIONPUSH = 12,	//挡球
    COMMANDACTIONCORRECTION = 13,	//带球
    COMMANDACTIONINTRODUCTION_NORMAL_MATCH = 14,	//常规赛3，2，1开场动作
    COMMANDACTIONHORIZONTALSHOOT = 15,	//凌空抽射
    COMMANDACTIONATTACKSIDE = 16,	//侧身攻击
    COMMANDACTIONSHOOTSIDEFACINGUP = 17,	//正脸倒地射门
    COMMANDACTIONSHOOTSIDEFACINGDOWN = 18,	//背对倒地射门
    COMMANDACTIONSLIDINGTACKLE = 19,	//勾铲
    COMMANDACTIONGOAL = 20,	//进球
    COMMANDACTIONSORRY_BYSHOOT = 21,	//射门失误
    COMMANDACTIONSORRY_BYHEADING = 22,	//头球失误
    COMMANDACTIONGOAL_BYFAILHEADING = 23,	//失误自进球
    COMMANDACTIONGOAL_BYFAILPASS = 24,	//传球失误自进球
    COMMANDACTIONLOSSOFHEAVINESS = 25,	//导致对手失去重心的头球
    COMMANDACTIONINTRODUCTION_CUP_MATCH = 26,	//杯赛3，2，1开场动作
    COMMANDACTIONLOSSOFHEAVINESS_FAKE = 27,	//假导致对手失去重心的头球
    COMMANDACTIONLOSSOFHEAVINESS_SIDE = 28,	//侧身导致对手失去重心的头球
    /// <summary>
    /// No member holds 29; the values jump from 28 to 30.
    /// </summary>
    COMMANDACTIONSUCCEEDTURN = 30,	//杯赛顶罚球进球胜利（很拽不要脸的动作...）
    COMMANDACTIONFAILTURN = 31,	//杯赛顶罚球失败（很颓废的动作...）
    COMMANDACTIONLEFTHEADING = 32,	//从左边传来的球，在禁区内起高了，631射门
    COMMANDACTIONRIGHTHEADING = 33,	//从右边传来的球，在禁区内起高了，731射门
    COMMANDACTIONLEFTPASSLOWWITHDRIBBLING = 34,	//189射门-1(带球减速)
    COMMANDACTIONLEFTPASSFASTWITHDRIBBLING = 35,	//189射门-2(带球加速)
    COMMANDACTIONLEFTPASSLOWWITHOUTDRIBBLING = 36,	//189射门-3（不带球-减速）
    COMMANDACTIONLEFTPASSFASTWITHOUTDRIBBLING = 37,	//189射门-4（不带球-加速）
    COMMANDACTIONRIGHTPASSLOWWITHDRIBBLING = 38,	//199射门-1（带球减速）
    COMMANDACTIONRIGHTPASSFASTWITHDRIBBLING = 39,	//199射门-2（带球加速）
    COMMANDACTIONRIGHTPASSLOWWITHOUTDRIBBLING = 40,//199射门-3（不带球-减速）
    COMMANDACTIONRIGHTPASSFASTWITHOUTDRIBBLING = 41,//199射门-4（不带球-加速）
    COMMANDACTIONRUNSHOOT = 42,//使用射门技能（已经拿到足球）
    COMMANDACTIONPRESSING = 43,//使用铲断技能（球权在敌方球员身上）
}

public enum PhysiqueTrainType
{
    PhysiqueTrainType_SpeedPrivate = 1,//速度私教
    PhysiqueTrainType_StrengthPrivate = 2,//力量私教
    PhysiqueTrainType_OneTouchPrivate = 3,//一触私教
    PhysiqueTrainType_TacticalPrivate = 4,//战术私教
    PhysiqueTrainType_DiamondPrivate = 5,//钻石私教
}

public enum SoundPlay
{
	/// <summary>
	/// On is 0, so a default or unset value reads as On.
	/// </summary>
	On  , //开
	Off  //关
};

public enum SubmitWrapperType
{
    UnSubmit,  //未提交状态
    SubmitFail,  //提交失败
    SubmitSuccess,  //提交成功
    None,
}
public enum RefreshFetterType
{
    AllCards,//全部卡牌
    AddCards,//添加牌
    DeleteCards//删除牌
}

public enum TaskDailyState
{
    /// <summary>
    /// This uses the same 0 to 3 as TaskMainState: open, uncompleted, completed, rewarded.
    /// </summary>
    Unlock = 0,//开启
    Uncompleted = 1,//未完成
    Completed = 2,//已完成
    Rewarded = 3//已领取
}

public enum TaskMainState
{
    Unlock = 0,//开启
    Uncompleted = 1,//未完成
    Completed = 2,//已完成
    Rewarded = 3//已领取
}

public enum TacticianStage
{
    TacticianSignUp = 1,//报名
    TacticianFighting = 2,//战斗
    TacticianSettlement = 3,//结算
    TacticianEnd = 4//结束
}

public enum TacticsMasterType
{
    Normal = 0,//日常
    CupMatch = 1,//杯赛
    Speed = 2,//车位赛
    CupSpeed = 3//杯赛车位赛
}

public enum TrintableType
{
    /// <summary>
    /// FixedGrade is 1 here but 30 in RuleType. The other names this enum shares with RuleType also
    /// carry different numbers.
    /// </summary>
    FixedGrade = 1,
    BestOpenGrade = 2,
    SequenceChange = 3,
    Card = 4,
    SuperDrawCard = 5,
    Hotspot = 6,
    CardDebris = 7,
}

public enum JJCMatchType
{
    Cup=1,
    Speed=2
}

public enum RankRewardType
{
    RankRewardLevel = 1,
    RankRewardStrength = 2,
    RankRewardGuild = 3
}

public enum ThrowBallType
{
    Sideways = 1,
    GroundBall = 2,
    FootKickOff = 3
}

/// <summary> 打点球命中结果参数 </summary>
public enum SaveType
{
    None,      //没有选择
    UnSave,     //球进了，球门没动，没碰到网
    GoalIn,     //射门击中球门门框
    HasSaved,   //射门被守住，手套与球接触，球门网动
    HasPushed,  //射门被守住，守门员扑球
    ShooOnDefenderBody,  // 球射到对方禁区防守人身上
    GoalLine    // 射门只算出落点, 不踢出球 (Baller2.freeKickBallByResult)
}

/// <summary> 射门有几种射门表现形式 </summary>
public enum ShootType
{
    Normal,
    Head,
    Kinetic
}

/// <summary> 射门的几种颜色 </summary>
public enum ShootButtonColors
{
    /// <summary>
    /// GREEN 1, YELLOW 2 and RED 3 follow from NONO = 0.
    /// </summary>
    NONO = 0, // 无色
    NONE = 0,
    GREEN,
    YELLOW,
    RED,
}

public enum TacticsAttackType
{
    None = 0,//无
    /// <summary>
    /// Middle gets 1 and each later member one more, which gives the 1 to 11 in the notes.
    /// Inserting a member shifts every later value.
    /// </summary>
    Middle,//doAttack       1正常进攻
    SideAI,//doSideATTACK   2边路进攻自动
    LongPass,//doLongPassAttack        3长传反击	
    LeftAI,//doRedSideATTACK  4左翼自动	
    LeftHead,//doRedSideATTACKB  5左翼头球	
    LeftGround,//doRedSideATTACKD  6左翼地面	
    RightAI,//doBlueSideATTACK  7右翼自动	
    RightHead,//doBlueSideATTACKB 8右翼头球	
    RightGround,//doBlueSideATTACKD 9右翼地面
    SideHead,//doSideATTACKB      10边路头球
    SideGround,//doSideATTACKD      11边路地面
}

public enum TacticsAttackMaxType
{
    None = 0,//无
    Middle,//doAttack       1正常进攻 场地中间主推
    Side,//doSideATTACK   2边路进攻
    LongPass,//doLongPassAttack        3长传反击	
    /// <summary>
    /// Left is 4 and Right is 5. In TacticsAttackType, 4 is LeftAI and 5 is LeftHead, so the two
    /// enums agree only for 0 to 3.
    /// </summary>
    Left,//left
    Right//right
}

public enum TacticsDefenseType
{
    None = 0,
    Stance,//1站桩
    FrontCourt,//前场压制
    Bus//大巴停车
}

public enum AirFormationSideType
{
    None,
    Left,
    Right
}

//玩家位置
public enum SelectingPosition
{
    Undefined = 0, //未定义
    First = 1, //左上（红）
    Second = 2, //右上（左）
    Third = 3//右下（右）
}

// 假打的动作 请在这加假打动作 并在服务器也加假打动作
public enum ActionTypes
{
    /// <summary>
    /// Each value is its position counted from 0, so WALK is 0, STOP 2, SHOOT_GROUND 3, DROP_PASS
    /// 38 and SHOOT_OUTSIDE 78. Inserting or removing a member renumbers every later one up to
    /// SCARE_SHOOT.
    /// </summary>
    ACTION_WALK = 0,//走1
            ACTION_RUN,//跑2
            ACTION_STOP,//站3

            ACTION_SHOOT_GROUND,//地出门外6
            ACTION_SHOOT_IN,//射门入门7
            ACTION_SHOOT_MISS,//射门丢门8

            ACTION_HEDING_IN,//头球入门9
            ACTION_HEDING_MISS,//头球丢门10
            ACTION_HEDING_GROUNDING,//头球出门11

            ACTION_DROP_BALL,//假丢球12

            ACTION_PASS,//传球13
            ACTION_HEDING_PASS,//头球传球14
            ACTION_ULTIMATEHEDING_PASS,//极限头球传球15

            ACTION_CORRECTION,//无球跑16
            ACTION_CONTROLBALL,//持球17
            ACTION_HORIZONTALSHOOT,//凌空抽射18

            ACTION_HEDING,//头球射门19
            ACTION_ADVANCEHEADING,//躺飞射门20
            ACTION_ULTIMATEHEDING,//极限头球射门21

            ACTION_BANANAKICK,//任意球香蕉球攻门22
            ACTION_BOARDBANANAKICK,//任意球香蕉球攻框23
            ACTION_SHOOT_ONLYGOLLKEEPER,//射门仅守住24
            ACTION_HEDING_ONLYGOLLKEEPER,//头球仅守住25
            ACTION_HEDING_KICKOFF,//头球开球26
            ACTION_SHOOT_ONEFOOT,//一刀撕27
            ACTION_SHOOT_LONGSHOOT,//万箭穿心28
            ACTION_SHOOT_KNEELSHOOT,//单膝跪地29
            ACTION_SHOOT_SUNDAYTOMONDAYSHOOT,//周六周一30

            ACTION_DEADSHOOT,//死亡射门31
            ACTION_HEDING_FOOT,//头锁脚32
            ACTION_ULTIMATE_LIEHEADING,//极限躺飞33
            ACTION_COERCIVE_LIEHEADING,//强制躺飞34
            ACTION_COERCIVE_HEADING,//强制头球35
            ACTION_BACKHEADING,//背后头球36
            ACTION_SHOOT_PASS,//射门传球37

            ACTION_HEADING_BOARD,//头球攻框38
            /// <summary>
            /// ACTION_HEAD_MAX is 36. Head actions sit before it and foot actions after it, so a
            /// member added above it moves this boundary along with every later value.
            /// </summary>
            ACTION_HEAD_MAX,//头球已经到达头，之后为脚踢动作

            ACTION_FAKESHOOT_OTDT,//射门假打动作: 开门JieZZz
            ACTION_DROP_PASS,//传球假打动作，也叫倒脚 39
            ACTION_ANGULARPASS,//对角传球 40
            ACTION_KARIPASS,//墙式二过一 41
            ACTION_KEEPSHOOT,//势大力沉 42
            ACTION_SLOWSHOOT,//射门变速 43
            ACTION_DOUBLESHOOT,//二过一射门 44
            ACTION_CHANGESIDEPASS,//地面变脚传球 45
            ACTION_HEADINGPASS,//盘带头球传球 46
            ACTION_GROUNDFACKING,//脚底下假打动作 47
            ACTION_DROPRUN,//空带位置假打 48
            ACTION_DROPGK,//射门丢守门员假打 49
            ACTION_TRICK,//门前勾假打 50
            ACTION_HIGHSPEEDCONTROL,//门前大脚控球假打 51
            ACTION_LOCATIONSHOOT,//射门软肋假打 52
            ACTION_KEYHOLESHOOT,//钥匙孔假打 53
            ACTION_BIGGOUPPASS,//勾射射门传球 54
            ACTION_JUMPHEADINGPASS,//跳起头球传球 55
            ACTION_PASSANDPASS,//传球直塞 56
            ACTION_HEDINGANDHEDING,//头球直接头球 57
            ACTION_SIDEKICK,//绝杀假打 58

            ACTION_SCARE_PASS, //吓传假打 59
            ACTION_SNAP_PENALTY,//点球抢点假打 60
            ACTION_BLOCK_KICK,//凌空盖射假打 61
            ACTION_STRONG_TUCH, //触击假打 62
            ACTION_SHOOT_SHORT_CONTROL, //射门地面假接球 63
            ACTION_NOTSHOOTCORRECTION,//假接球50方向假打必打无球跑 64
            ACTION_TOGIVE_UP,//虚晃放弃36方向点球触发的最后一脚 65
            ACTION_SHOOT_KEYHOLE,//暴力推射 66
            ACTION_SHOOT_HEDINGBACK,//反身头球射门 67

            ACTION_ADVANCEHEADING_PASS,//躺飞传球 68
            ACTION_BLOCK_KICK_CORRECTION,//盖射射门无球跑 69
            ACTION_BLOCK_KICK_DANCERUN,//盖射射门交叉 70
            ACTION_BLOCK_KICK_CORRECTION_HEDING,//盖射射门对方禁区无球跑 71
            ACTION_SHOOT_CORRECTION_HEDING,//头球射门无球跑 72
            ACTION_HEADING_FOOT_PASS,//头锁脚传球 73
            ACTION_HEADING_FOOT_SHOOT,//头锁脚射门 74
            ACTION_SHOOT_DRURYLANE,//Rebound Angle 75
            ACTION_MIDLINE_SHOOT,//Mid-line Pass 76
            ACTION_SHOOT_FROM_BEHIND,//Shoot from Behind 77
            ACTION_HEDING_OUTSIDE,//Heding Outside 78
            ACTION_SHOOT_OUTSIDE,//Shoot Outside 79

            /// <summary>
            /// The implicit run ends at 78, which leaves 79 unnamed. These four are pinned from 80.
            /// If members added above push the run up to 80, C# accepts the duplicate without error
            /// and two names share one number.
            /// </summary>
            ACTION_SCARE_SHOOT=80,//吓射
            ACTION_STRONG_HEADING=81,//头球射门-头球强打
            ACTION_WEAK_HEADING=82,//头球射门-头球弱打
            ACTION_BIG_GOUP_SHOOT=83,//头球射门-碰头变向
}

public enum ActionState
{
    /// <summary>
    /// Undefined is 0, so a fresh or default value starts as Undefined.
    /// </summary>
    Undefined,
    Begin,
    Running,
    Isending,
    Ret,
}

public enum POS_CHANGE
{
    /// <summary>
    /// All values are explicit and in the 900s. 918 and 919 are unassigned, and the group under the
    /// note above 920 starts again at 920.
    /// </summary>
    POS_PASS = 900, //传球方位微调
    POS_FACKPASS = 901, //假传方位微调
    POS_BREAK = 902, //截断方位微调
    POS_SHOOT = 903, //射门方位微调
    POS_CLEAR = 904, //解围
    POS_KEEPER_PASS = 905, //守门员发球
    POS_KEEPER_FORWARDR = 906, //守门员D等
    POS_KEEPER_HANGBALL = 907, //守门员挂球
    POS_KEEPER_SELFPASSBALL = 908, //守门员自我下锁1
    POS_KEEPER_SELFPASSBALL2 = 909, //守门员自我下锁2

    POS_GOODPASS = 910, //手工配置最佳位置：传球位置
    POS_GOODFULLSHOOT = 911, //手工配置最佳位置：射门自动扑向的空位进球
    POS_GOODFULLSHOOTB = 912, //手工配置最佳位置：射门手工配置的空位进球
    POS_GOODFULLSHOOTC = 913, //手工配置最佳位置：射门手工配置的弱位入球

    POS_GOODPASS_EVAL = 914, //传球简版射门最小值位置
    POS_GOODFULLSHOOT_EVAL = 915, //自动扑向进球位置简版射门最小值位置
    POS_GOODSHOTR_EVAL = 916, //手工配置空位进球简版射门最小值位置
    POS_GOODSHOTW_EVAL = 917, //手工配置弱位进球简版射门最小值位置

    //自动扑向失败进球位置
    POS_SHOOT_EXACTF = 920, /////精确射门		
    POS_SHOOT_EXACTN = 921, //精确射门
    POS_SHOOT_EXACT = 922, //Threaten球员被恐吓射门
    POS_SHOOT_EXACTEVAL = 923, //假打射门
    POS_SHOOT_SHORTCORRECTION = 924, //敌后空当射门
    POS_SHOOT_DISTOCUS = 925, //对手不逼抢射门
    POS_SHOOT_NORMALR = 926, //常规射门
    POS_SHOOT_WEAKR = 927, //弱位进球        
}

public enum SocietyPrivilege
{
    Leader = 1, //会长
    ViceLeader = 2,  //副会长
    Normal = 3,  //成员
    Newpeople = 4, //新人
    ElderMember = 5,
}

//面板刷新方式
public enum RefreshModuleMode
{
    Refresh_SelfOpen = 0,  //自己打开刷新
    Refresh_OtherOpen = 1,  //别人打开刷新
    Refresh_NoRefresh = 2  //不可刷新
}

public enum SocietyPos
{
    /// <summary>
    /// Implicit values are Pos_Top 0, Pos_Normal 1 and Pos_First 2.
    /// </summary>
    Pos_Top, //1号位Balleristar
    Pos_Normal, //普通位  Ballerbronze，silver，  gold
    Pos_First, //3号位  admin
    Pos_Second = 3,
}

/// <summary>
/// This pairs a formation with a url string. The constructor stores both as given and does not
/// check url for null or empty.
/// </summary>
public class FormationWrapper
{
    /// <summary>
    /// This initializer runs before the constructor body, which then replaces type with the
    /// argument.
    /// </summary>
    public formationType type = formationType._442;
    public string url;
    public FormationWrapper(formationType type, string url)
    {
        this.url = url;
        this.type = type;
    }
}

public enum RankClick
{
    /// <summary>
    /// Values are implicit, from Homepage 0 to TacitcianMonthCup 14. They do not line up with
    /// RankType, which starts at 1.
    /// </summary>
    Homepage,           //首页
    WorldRank,          //世界排行
    LeagueRank,         //联赛排行
    Qualiying,          //资格赛
    StrengthStart,      //战力排行本周开荒
    ArenaCup,           //欧冠冠军排行
    GuildRank,          //球会排行
    GuildLeague,        // 球队联赛
    LeagueShot,         //联赛杯进球排行
    PKMatch,            //PK赛
    WorldBoss,          //世界boss
    SuperCupYear,          //超级杯年排行
    SuperCupMonth,          //超级杯月排行
    TacitcianYearCup,          //战术大师杯年排行
    TacitcianMonthCup          //战术大师杯月排行
}

public enum PKMatchBattleType
{
    FormalBattle = 0,    //正式战斗
    IntegralLoss = 1,   //每次战斗失败得500积分
    InductBattle = 2,  //挑战转正的积分战斗
    LevelUp = 3,  //升级跨级准备好的正式战斗
}

public enum SHOP_TYPE
{
    /// <summary>
    /// GUILDSHOP and QIUCHANGSHOP are 1 and 2 here but 7 and 8 in ShopBoardType, so the two
    /// numberings cannot be swapped.
    /// </summary>
    GUILDSHOP = 1,
    QIUCHANGSHOP = 2
}

public enum SocietyCupMatchType
{
    NotRecord = 1,
    Record = 2,
    Rank = 3
}

public enum SocietyState
{
    Normal = 0,
    Dissolving = 1,
    dissolution = 1,
    Dissolved = 2
}

public enum SocietyTaskState
{
    Uncompleted = 0,
    Completed = 1,
    UnDisplayed = 2,
}

public enum SocietyTaskType
{
    Item = 0,
    Arena_Rank = 1,
    PVE_Add = 2,
    PVE_Goal = 3,
    PVE_Win = 4,
    Arena_Win = 5,
    PVE_S_Goal = 6,
    PVE_Add_Goal = 7,
    Card_Step = 8,
    Card_Exp = 9,
    Arena_Goal = 10,
    Arena_Add = 11
}

public enum dataType
{
    speed = 1,
    shootStrength = 2
}
