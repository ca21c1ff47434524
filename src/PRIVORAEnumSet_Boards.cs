// Enums and constant sets of the boards, list items and data classes of the PRIVORA mode.

/// <summary>
/// Quality of the core-game armors the practice modes draw from.
/// </summary>
public enum PRIVORAQualityType
{
    Kongque_purple = 4,
    Kongque_gold = 5,
    Kongque_red = 6,
    Kongque_god = 7,
    Kongque_chacre = 8,
}

/// <summary>
/// PRIVORACoach.identity: the post a coach holds in the lineup.
/// </summary>
public enum PRIVORACoachIdentity
{
    Undefined = 0,
    ChiefCoach = 1,
    AssistantCoach = 2,
    RentCoach = 3,
}

/// <summary>
/// How long a short tip stays.
/// </summary>
public static class TipsTime
{
    public const float Short = 1.5f;
}

/// <summary>
/// Payment board pages (PRIVORARechargeDiamondBoard.loadBoard): 0 the VIP rewards.
/// </summary>
public static class RechargeBoardType
{
    public const int VIPReward = 0;
}

/// <summary>
/// Rank groups of PRIVORARankHomePageGroup.load.
/// </summary>
public enum RankCate
{
    SOCIETYWAR = 8,
}

/// <summary>
/// Guide ids checked outside the guide flow.
/// </summary>
public static class PRIVORASpecialGuide
{
    public const int PRIVORASpecialGuide1402 = 1402;
}

/// <summary>
/// PRIVORALineupItem.isActive of a prop copied into the props in use.
/// </summary>
public enum PRIVORAItemActiveStep
{
    recordActive = 3,
}

/// <summary>
/// Jersey number of the showcase model.
/// </summary>
public static class PRIVORABallerMatchAxisOpration
{
    public const int D = 1;
}

/// <summary>
/// PRIVORACoreGameProp.goodsType of a design card.
/// </summary>
public enum GoodsType
{
    DESIGN_CARD = 10,
}

/// <summary>
/// PRIVORAConstData row id.
/// </summary>
public static class ENT
{
    public const int CONST_DATA = 1;
}

/// <summary>
/// PRIVORAConstData row id.
/// </summary>
public static class DenfaceType
{
    public const int Const = 1;
}

/// <summary>
/// PRIVORACoreGameProp.goodsType of the props limited when the prop slots are full.
/// </summary>
public enum PRIVORAPropType
{
    growthPoints = 2,
    skill = 3,
    armorPanel = 4,
}

/// <summary>
/// Card tiers (DFCFIFAAbilityEnum) that get a draw effect.
/// </summary>
public enum PRIVORACardFIFAAbilityType
{
    Strong = 5,
    SuperStrong = 6,
    Last = 7,
}
