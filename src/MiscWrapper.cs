/*
 * Request wrappers for game-server routes: each class sets its route in the constructor, fields
 * tagged CCAsyncResponse receive the reply, and syncToMemory copies the reply into
 * CCGlobalVariable flags and GM.current.playerClub. getPayActivityStateWrapper writes the
 * activity-on flags (CCGlobalVariable.activeX), and RedPointNotifyWrapper reads them together with
 * local "Enter" flags to decide which red dots to show. RedPointNotifyWrapper therefore uses
 * whatever pay-activity state was last synced, so syncing pay-activity state first keeps its
 * fallbacks current. Fields preset to -99 or CCObj.default_time let syncToMemory tell a value the
 * reply left out from a real zero or date.
 */
using UnityEngine;
using SimpleJson;
using LitJson;
using System;

public class RedPointNotifyWrapper : SyncToMemoryObject
{
	/// <summary>
	/// Most int fields here are server counts; syncToMemory treats any value above zero as a
	/// pending notification and zero or below as none.
	/// </summary>
	[CCAsyncResponse]
	public int notifyLeagueMatch;
	[CCAsyncResponse]
	public int notifySociety;
	[CCAsyncResponse]
	public int notifySocietyMatch;
	[CCAsyncResponse]
	public int notifySocietyWorldBoss;
	[CCAsyncResponse]
	public int notifyFriendsApply;
	[CCAsyncResponse]
	public int notifyBeAttack;
	[CCAsyncResponse]
	public int notifyMail;
	[CCAsyncResponse]
	public int notifySign;
	[CCAsyncResponse]
	public int notifyTaskDaily;
	[CCAsyncResponse]
	public int notifyTaskMain;
	[CCAsyncResponse]
	public int notifyTaskLimit;
	[CCAsyncResponse]
	public int notifyUnLockNewTask;
	[CCAsyncResponse]
	public int notifyDayReward;
	[CCAsyncResponse]
	public int notifyDrawCard;
	[CCAsyncResponse]
	public int notifyFormation;
	[CCAsyncResponse]
	public int notifyArenaMatch;
	[CCAsyncResponse]
	public int notifyGoldMatch;
	[CCAsyncResponse]
	public int notifyTopspeedMatch;
	[CCAsyncResponse]
	public int notifyArenaAttack;
	[CCAsyncResponse]
	public int[] notifyPokedex;
	[CCAsyncResponse]
	public int[] notifyPokedexNum;
	[CCAsyncResponse]
	public int activeThreeRecharge;
	[CCAsyncResponse]
	public int activeEveryDayRecharge;
	[CCAsyncResponse]
	public int activeSevenDayRecharge;
	[CCAsyncResponse]
	public int activeTotalRecharge;
	[CCAsyncResponse]
	public int activeAccumulatedCost;
	[CCAsyncResponse]
	public int activeOutCard;
	[CCAsyncResponse]
	public int notifyBuySoulStoneBox;
	[CCAsyncResponse]
	public int notifyItemExchange;
	[CCAsyncResponse]
	public int notifyLoginAward;
	[CCAsyncResponse]
	public int activeFirstRecharge648;
	[CCAsyncResponse]
	public int notifyLevelRecharge;
	[CCAsyncResponse]
	public int notifyGoldenDrop;
	[CCAsyncResponse]
	public int notifyTurntableFixed;
	[CCAsyncResponse]
	public int notifyTurntableCardDebris;
	[CCAsyncResponse]
	public int notifyTurntableBestOpen;
	[CCAsyncResponse]
	public int notifyTurntableSequenceChange;
	[CCAsyncResponse]
	public int[] notifySocietyLendCards;
	[CCAsyncResponse]
	public int notifySocietyBorrowTimes;
	[CCAsyncResponse]
	public int notifyDrawLots;
	[CCAsyncResponse]
	public int[] doubleDay;
	[CCAsyncResponse]
	public int notifyBuyVipReward;
	[CCAsyncResponse]
	public int notifyHonor;
	[CCAsyncResponse]
	public int notifyCupMatch;
	[CCAsyncResponse]
	public int notifySuperDrawCard;
	[CCAsyncResponse]
	public int notifyPKMatch;
	[CCAsyncResponse]
	public int notifyShopDiscounted;

