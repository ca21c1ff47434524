/// <summary>
/// Holds game-wide red-dot and activity flags as static fields; GM and the wrappers set them from
/// server pushes and saved data, and the boards read them.
/// </summary>
public class CCGlobalVariable
{
	/// <summary>
	/// Has no initializer, so it is null until something assigns it, and readers meet null before
	/// that.
	/// </summary>
	public static int[] notifySocietyLendCards;

	/// <summary>
	/// The four lineup flags start true, unlike most notify flags here, so they read as set from
	/// launch until something writes false.
	/// </summary>
	public static bool notifyLineupTactics = true;

	public static bool notifyLineupSkill = true;

	public static bool notifyLineupPlacementBallers = true;

	public static bool notifyLineupFormation = true;

	/// <summary>
	/// Every field is static and tied to no object, so its value is shared by all readers and
	/// survives scene loads. Nothing in this class resets a field, so each flag keeps whatever was
	/// written last.
	/// </summary>
	public static bool notifyBeAttack = false;

	public static bool notifyLeagueMatch = false;

	public static bool notifyFriendsApply = false;

	public static bool notifyChatLeague = false;

	public static bool notifyChatUnion = false;

	public static bool notifyChatWorld = false;

	public static bool notifyHonor = false;

	public static bool notifyCupMatch = false;

	public static bool notifyHotMatch = false;

	public static bool notifySuperDrawCard = false;

	public static bool notifySociety = false;

	public static bool notifySocietyLendCard = false;

	public static bool notifySocietyMatch = false;

	public static bool notifySocietyWorldBoss = false;

	public static bool notifyMail = false;

	public static bool notifyDrawCard = false;

	public static bool notifyFormation = false;

	public static bool notifyArenaMatch = false;

	public static bool notifyArenaAttack = false;

	public static bool notifyGoldMatch = false;

	public static bool notifyTopspeedMatch = false;

	/// <summary>
	/// These three isFinishAll flags start true, while the task flags further down
	/// (isFinishAllDailyTasks_, isFinishAllMainTasks_) start false.
	/// </summary>
	public static bool isFinishAllArenaLogs_ = true;

	public static bool isFinishAllBallers_ = true;

	public static bool isFinishAllActivitys_ = true;

	/// <summary>
	/// Starts true, as hasNewBoyCloths_ does, so both read as set before any data arrives.
	/// </summary>
	public static bool hasNewGirlCloths_ = true;

	public static bool isRefreshEamilRed_ = false;

	public static bool isRefreshMatchLogRed_ = false;

	/// <summary>
	/// One of the few flags that default to true. A reader sees true until something writes false.
	/// </summary>
	public static bool isCurrentNormalLevel_ = true;

	public static bool isNeedReturnEnchance_ = false;

	public static bool isReturnEnchance_ = false;

	public static bool getShopMystic_ = false;

	public static bool getShopRich_ = false;

	public static bool getBorder_ = false;

	public static bool joinSociety_ = false;

	public static bool newHandBook = false;

	public static bool activeGoldenCardUp = false;

	public static bool notifyOneRmbGift = false;

	public static bool notifyOneRmbCheer = false;

	public static bool hasNewBoyCloths_ = true;

	public static bool paoMaInfo_ = false;

	public static bool notifyPKMatch = false;

	public static bool activeAccumulatedCost = false;

	public static bool activeAccumulatedLevelDiamond = false;

	public static bool activeAccumulatedLevelUp = false;

	public static bool activeAccumulatedStrength = false;

	public static bool activeBuySoulStoneBox = false;

	public static bool activeDiscountedSount = false;

	public static bool activeDoubleDrop = false;

	public static bool activeDrawLots = false;

	public static bool activeEveryDayRecharge = false;

	public static bool activeFirstRecharge648 = false;

	public static bool activeGoldenDrop = false;

	public static bool activeGoldenPig = false;

	public static bool activeItemExchange = false;

	public static bool activeLanternRiddles = false;

	public static bool activeLeagueMatchReward = false;

	public static bool activeLevelRank = false;

	public static bool activeLevelRecharge = false;

	public static bool activeLoginAward = false;

	public static bool activeOpenCrossGiveWeekMonthCard = false;

	public static bool activeOutGoldCard = false;

	public static bool activeSevenDay = false;

	public static bool activeSevenDayRecharge = false;

	public static bool activeSpringChangeDress = false;

	public static bool activeThreeRecharge = false;

	/// <summary>
	/// An int with no initializer, so it is zero until set. It is stored apart from the bool
	/// activeThreeRecharge, and nothing here keeps the two in step.
	/// </summary>
	public static int activeThreeRechargeId;

	public static bool activeTotalRecharge = false;

	public static bool activeTurntableBestOpen = false;

	public static bool activeTurntableCardDebris = false;

	public static bool activeTurntableFixed = false;

	public static bool activeTurntableHotSpot = false;

	public static bool activeTurntableSequenceChange = false;

