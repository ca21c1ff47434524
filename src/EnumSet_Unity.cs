public enum TextureQuality
{
    /// <summary>
    /// Each step halves texture size: 0 is full, 1 half, 2 quarter and 3 eighth.
    /// </summary>
    FullRes,
    HalfRes,
    QuarterRes,
    EighthRes
}

public enum Shadows
{
    DisabledShadows,
    HardShadowsOnly,
    HardAndSoftShadows
}

public enum ShadowsCascades
{
    /// <summary>
    /// Each value is the cascade count itself, 0, 2 or 4, the counts Unity's shadowCascades setting
    /// takes.
    /// </summary>
    NoCascades = 0,
    TwoCascades = 2,
    FourCascades = 4
}
public enum ShadowsResolution
{
    LowResolution,
    MediumResolution,
    HighResolution,
    VeryHighResolution
}

public enum RedPacketType
{
    /// <summary>
    /// 普通红包
    /// </summary>
    Normal,
    Ordinary = 0,
    /// <summary>
    /// 手气红包
    /// </summary>
    Luck
}

public enum VSyncCount
{
    /// <summary>
    /// The value is the number of vertical blanks waited per frame, as in
    /// QualitySettings.vSyncCount.
    /// </summary>
    DontSync = 0,
    EveryVBlank = 1,
    EverySecondVBlank = 2
}

public enum UPayGameGloableParams
{
    /// <summary>
    /// 创建角色
    /// </summary>
    CREATE_ROLE_TAG = 0,
    /// <summary>
    /// 登录游戏
    /// </summary>
    LOGIN_GAME_TAG = 1,
    /// <summary>
    /// 退出游戏
    /// </summary>
    EXIT_GAME_TAG = 2,
    /// <summary>
    /// 角色升级
    /// </summary>
    LEVEL_UP_TAG = 3,
    /// <summary>
    /// 付费成功
    /// </summary>
    PAY_TAG = 4,
    /// <summary>
    /// 完成新手
    /// </summary>
    ENDTUTORIAL_TAG = 5
}

/// <summary>
/// Undefined is -1, so default(SevendayTaskDailyState) is 0, which is Waiting, not Undefined.
/// </summary>
public enum SevendayTaskDailyState
{
    /// <summary>
    /// 未定义状态
    /// </summary>
    Undefined = -1,
    /// <summary>
    /// 不能领取
    /// </summary>
    Waiting = 0,
    /// <summary>
    /// 可以领取
    /// </summary>
    CanGet = 1,
    /// <summary>
    /// 已领取
    /// </summary>
    Gotten = 2
}

public enum TotalAllCardsGetDiamond
{
    /// <summary>
    /// 没有领取
    /// </summary>
    NotGet = 0,
    /// <summary>
    /// 领取
    /// </summary>
    AlreadyGet = 1
}

/// <summary>
///联赛赛获胜类型   
/// </summary>
public enum LeagueCompetitionWinningType
{
    Score,//进球数
    Assist,//助攻数
    WinNum,//获胜数
    DrawNum,//平局数
    FailNum,//失败数
}