    /****游戏活动红点*****/
    [CCAsyncResponse]
    public int activeAccumulatedLevelUp = -99;
    /// <summary>
    /// These fields start at -99 instead of 0, so a reply that leaves them out takes the negative
    /// path in syncToMemory, which clears the dot instead of falling back to local state.
    /// </summary>
    [CCAsyncResponse]
    public int activeAccumulatedStrength = -99;
    [CCAsyncResponse]
    public int activeAccumulatedLevelDiamond = -99;
    [CCAsyncResponse]
    public int activeAccumulatedLeagueHome = -99;
    [CCAsyncResponse]
    public int notifyDrawCardDiscount = -99;
	
	/// <summary>
	/// The route names the server handler this wrapper calls.
	/// </summary>
	public RedPointNotifyWrapper()
	{
		route = "game.playerHandler.getRedPointNotify";
	}

	/// <summary>
	/// Turns the server counts into boolean red-dot flags. Some flags come straight from the
	/// server, some are gated by club level, and some use a three-way rule: positive forces the dot
	/// on, negative forces it off, zero falls back to local Enter and active flags.
	/// </summary>
	public override void syncToMemory()
	{
		// The base call runs before the flags are derived.
		base.syncToMemory();
		CCGlobalVariable.notifyFriendsApply = this.notifyFriendsApply>0;
        CCGlobalVariable.notifySociety = this.notifySociety > 0;
        CCGlobalVariable.notifySocietyMatch = this.notifySocietyMatch > 0;
        CCGlobalVariable.notifySocietyWorldBoss = this.notifySocietyWorldBoss > 0;
        CCGlobalVariable.notifyLeagueMatch = this.notifyLeagueMatch > 0;
		
		CCGlobalVariable.notifyBeAttack = this.notifyBeAttack > 0;
		
		CCGlobalVariable.notifyMail = this.notifyMail > 0;
		
		CCGlobalVariable.notifySign = this.notifySign > 0;
		
		CCGlobalVariable.notifyTaskDaily = this.notifyTaskDaily > 0;
		CCGlobalVariable.notifyTaskMain = this.notifyTaskMain > 0;
		CCGlobalVariable.notifyTaskLimit = this.notifyTaskLimit > 0;
		CCGlobalVariable.notifyUnLockNewTask = this.notifyUnLockNewTask > 0;
		
		CCGlobalVariable.notifyDayReward = this.notifyDayReward > 0;

        CCGlobalVariable.notifyDrawCard = this.notifyDrawCard > 0;
        CCGlobalVariable.notifyFormation = this.notifyFormation > 0;

        CCGlobalVariable.notifyBuyVipReward = this.notifyBuyVipReward > 0;

        // Only a positive count writes here, so a zero leaves the previous notifyArenaMatch and
        // isFinishAllArenaLogs_ unchanged.
        if (this.notifyArenaMatch > 0)
		{
			CCGlobalVariable.notifyArenaMatch = true;
			// notifyArenaMatch was just set to true, so this always stores false.
			CCGlobalVariable.isFinishAllArenaLogs_ = !CCGlobalVariable.notifyArenaMatch;
		}
		
        // The server count only shows a dot once the club reaches level 8. For example, a count of
        // 3 at level 7 gives false.
        CCGlobalVariable.notifyGoldMatch = this.notifyGoldMatch > 0 && GM.current.playerClub.level >= 8;

        // Arena attack uses a lower gate of level 6.
        CCGlobalVariable.notifyArenaAttack = this.notifyArenaAttack > 0 && GM.current.playerClub.level >= 6;

        // The top-speed gate level is not fixed here; it is read from the ConstData entity with id
        // 1.
        ConstData constData = CCEntityFactory.create<ConstData>(1);
        CCGlobalVariable.notifyTopspeedMatch = this.notifyTopspeedMatch > 0 && GM.current.playerClub.level >= constData.topSpeedOpenLv;
        
        // A null or empty notifyPokedex means no new handbook entry.
        CCGlobalVariable.newHandBook = this.notifyPokedex != null && this.notifyPokedex.Length > 0;

		// Three-way rule. For example, activeThreeRecharge = 2 gives true and -1 gives false. With
		// 0, the result is true only if notifyFirstRechargeEnter and the activeThreeRecharge flag
		// set by the pay-activity sync are both true.
		if (this.activeThreeRecharge > 0) {
			CCGlobalVariable.notifyFirstRecharge = true;
		} else if (this.activeThreeRecharge < 0) {
			CCGlobalVariable.notifyFirstRecharge = false;
		} else if (CCGlobalVariable.notifyFirstRechargeEnter && CCGlobalVariable.activeThreeRecharge) {
			CCGlobalVariable.notifyFirstRecharge = true;
		} else {
			CCGlobalVariable.notifyFirstRecharge = false;
		}

        // Same three-way rule for the 648 first-recharge dot, falling back to
        // notifyFirstRechargeEnter648 and activeFirstRecharge648.
        if (this.activeFirstRecharge648 > 0) {
            CCGlobalVariable.notifyFirstRecharge648 = true;
        } else if (this.activeFirstRecharge648 < 0) {
            CCGlobalVariable.notifyFirstRecharge648 = false;
        } else if (CCGlobalVariable.notifyFirstRechargeEnter648 && CCGlobalVariable.activeFirstRecharge648) {
            CCGlobalVariable.notifyFirstRecharge648 = true;
        } else {
            CCGlobalVariable.notifyFirstRecharge648 = false;
        }

        // All three conditions must hold. CCGlobalVariable.notifyShopDiscounted is the value
        // written by getPayActivityStateWrapper, not the server count on this wrapper.
        if(this.notifyShopDiscounted>0 && CCGlobalVariable.notifyShopDiscountedEnter && CCGlobalVariable.notifyShopDiscounted){
            CCGlobalVariable.notifynotifyShopDiscounted = true;
        } else {
            CCGlobalVariable.notifynotifyShopDiscounted = false;
        }

        // A positive count only raises the Enter flag. The dot itself still depends on the
        // fallback below, so notifyLevelRecharge = 1 with activeLevelRecharge false leaves the dot
        // off.
        if (this.notifyLevelRecharge > 0) {
            CCGlobalVariable.notifyLevelRechargeEnter = true;
        }
        // A negative count clears the dot even if Enter was set earlier.
        if (this.notifyLevelRecharge < 0) {
            CCGlobalVariable.notifyLevelRecharge = false;
        } else if (CCGlobalVariable.notifyLevelRechargeEnter && CCGlobalVariable.activeLevelRecharge) {
            CCGlobalVariable.notifyLevelRecharge = true;
        } else {
            CCGlobalVariable.notifyLevelRecharge = false;
        }

		// The daily, seven-day, total recharge and accumulated-cost blocks below all follow the
		// same three-way rule as the first-recharge block.
		if (this.activeEveryDayRecharge > 0) {
			CCGlobalVariable.notifyEveryDayRecharge = true;
		}  else if (this.activeEveryDayRecharge < 0) {
			CCGlobalVariable.notifyEveryDayRecharge = false;
		} else if (CCGlobalVariable.notifyEveryDayRechargeEnter && CCGlobalVariable.activeEveryDayRecharge) {
			CCGlobalVariable.notifyEveryDayRecharge = true;
		} else {
			CCGlobalVariable.notifyEveryDayRecharge = false;
		}
		if (this.activeSevenDayRecharge > 0) {
			CCGlobalVariable.notifySevenDayRecharge = true;
		} else if (this.activeSevenDayRecharge < 0) {
			CCGlobalVariable.notifySevenDayRecharge = false;
		} else if (CCGlobalVariable.notifySevenDayRechargeEnter && CCGlobalVariable.activeSevenDayRecharge) {
			CCGlobalVariable.notifySevenDayRecharge = true;
		} else {
			CCGlobalVariable.notifySevenDayRecharge = false;
		}

		if (this.activeTotalRecharge > 0) {
			CCGlobalVariable.notifyTotalRecharge = true;
		} else if (this.activeTotalRecharge < 0) {
			CCGlobalVariable.notifyTotalRecharge = false;
		} else if (CCGlobalVariable.notifyTotalRechargeEnter && CCGlobalVariable.activeTotalRecharge) {
			CCGlobalVariable.notifyTotalRecharge = true;
		} else {
			CCGlobalVariable.notifyTotalRecharge = false;
		}

		if (this.activeAccumulatedCost > 0) {
			CCGlobalVariable.notifyAccumulatedCost = true;
		} else if (this.activeAccumulatedCost < 0) {
			CCGlobalVariable.notifyAccumulatedCost = false;
		} else if (CCGlobalVariable.notifyAccumulatedCostEnter && CCGlobalVariable.activeAccumulatedCost){
			CCGlobalVariable.notifyAccumulatedCost = true;
		} else {
			CCGlobalVariable.notifyAccumulatedCost = false;
		}
        
        // Null arrays leave the club's previous pokedex data in place instead of wiping it.
        if (this.notifyPokedex != null) {
            GM.current.playerClub.notifyPokedex = this.notifyPokedex;
        }
        if (this.notifyPokedexNum != null) {
            GM.current.playerClub.notifyPokedexNum = this.notifyPokedexNum;
        }

        // Built only from local flags; activeOutGoldCard comes from the pay-activity sync.
        CCGlobalVariable.notifyOutCard = CCGlobalVariable.activeOutGoldCard && CCGlobalVariable.notifyOutCardEnter;
        
        // When the reply omits this field it is still -99, which takes the negative branch and
        // clears the dot.
        if (this.activeAccumulatedLevelUp > 0)
        {
            CCGlobalVariable.notifyAccumulatedLevelUp = true;
        }
        else if (this.activeAccumulatedLevelUp < 0)
        {
            CCGlobalVariable.notifyAccumulatedLevelUp = false;
        }
        else if (CCGlobalVariable.notifyAccumulatedLevelUpEnter && CCGlobalVariable.activeAccumulatedLevelUp)
        {
            CCGlobalVariable.notifyAccumulatedLevelUp = true;
        }
        else
        {
            CCGlobalVariable.notifyAccumulatedLevelUp = false;
        }
        
        if (this.activeAccumulatedStrength > 0)
        {
            CCGlobalVariable.notifyAccumulatedStrength = true;
        }
        else if (this.activeAccumulatedStrength < 0)
        {
            CCGlobalVariable.notifyAccumulatedStrength = false;
        }
        else if (CCGlobalVariable.notifyAccumulatedStrengthEnter && CCGlobalVariable.activeAccumulatedStrength)
        {
            CCGlobalVariable.notifyAccumulatedStrength = true;
        }
        else
        {
            CCGlobalVariable.notifyAccumulatedStrength = false;
        }
        
        if (this.activeAccumulatedLevelDiamond > 0)
        {
            CCGlobalVariable.notifyAccumulatedLevelDiamond = true;
        }
        else if (this.activeAccumulatedLevelDiamond < 0)
        {
            CCGlobalVariable.notifyAccumulatedLevelDiamond = false;
        }
        else if (CCGlobalVariable.notifyAccumulatedLevelDiamondEnter && CCGlobalVariable.activeAccumulatedLevelDiamond)
        {
            CCGlobalVariable.notifyAccumulatedLevelDiamond = true;
        }
        else
        {
            CCGlobalVariable.notifyAccumulatedLevelDiamond = false;
        }

        // Here only an exact 0 uses the local fallback. Any other value, including the -99
        // default, is tested with > 0, so an omitted field clears the dot.
        if (this.activeAccumulatedLeagueHome == 0)
        {
            CCGlobalVariable.notifyLeagueMatchReward = CCGlobalVariable.notifyLeagueMatchRewardEnter && CCGlobalVariable.activeLeagueMatchReward;
        }
        else
        {
            CCGlobalVariable.notifyLeagueMatchReward = this.activeAccumulatedLeagueHome > 0;
        }

        // Same shape as the league-home block; the fallback uses activeDiscountedSount, which the
        // pay-activity sync sets from its own notifyDrawCardDiscount.
        if (this.notifyDrawCardDiscount == 0)
        {
            CCGlobalVariable.notifyDrawCardDiscount = CCGlobalVariable.notifyDrawCardDiscountEnter && CCGlobalVariable.activeDiscountedSount;
        }
        else
        {
            CCGlobalVariable.notifyDrawCardDiscount = this.notifyDrawCardDiscount > 0;
        }

        // Both rank-reward dots come only from local flags, with no server count.
        CCGlobalVariable.notifyLevelRankReword = CCGlobalVariable.notifyLevelRankRewordEnter && CCGlobalVariable.activeLevelRank;
        CCGlobalVariable.notifyStrengthRankReword = CCGlobalVariable.notifyStrengthRankRewordEnter && CCGlobalVariable.activeLevelRank;
        
        // The array is assigned as-is, so a null from the reply replaces any earlier value.
        CCGlobalVariable.notifySocietyLendCards = this.notifySocietyLendCards;
        CCGlobalVariable.notifySocietyLendCard = (this.notifySocietyBorrowTimes > 0 ? true : false);
        CCGlobalVariable.notifyGoldenPig = CCGlobalVariable.notifyGoldenPigEnter && CCGlobalVariable.activeGoldenPig;
        CCGlobalVariable.notifySpringChangeDress = CCGlobalVariable.notifySpringChangeDressEnter && CCGlobalVariable.activeSpringChangeDress;
        CCGlobalVariable.notifyDrawLots = this.notifyDrawLots > 0 ;

        // && binds tighter than ||, so a positive server count alone lights the dot. Otherwise
        // both the Enter and the active flags must be true.
        CCGlobalVariable.notifyTurntableCardDebris = this.notifyTurntableCardDebris > 0 || CCGlobalVariable.notifyTurntableCardDebrisEnter && CCGlobalVariable.activeTurntableCardDebris;
        // doubleDay is read at indexes 0 to 4, so the reply must carry at least five entries. A
        // slot counts as doubled only when its value is above 1, so a value of 1 gives false.
        CCGlobalVariable.notifyDoubleCarrer = this.doubleDay[0]>1;
        CCGlobalVariable.notifyDoubleEliteCarrer = this.doubleDay[1]>1;
        CCGlobalVariable.notifyDoubleTopspeed = this.doubleDay[2]>1;
        CCGlobalVariable.notifyDoubleArena = this.doubleDay[3]>1;
        CCGlobalVariable.notifyDoubleGoldenAwards = this.doubleDay[4]>1;
        // The overall double-drop activity is on if any one of the five slots is doubled; its dot
        // also needs notifyDoubleDropEnter.
        CCGlobalVariable.activeDoubleDrop = CCGlobalVariable.notifyDoubleCarrer || CCGlobalVariable.notifyDoubleEliteCarrer || CCGlobalVariable.notifyDoubleTopspeed || 
            CCGlobalVariable.notifyDoubleArena || CCGlobalVariable.notifyDoubleGoldenAwards;
        CCGlobalVariable.notifyDoubleDrop = CCGlobalVariable.activeDoubleDrop && CCGlobalVariable.notifyDoubleDropEnter ;
        CCGlobalVariable.notifyBuySoulStoneBox = this.notifyBuySoulStoneBox > 0 || CCGlobalVariable.notifyBuySoulStoneBoxEnter && CCGlobalVariable.activeBuySoulStoneBox;

        // Once the club holds eight seven-day reward entries, the seven-day activity is switched
        // off.
        if (CCGlobalVariable.activeSevenDay && GM.current.playerClub.sevenDayReward.Length == 8) {
            CCGlobalVariable.activeSevenDay = false;
        }

        CCGlobalVariable.notifyHonor = this.notifyHonor>0?true:false;
        CCGlobalVariable.notifyCupMatch = this.notifyCupMatch > 0 ? true : false;
        CCGlobalVariable.notifySuperDrawCard = this.notifySuperDrawCard > 0 ? true : false;
        CCGlobalVariable.notifyItemExchange = this.notifyItemExchange > 0 || CCGlobalVariable.notifyItemExchangeEnter && CCGlobalVariable.activeItemExchange;
        CCGlobalVariable.notifyLoginAward = this.notifyLoginAward > 0 || CCGlobalVariable.notifyLoginAwardEnter && CCGlobalVariable.activeLoginAward;

        CCGlobalVariable.notifyPKMatch = this.notifyPKMatch>0;
        CCGlobalVariable.notifyGoldenDrop = this.notifyGoldenDrop > 0 || CCGlobalVariable.notifyGoldenDropEnter && CCGlobalVariable.activeGoldenDrop;
        CCGlobalVariable.notifyTurntableFixed = this.notifyTurntableFixed > 0 || CCGlobalVariable.notifyTurntableFixedEnter && CCGlobalVariable.activeTurntableFixed;
        CCGlobalVariable.notifyTurntableBestOpen = this.notifyTurntableBestOpen > 0 || CCGlobalVariable.notifyTurntableBestOpenEnter && CCGlobalVariable.activeTurntableBestOpen;
        CCGlobalVariable.notifyTurntableSequenceChange = this.notifyTurntableSequenceChange > 0 || CCGlobalVariable.notifyTurntableSequenceChangeEnter && CCGlobalVariable.activeTurntableSequenceChange;
    }
}

