/// <summary>
/// Numbers overlap PRIVORAActiveType, but 1 is ThreeRecharge here, 31 CardDebris exists only here, and
/// the Recharge and Turntable members at 61 to 66 and 1000 are absent.
/// </summary>
public enum ActiveType
{
    /// <summary>
    /// Values 13, 14, 27 and 29 have no member. A cast from a stored int in that set gives an
    /// unnamed value that no case here handles.
    /// </summary>
    None = 0,
    ThreeRecharge = 1,
    EveryDayRecharge = 2,
    SevenDayRecharge = 3,
    AccumulatedTop_Up = 4,
    AccumulatedTop_Drow = 5,
    LevelUpAward = 6,
    LeagueHome = 7,
    StrengthAward = 8,
    GoldCardOutAward = 9,
    GrowUpAward = 10,
    LevelRankReward = 11,
    DiscountedScount = 12,
    BuySoulStoneBox = 15,
    ExchangeGoods = 16,
    LoginAward = 17,
    GoldenPig = 18,
    ChangeDress = 19,
    FirstRecharge648 = 20,
    DoubleDallDown = 21,
    GoldenDrop = 22,
    TurntableFixed = 23,
    TurntablBest = 24,
    TurntablSequence = 25,
    LevelRecharge = 26,
    HighShopping = 28,
    DrawLots = 30,
    CardDebris = 31,
}

/// <summary>
/// There is no member for 0, so default(AddDrawCardType) is an unnamed value.
/// </summary>
public enum AddDrawCardType
{
    FetterLevelUpHorse = 1,
    CardSoulStoneHorse = 2,
    CardToCardSoulStoneHorse = 3,
    DrawCardHorse = 4,
}

/// <summary>
/// Same names and values as PRIVORAAnimationEventState, so an int cast between them maps member to
/// member. Change both together.
/// </summary>
public enum AnimationEventState
{
    /// <summary>
    /// The values run 0 to 3 and then 100 to 103. A member added between the two runs needs its own
    /// number to keep the existing values unchanged.
    /// </summary>
    NotSet = 0,
    Ready = 1,
    ReadyNext2 = 2,
    ReadyNext3 = 3,
    Start = 100,
    RealStart = 101,
    RealStartEnd = 102,
    End = 103,
}

// 各向异性纹理
public enum AnisotropicTextures
{
    Disabled = 0,
    PerTexture = 1,
    ForcedOn = 2,
}

public enum AnswerType
{
    Normal = 1,
    LanternRiddles = 2,
}

// 抗锯齿
public enum AntiAliasing
{
    /// <summary>
    /// Each value equals its sample count. For example, (int)_4xMultiSampling is 4, and Disabled is
    /// 0. There is no value of 1.
    /// </summary>
    Disabled = 0,
    _2xMultiSampling = 2,
    _4xMultiSampling = 4,
    _8xMultiSampling = 8,
}

public enum ArenaMatchLogState
{
    /// <summary>
    /// Lose is 0, so default(ArenaMatchLogState) reads as a loss.
    /// </summary>
    Lose = 0,
    Win = 1,
    Draw = 2,
}

public enum AssistantMemoPosition
{
    Main = 0,
    Left = 1,
    Right = 2,
}

public enum AssistantPropertyEffectType
{
    NotLimited = 0,
    Country = 1,
    Club = 2,
    CardPosition = 3,
    CardId = 4,
}

public enum AttributeType
{
    Value = 0,
    Percent = 1,
}

public enum BagItemType
{
    ItemBagItem = 1,
    DebrisBagItem = 2,
}

public enum BarrageType
{
    CupMatch = 0,
    /// <summary>
    /// CupMatch and Normal are both 0, so the two compare equal and cannot be told apart at run
    /// time. ToString on 0 returns only one of the two names.
    /// </summary>
    Normal = 0,
    Currency = 1,
}

public enum BattleResultShowType
{
    LadderTournamentResult = 0,
    TacticianResult = 1,
}