	/// <summary>
	/// The daily and main task flags all start false and are independent fields. Setting a Refresh
	/// flag does not touch its matching Red flag.
	/// </summary>
	public static bool isFinishAllDailyTasks_ = false;

	public static bool isFinishAllMainTasks_ = false;

	public static bool isHasDailyRewardTasks_ = false;

	public static bool isHasDailyTasks_ = false;

	public static bool isHasNewMainTasks_ = false;

	public static bool isRefreshDailyTaskRed_ = false;

	public static bool isRefreshDailyTask_ = false;

	public static bool isRefreshMainTaskRed_ = false;

	public static bool isRefreshMainTask_ = false;

	public static bool notifyAccumulatedCost = false;

	/// <summary>
	/// Most notify flags come in pairs, X and XEnter. Each is its own field with no link to the
	/// other, so code that means to change both must write both.
	/// </summary>
	public static bool notifyAccumulatedCostEnter = false;

	public static bool notifyAccumulatedLevelDiamond = false;

	public static bool notifyAccumulatedLevelDiamondEnter = false;

	public static bool notifyAccumulatedLevelUp = false;

	public static bool notifyAccumulatedLevelUpEnter = false;

	public static bool notifyAccumulatedStrength = false;

	public static bool notifyAccumulatedStrengthEnter = false;

	public static bool notifyBuySoulStoneBox = false;

	public static bool notifyBuySoulStoneBoxEnter = false;

	public static bool notifyBuyVipReward = false;

	public static bool notifyDayReward = false;

	public static bool notifyDoubleArena = false;

	public static bool notifyDoubleCarrer = false;

	/// <summary>
	/// notifyDoubleDrop and activeDoubleDrop are separate fields. The same holds for the other
	/// active/notify pairs, so writing one never changes its partner.
	/// </summary>
	public static bool notifyDoubleDrop = false;

	public static bool notifyDoubleDropEnter = false;

	public static bool notifyDoubleEliteCarrer = false;

	public static bool notifyDoubleGoldenAwards = false;

	public static bool notifyDoubleTopspeed = false;

	public static bool notifyDrawCardDiscount = false;

	public static bool notifyDrawCardDiscountEnter = false;

	public static bool notifyDrawLots = false;

	public static bool notifyEveryDayRecharge = false;

	public static bool notifyEveryDayRechargeEnter = false;

	public static bool notifyFirstRecharge = false;

	public static bool notifyFirstRecharge648 = false;

	public static bool notifyFirstRechargeEnter = false;

	public static bool notifyFirstRechargeEnter648 = false;

	public static bool notifyGoldenDrop = false;

	public static bool notifyGoldenDropEnter = false;

	public static bool notifyGoldenPig = false;

	public static bool notifyGoldenPigEnter = false;

	public static bool notifyItemExchange = false;

	public static bool notifyItemExchangeEnter = false;

	public static bool notifyLeagueMatchReward = false;

	public static bool notifyLeagueMatchRewardEnter = false;

	public static bool notifyLevelRankReword = false;

	public static bool notifyLevelRankRewordEnter = false;

	public static bool notifyLevelRecharge = false;

	public static bool notifyLevelRechargeEnter = false;

	public static bool notifyLoginAward = false;

	public static bool notifyLoginAwardEnter = false;

	public static bool notifyOutCard = false;

	public static bool notifyOutCardEnter = false;

	public static bool notifySevenDayRecharge = false;

	public static bool notifySevenDayRechargeEnter = false;

	/// <summary>
	/// notifyShopDiscounted and notifynotifyShopDiscounted at the end of the class are two distinct
	/// fields. Writing one leaves the other as it was.
	/// </summary>
	public static bool notifyShopDiscounted = false;

	public static bool notifyShopDiscountedEnter = false;

	public static bool notifySign = false;

	public static bool notifySpringChangeDress = false;

	public static bool notifySpringChangeDressEnter = false;

	public static bool notifyStrengthRankReword = false;

	public static bool notifyStrengthRankRewordEnter = false;

	public static bool notifyTaskDaily = false;

	public static bool notifyTaskLimit = false;

	public static bool notifyTaskMain = false;

	public static bool notifyTotalRecharge = false;

	public static bool notifyTotalRechargeEnter = false;

	public static bool notifyTurntableBestOpen = false;

	public static bool notifyTurntableBestOpenEnter = false;

	public static bool notifyTurntableCardDebris = false;

	public static bool notifyTurntableCardDebrisEnter = false;

	public static bool notifyTurntableFixed = false;

	public static bool notifyTurntableFixedEnter = false;

	public static bool notifyTurntableSequenceChange = false;

	public static bool notifyTurntableSequenceChangeEnter = false;

	public static bool notifyUnLockNewTask = false;

	/// <summary>
	/// Like the others it starts false and changes only by direct assignment.
	/// </summary>
	public static bool notifynotifyShopDiscounted = false;
}