/// <summary>
/// One entry parsed from goldenCardUp: an id, a time and a type id.
/// </summary>
public class FirstGold
{
    public int id;
    public DateTime time;
    public int typeId;
}

/// <summary>
/// Reads league-match sign-up state; the sentinels keep omitted fields from overwriting club data.
/// </summary>
public class GetLeagueMatchSignWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime joinBeginTime = CCObj.default_time;
    [CCAsyncResponse]
    public int nSign = -99;

    public GetLeagueMatchSignWrapper()
    {
        route = "game.playerHandler.getLeagueMatchSign";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // -99 means the reply had no sign value. An nSign of 0 marks the club as signed up, and
        // any other value marks it as not signed up.
        if (nSign != -99)
        {
            GM.current.playerClub.isLeagueSign = nSign;
            GM.current.playerClub.isLeagueMatchSign = (nSign == 0);
        }
        // CCObj.default_time marks a date the reply did not include, so the stored club time is
        // kept.
        if (joinBeginTime != CCObj.default_time)
        {
            GM.current.playerClub.joinBeginTime = joinBeginTime;
        }
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}

/// <summary>
/// Joins the league match; only the times that come back are copied onto the club.
/// </summary>
public class JoinLeagueMatchWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime joinBeginTime = CCObj.default_time;

    public JoinLeagueMatchWrapper()
    {
        route = "game.playerHandler.joinLeagueMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        if (joinBeginTime != CCObj.default_time)
        {
            GM.current.playerClub.joinBeginTime = joinBeginTime;
        }
    }
}