// 贝塞尔曲线控制点模式
public enum BezierControlPointMode
{
    Free = 0,
    Aligned = 1,
    Mirrored = 2,
}

public enum BindingType
{
    Account = 1,
    Phone = 2,
    Change = 3,
}

public enum BloodChangeType
{
    DECREASE = 0,
    EXTRADECREASE = 1,
    ADD = 2,
}

public enum BuffType
{
    /// <summary>
    /// There is no member for 0, so default(BuffType) is an unnamed value.
    /// </summary>
    Formation = 1,
    Guild = 2,
    // 训练赛加成 (training drills, CoreGameManager.DrillResetsAndGameStart)
    LargeAttack = 3,
    LargePass = 4,
    LargeMiss = 5,
    LargeShortPass = 6,
    LargeControl = 7,
}

public enum ButtonType
{
    BtnDetail = 1,
    BtnSkill = 2,
    BtnFetter = 3,
    BtnIntroduce = 4,
    BtnFreeArmor = 5,
}

public static class CCText
{
    /// <summary>
    /// The embedded newline puts the bracketed tag on its own line above the message text.
    /// </summary>
    public const string Constructing = "[DEBUG ONLY]\n当前功能正在制作中, 暂时不可用";
}

public enum CMDebugState
{
    ASync = 0,
    Sync = 1,
    Cpp = 2,
    Http = 3,
}

public enum CMLineupType
{
    None = 0,
}

// 登录方式
public enum CMLoginType
{
    /// <summary>
    /// Sdk is 0, so default(CMLoginType) is Sdk.
    /// </summary>
    Sdk = 0,
    Account = 1,
    Phone = 2,
    Visitor = 3,
    WeChat = 4,
    Steam = 5,
    QQGame = 6,
}

// 场景
public enum CMSceneLevel
{
    Splash = 0,
    UpgradeApp = 1,
    Logon = 2,
    Loading = 3,
    Community = 4,
    CoreGame = 5,
    YoungCupGame = 6,
    PRIVORALoading = 7,
    PRIVORACommunity = 8,
    PRIVORACoreGame = 9,
}

// 服务器状态
public enum CMServerState
{
    /// <summary>
    /// There is no member for 0, so default(CMServerState) is an unnamed value, not Normal.
    /// </summary>
    Normal = 1,
    Full = 2,
    Maintenance = 3,
    Update = 4,
}

public enum CMServerType
{
    KOF = 0,
    PRIVORA = 1,
}

public enum CardAllAwardState
{
    /// <summary>
    /// Undefined is -1, so default(CardAllAwardState) is Waiting, not Undefined.
    /// </summary>
    Undefined = -1,
    Waiting = 0,
    CanGet = 1,
    Gotten = 2,
}

public enum CardAttackDir
{
    C = 0,
    L = 1,
    R = 2,
}

public enum CardJerseyType
{
    club = 1,
    country = 2,
}

public enum CardPostion
{
    GK = 1,
    LB = 2,
    CB = 3,
    RB = 4,
    CDM = 5,
    /// <summary>
    /// CD and CDM share the value 5, so either name gives the same value. Unlike
    /// PRIVORACardPostion, this enum has no member for 0.
    /// </summary>
    CD = 5,
    CM = 6,
    LM = 7,
    RM = 8,
    CAM = 9,
    LW = 10,
    ST = 11,
    RW = 12,
}

public enum CardPostionMini
{
    /// <summary>
    /// These numbers do not line up with CardPostion, where GK is 1 and ST is 11. Map between the
    /// two by member, not by casting.
    /// </summary>
    ST = 1,
    M = 2,
    B = 3,
    GK = 4,
}

public enum CardScreeType
{
    Name = 0,
    Country = 1,
    Club = 2,
    Postion = 3,
}

public enum CareerTopType
{
    Fast = 1,
    HightGoal = 2,
    LowStrength = 3,
}

