// Enums and constant sets of the boards, list items and data classes of the plain mode.

/// <summary>
/// Default of int fields a reply has not filled yet.
/// </summary>
public static class ClientConst
{
    public const int INIT_INT_FIELD = -99;
}

/// <summary>
/// On/off flags saved as int. False (0) means the feature is shown or the sound is on.
/// </summary>
public enum State
{
    False = 0,
    True = 1,
}

/// <summary>
/// State of an activity reward from the server: 0 not reached yet (each board names it its own
/// way), 1 reached and claimable, 2 claimed.
/// </summary>
public enum ActiveState
{
    recharge = 0,
    notGet = 0,
    ongoing = 0,
    notComplete = 0,
    undocomplete = 0,
    cantGet = 0,
    last_is_receive = 0,
    getted = 1,
    complete = 2,
}

/// <summary>
/// Card bag tabs (CardBagTab*.isShow) whose cards are listed one row per card instead of in the
/// warp list: 0 the held cards, 5 recruitable soul stones, 6 rented cards.
/// </summary>
public enum CardShow
{
    Warehouse = 0,
    DuringTheNewChampions = 5,
    Injured = 6,
}

/// <summary>
/// quitMidWay / discard values of the match exit requests.
/// </summary>
public static class MatchQuitState
{
    public const int YES = 1;
}

/// <summary>
/// Quality stage of a free armor (FreeArmorExtra.quality, the number of stars shown).
/// </summary>
public enum FreeArmorQualityType
{
    NORMAL = 0,
    BRONZE = 1,
    SILVER = 2,
    GOLD = 3,
    COLORITE = 4,
}

/// <summary>
/// Side of the club's lineup: 0 the home lineup, 1 the guest lineup.
/// </summary>
public static class PlayerSide
{
    public const int Home = 0;
    public const int Guest = 1;
}

/// <summary>
/// The lineup an ability is counted for when any fits: the home lineup.
/// </summary>
public static class FixedPosition
{
    public const int Any = 0;
}

/// <summary>
/// Rank groups of the home page (RankLoadingGroup.load): 0 world, 3 guild.
/// </summary>
public enum HomePageRankType
{
    World = 0,
    Grade = 3,
}

/// <summary>
/// ConsumeItem.goodsType of the armor enchantment materials.
/// </summary>
public static class ItemUseType
{
    public const int AmorEnchantment = 13;
}

/// <summary>
/// ConstData row id.
/// </summary>
public enum Entity_type
{
    constData = 1,
}

/// <summary>
/// ItemColor frame of items that have no quality of their own (badges, jerseys, secretary
/// clothes).
/// </summary>
public enum ItemQuality
{
    None = 5,
}

/// <summary>
/// Positions of the fields in a friend challenge string ("=" separated, read with
/// PlayerClubData.getAttributeStringValue).
/// </summary>
public static class SocietyFriendChallengeRatio
{
    public const int kRoomId = 0;
    public const int kBadgeId = 1;
    public const int kBorderId = 2;
    public const int kInviteClubName = 3;
    public const int kInviteRoomId = 4;
}