/// <summary>
/// Response values stay on the wrapper; syncToMemory does no more than the base call.
/// </summary>
public class NotifyLeagueMatchRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int leagueVariation;
    [CCAsyncResponse]
    public int curLeagueRank;
    /// <summary>
    /// isShow is a request field, so it is sent to the server rather than filled from the reply.
    /// The -99 default marks it as unset.
    /// </summary>
    [CCAsyncRequest]
    public int isShow = -99; //是否弹提示面板

    public NotifyLeagueMatchRankWrapper()
    {
        route = "game.playerHandler.notifyLeagueMatchRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// The pokedex id is sent with the request; the three returned arrays are read from this object by
/// the caller.
/// </summary>
public class GetPokedexWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int pokedexSmallId;
    [CCAsyncResponse]
    public int[] havePokedex;
    [CCAsyncResponse]
    public int[] newPokedex;
    [CCAsyncResponse]
    public int[] finishPokedex;

    public GetPokedexWrapper()
    {
        route = "game.playerHandler.getPokedex";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Sends a pokedex id and gets back a card id on the wrapper; nothing is copied to global state.
/// </summary>
public class GetPokedexAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int pokedexSmallId;
    [CCAsyncResponse]
    public int cardId;

    public GetPokedexAwardsWrapper()
    {
        route = "game.playerHandler.getPokedexAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// The returned state stays on this object; sync adds nothing beyond the base call.
/// </summary>
public class GetGoldUpStar : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int state;
    
    public GetGoldUpStar()
    {
        route = "game.cardHandler.getGoldUpStar";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// One element of the cup-match champion list in the pay-activity reply.
/// </summary>
public class CupMatchChampion : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string cupMatchName;
}

/// <summary>
/// Fetches which pay and event activities are running and stores them as CCGlobalVariable.activeX
/// flags, which RedPointNotifyWrapper later uses in its fallbacks. It also updates server time,
/// qualify-match date and PK and guild-boss state on the club.
/// </summary>
public class getPayActivityStateWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int activeThreeRecharge;
    [CCAsyncResponse]
    public int activeEveryDayRecharge;
    [CCAsyncResponse]
    public int activeSevenDayRecharge;
    [CCAsyncResponse]
    public int activeTotalRecharge;
    [CCAsyncResponse]
    public int activeAccumulatedCost;
    [CCAsyncResponse]
    public int notifyBuySoulStoneBox;
    [CCAsyncResponse]
    public int notifyItemExchange;
    [CCAsyncResponse]
    public int notifyLoginAward;
    [CCAsyncResponse]
    public int notifyGoldenPig;
    [CCAsyncResponse]
    public int notifySpringChangeDress;
    [CCAsyncResponse]
    public int notifyLanternRiddles;
    [CCAsyncResponse]
    public int activeFirstRecharge648;
    [CCAsyncResponse]
    public int activeLevelRecharge;
    [CCAsyncResponse]
    public int activeGoldenDrop;
    [CCAsyncResponse]
    public int activeTurntableFixed;
    [CCAsyncResponse]
    public int activeTurntableBestOpen;
    [CCAsyncResponse]
    public int activeTurntableSequenceChange;
    [CCAsyncResponse]
    public int activeTurntableHotSpot;
    [CCAsyncResponse]
    public int activeTurntableCardDebris;
    [CCAsyncResponse]
    public int notifyDrawLots;
    [CCAsyncResponse]
    public string goldenCardUp;
    [CCAsyncResponse]
    public DateTime serverCurrentTime;
    [CCAsyncResponse]
    public int drawCardSevenDay;
    [CCAsyncResponse]
    public CupMatchChampion[] notifyCupMatchChampion;

    /****游戏活动红点*****/
    [CCAsyncResponse]
    public int notifyOutGoldCard = -99;
    /// <summary>
    /// -99 defaults mean an omitted field fails every &gt; 0 test below, so the activity reads as
    /// off.
    /// </summary>
    [CCAsyncResponse]
    public int activeAccumulatedLevelUp = -99;
    [CCAsyncResponse]
    public int activeAccumulatedStrength = -99;
    [CCAsyncResponse]
    public int activeAccumulatedLevelDiamond = -99;
    [CCAsyncResponse]
    public int activeAccumulatedLeagueHome = -99;
    [CCAsyncResponse]
    public int activeRank = -99;
    [CCAsyncResponse]
    public int activeStrengthRank = -99;
    [CCAsyncResponse]
    public int activeGuildRank = -99;
    [CCAsyncResponse]
    public int notifyDrawCardDiscount = -99;
    [CCAsyncResponse]
    public int notifyQualifyState = -99;
    [CCAsyncResponse]
    public DateTime qualifyMatchBeginDate = CCObj.default_time;
    [CCAsyncResponse]
    public int notifyCupMatchState = -99;
    [CCAsyncResponse]
    public int pkMatchOpenState = -99;
    [CCAsyncResponse]
    public int pkMatchLevel = -99;
    [CCAsyncResponse]
    public int notifyOpenCrossGiveWeekMonthCard = -99;
    [CCAsyncResponse]
    public int guildWorldBossOpenState = -99;
    [CCAsyncResponse]
    public int notifyShopDiscounted = -99;
    
    public getPayActivityStateWrapper()
	{
		route = "game.taskDailyHandler.getPayActivityState";
    }

    /// <summary>
    /// Cache for the parsed goldenCardUp entries; it is filled on first access and not rebuilt
    /// afterwards.
    /// </summary>
    private FirstGold[] firstGold_;
    [CCIgnore]
    public FirstGold firstGoldItem {
        get {
            return firstItems[0]; 
        }
    }
    [CCIgnore]
    public FirstGold[] firstItems {
        get {
            // An empty goldenCardUp leaves the cache null, so the property returns null.
            if (firstGold_ == null && goldenCardUp != "") {
                string[] strSplit = goldenCardUp.Split(';');
                // A trailing ';' produces an empty last part. Dropping it keeps the array from
                // getting an extra unfilled slot.
                int len = strSplit.Length - 1;
                if (strSplit[len] != "") {
                    len = strSplit.Length;
                }
                firstGold_ = new FirstGold[len];
                for (int i = 0; i < len; i ++) {
                    // Entries that do not split into exactly three parts leave their slot null.
                    string[] par = strSplit[i].Split(',');
                    if (par.Length == 3)
                    {
                        // int.Parse and DateTime.Parse throw on text they cannot read, so every
                        // field of a three-part entry must parse.
                        firstGold_[i] = new FirstGold() { id = int.Parse(par[0]), time = DateTime.Parse(par[1]), typeId = int.Parse(par[2]) };
                    }
                }
            }
            return firstGold_;
        }
    }
    
    public override void syncToMemory()
	{
		base.syncToMemory();

        // The golden-card-up activity counts as active only when the first parsed entry has typeId
        // 0 or 1.
        if (goldenCardUp == "") {
            CCGlobalVariable.activeGoldenCardUp = false;
        } else {
            if (this.firstItems != null) {
                if (this.firstItems[0].typeId == 0 || this.firstItems[0].typeId == 1) {
                    CCGlobalVariable.activeGoldenCardUp = true;
                } else {
                    CCGlobalVariable.activeGoldenCardUp = false;
                }
            } else {
                CCGlobalVariable.activeGoldenCardUp = false;
            }
        }
		// The boolean flag only records whether the value is positive; the raw value is kept
		// separately on the next line.
		if (this.activeThreeRecharge > 0) {
			CCGlobalVariable.activeThreeRecharge = true;
		} else {
			CCGlobalVariable.activeThreeRecharge = false;
		}
		//三倍充值活动类型
		CCGlobalVariable.activeThreeRechargeId = this.activeThreeRecharge;
		if (this.activeEveryDayRecharge > 0) {
			CCGlobalVariable.activeEveryDayRecharge = true;
		} else {
			CCGlobalVariable.activeEveryDayRecharge = false;
		}
		if (this.activeSevenDayRecharge > 0) {
			CCGlobalVariable.activeSevenDayRecharge = true;
		} else {
			CCGlobalVariable.activeSevenDayRecharge = false;
		}
		if (this.activeTotalRecharge > 0) {
			CCGlobalVariable.activeTotalRecharge = true;
		} else {
			CCGlobalVariable.activeTotalRecharge = false;
		}
		if (this.activeAccumulatedCost > 0) {
			CCGlobalVariable.activeAccumulatedCost = true;
		} else {
			CCGlobalVariable.activeAccumulatedCost = false;
		}

        // These flags feed the local fallbacks in RedPointNotifyWrapper.syncToMemory, such as
        // notifyLeagueMatchReward and notifyDrawCardDiscount.
        CCGlobalVariable.activeLeagueMatchReward = this.activeAccumulatedLeagueHome > 0;
        CCGlobalVariable.activeLevelRank = this.activeRank > 0;
        CCGlobalVariable.activeDiscountedSount = this.notifyDrawCardDiscount > 0;
        CCGlobalVariable.activeGoldenPig = this.notifyGoldenPig > 0;
        CCGlobalVariable.activeSpringChangeDress = this.notifySpringChangeDress > 0;
        CCGlobalVariable.activeLanternRiddles = this.notifyLanternRiddles > 0;
        CCGlobalVariable.activeOpenCrossGiveWeekMonthCard = this.notifyOpenCrossGiveWeekMonthCard > 0;
        CCGlobalVariable.activeDrawLots = this.notifyDrawLots > 0;
        CCGlobalVariable.activeTurntableCardDebris = this.activeTurntableCardDebris > 0;

        if (this.activeAccumulatedLevelUp > 0)
        {
            CCGlobalVariable.activeAccumulatedLevelUp = true;
        }
        else
        {
            CCGlobalVariable.activeAccumulatedLevelUp = false;
        }
        
        if (this.activeAccumulatedStrength > 0)
        {
            CCGlobalVariable.activeAccumulatedStrength = true;
        }
        else
        {
            CCGlobalVariable.activeAccumulatedStrength = false;
        }

        // The server's notifyOutGoldCard drives activeOutGoldCard, which the red-point sync uses
        // for notifyOutCard.
        if (this.notifyOutGoldCard > 0)
        {
            CCGlobalVariable.activeOutGoldCard = true;
        }
        else
        {
            CCGlobalVariable.activeOutGoldCard = false;
        }
        
        if (this.activeAccumulatedLevelDiamond > 0)
        {
            CCGlobalVariable.activeAccumulatedLevelDiamond = true;
        }
        else
        {
            CCGlobalVariable.activeAccumulatedLevelDiamond = false;
        }
        if (this.notifyBuySoulStoneBox > 0)
        {
            CCGlobalVariable.activeBuySoulStoneBox = true;
        }
        else
        {
            CCGlobalVariable.activeBuySoulStoneBox = false;
        }

        CCGlobalVariable.activeItemExchange = this.notifyItemExchange > 0;
        CCGlobalVariable.activeLoginAward = this.notifyLoginAward > 0;

        if (this.activeFirstRecharge648 > 0)
        {
            CCGlobalVariable.activeFirstRecharge648 = true;
        }
        else
        {
            CCGlobalVariable.activeFirstRecharge648 = false;
        }
        CCGlobalVariable.activeLevelRecharge = this.activeLevelRecharge > 0;

        // Server time and qualify date are copied only when the reply included them.
        if (this.serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = this.serverCurrentTime;
        }
        if (this.qualifyMatchBeginDate != CCObj.default_time) {
            GM.current.playerClub.qualifyMatchBeginDate = this.qualifyMatchBeginDate;
            // The refresh flag is raised together with each new qualify date.
            GM.current.playerClub.refreshQualifyMatchFlag = true;
        }

        CCGlobalVariable.activeGoldenDrop = this.activeGoldenDrop > 0;
        CCGlobalVariable.activeTurntableFixed = this.activeTurntableFixed > 0;
        CCGlobalVariable.activeTurntableBestOpen = this.activeTurntableBestOpen > 0;
        CCGlobalVariable.activeTurntableSequenceChange = this.activeTurntableSequenceChange > 0;

        // pkMatchLevel is copied raw, so an omitted field stores -99 on the club, while the two
        // open states below become false.
        GM.current.playerClub.pkMatchLevel = this.pkMatchLevel;
        GM.current.playerClub.pkMatchOpenState = this.pkMatchOpenState > 0;
        GM.current.playerClub.guildWorldBossOpenState = this.guildWorldBossOpenState > 0;

        // This flag is one of the three conditions for the shop-discount dot in the red-point
        // sync.
        CCGlobalVariable.notifyShopDiscounted = this.notifyShopDiscounted > 0;

        CCGlobalVariable.activeTurntableHotSpot = this.activeTurntableHotSpot > 0;
    }
}