public enum ChampionType
{
    None = 0,
    /// <summary>
    /// Values 1 to 7 have no member. The named values equal those of PRIVORAChampionType.
    /// </summary>
    SocietyLeagueMatch = 8,
    CupMatch = 9,
    SocietyCupMatch = 10,
}

public enum ChannelOn
{
    Off = 0,
    On = 1,
}

public enum ChatChannel
{
    /// <summary>
    /// Differs from PRIVORAChatChannel after 3: System is 5 here and 4 there, Private is 8 against 5,
    /// and GM is 10 against 8. 4 is unused here.
    /// </summary>
    Wolrd = 0,
    Union = 1,
    BigHorn = 2,
    SystemHorse = 3,
    System = 5,
    NewsFlash = 6,
    Sociaty = 7,
    Private = 8,
    LeagueMatch = 9,
    GM = 10,
    Nono = 11,
    TianTi = 12,
}

public enum ChatMatchType
{
    None = 0,
    Quick = 1,
    Emoji = 2,
    AllChat = 3,
    Team = 4,
}

public enum CheckType
{
    Lineup = 0,
    Normal = 1,
    Head = 2,
    FreeKick = 3,
    Penalty = 4,
    Goal = 5,
}

/// <summary>
/// Differs from PRIVORAClassType. Here 40 is FreeArmorDebris, while there it is DoubleScore and
/// PRIVORAFreeArmorDebris is 42. 38 exists only here, 18 and everything above 401 only there. Cast
/// between them only for shared values.
/// </summary>
public enum ClassType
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
    Card = 21,
    ConsumeItem = 22,
    Cup = 23,
    Badge = 24,
    Jersey = 25,
    SecretaryCloth = 26,
    Coach = 27,
    ConsumeItemDebris = 29,
    CardSoulStone = 30,
    Armor = 31,
    ArmorDebris = 32,
    DesignScroll = 33,
    DesignScrollDebris = 34,
    FetterLevelUpDebris = 36,
    SecretaryFashionCloth = 38,
    FreeArmor = 39,
    FreeArmorDebris = 40,
    FreeArmorMaterial = 41,
    CardToCardSoulStone = 99,
    ItemColor = 100,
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
    Exp = 402,
}

// 云消息种类
public enum CloudMessageType
{
    Invalid = 0,
    SYSTEM = 1,
    PUSH = 2,
    P2P = 3,
    GROUP = 4,
    /// <summary>
    /// Max is one more than GROUP. For example, a range of 0 up to (int)Max covers Invalid through
    /// GROUP, which is five values.
    /// </summary>
    Max = 5,
}

public enum ClubSocietyTaskState
{
    /// <summary>
    /// UnReceive is 0, so default(ClubSocietyTaskState) is UnReceive.
    /// </summary>
    UnReceive = 0,
    Receive = 1,
    Complete = 2,
    Rewarded = 3,
    Expired = 4,
}

public enum CoachType
{
    Ordinary = 1,
    Excellent = 2,
    Marshal = 3,
    Legend = 4,
}

public enum ComeFromType
{
    FromNone = 0,
    FromCardRelease = 1,
    FromBatchCardRelease = 2,
    FromBatchItemRelease = 3,
}

public enum ComposeEnum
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
    /// <summary>
    /// None is 99 rather than 0, so default(ComposeEnum) is an unnamed 0, not None. Value 13 is
    /// also unused.
    /// </summary>
    None = 99,
}

public struct CreateRedPack
{
    /// <summary>
    /// The field layout is the same as PRIVORACreateRedPack. In a default instance, clubIdArr and
    /// content are null. Copying the struct copies the array reference, so both copies share one
    /// array.
    /// </summary>
    public int clubId;
    public int[] clubIdArr;
    public int societyId;
    public int societyMoney;
    public int diamond;
    public int packetNumber;
    public string content;
    public int type;
}

/// <summary>
/// Declared in descending value order, like PRIVORACupMatchChampionsType.
/// </summary>
public enum CupMatchChampionsType
{
    None = 0,
    Month = 9,
    Season = 8,
    Year = 7,
}
