/*
 * Holds app-wide notification flags and a per-account record, saved to disk, of which activity
 * entry hints are still pending. It answers red-dot queries by combining that record with live
 * activity and red-point state from DFCGM.current.PRIVORAPlayerClub. The first read of
 * sysDiskActiveData loads or creates the record under a key built from channel, area and account
 * ids. The setters then change that cached record and write it back with saveResponse. The
 * activity properties treat an enter flag of 1 as pending, and the hotspot check compares stored
 * activity id, stage and state snapshots with the current match items.
 */
using UnityEngine;

/// <summary>
/// Static fields are read and written directly by any code. The persisted record and the red-dot
/// properties are instance members, reached through the inherited singleton accessor.
/// </summary>
public class PRIVORAGlobalVariable : PRIVORASingleton<PRIVORAGlobalVariable>
{
	/// <summary>
	/// Has no initializer, so it stays null until something assigns it.
	/// </summary>
	public static int[] notifySocietyLendCards;

	/// <summary>
	/// The lineup flags, down to notifyBuyLineupOnKey, start true, so those hints are raised from
	/// launch until something clears them. Most other notify flags start false.
	/// </summary>
	public static bool notifyLineupTactics = true;

	public static bool notifyLineupSkill = true;

	public static bool notifyLineupPlacementBallers = true;

	public static bool notifyLineupFormation = true;

	public static bool notifyLineupOnKey = true;

	public static bool notifyBuyLineupOnKey = true;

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
	/// The isFinishAll flags and both cloth flags start true. The refresh, enhance, shop, border
	/// and society flags start false.
	/// </summary>
	public static bool isFinishAllArenaLogs_ = true;

	public static bool isFinishAllMails_ = true;

	public static bool isFinishAllBallers_ = true;

	public static bool isFinishAllActivitys_ = true;

	public static bool hasNewGirlCloths_ = true;

	public static bool isNeedRefreshBallerInfo_ = false;

	public static bool isRefreshEamilRed_ = false;

	public static bool isRefreshMatchLogRed_ = false;

	public static bool isCurrentNormalLevel_ = true;

	public static bool isCurrentLevelUnlock_ = false;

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

	/// <summary>
	/// Cached record. It is null until the sysDiskActiveData getter first runs
	/// CreateSysDiskActiveData.
	/// </summary>
	private PRIVORASysDiskActiveData sysDiskActiveData_;

	/// <summary>
	/// Key prefix in the form channelId_areaId_accountId. It is set only in CreateSysDiskActiveData
	/// and passed to every saveResponse call.
	/// </summary>
	private string soleStr_;

	public PRIVORASysDiskActiveData sysDiskActiveData
	{
		get
		{
			if (sysDiskActiveData_ != null)
			{
				return sysDiskActiveData_;
			}
			return CreateSysDiskActiveData();
		}
	}

	private PRIVORASysDiskActiveData CreateSysDiskActiveData()
	{
		// Example: channel 3, area 12 and account 900 give the prefix 3_12_900, and the record is
		// read from 3_12_900_PRIVORASysDiskActiveData.
		soleStr_ = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		sysDiskActiveData_ = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskActiveData>(soleStr_ + "_PRIVORASysDiskActiveData");
		// No saved record for this account. Start with every enter flag at 1 and an empty hotspot
		// snapshot, then save it so the next load finds it.
		if (sysDiskActiveData_ == null)
		{
			sysDiskActiveData_ = new PRIVORASysDiskActiveData();
			sysDiskActiveData_.notifyFirstRechargeEnter = 1;
			sysDiskActiveData_.notifyFirstRechargeEnter648 = 1;
			sysDiskActiveData_.notifyGrowthFundEnter = 1;
			sysDiskActiveData_.notifyEveryDayRechargeEnter = 1;
			sysDiskActiveData_.notifySevenDayRechargeEnter = 1;
			sysDiskActiveData_.notifyAccumulatedRechargeEnter = 1;
			sysDiskActiveData_.notifyAccumulatedCostEnter = 1;
			sysDiskActiveData_.notifyAccumulatedLevelUpEnter = 1;
			sysDiskActiveData_.notifyLevelRankRewardEnter = 1;
			sysDiskActiveData_.notifyTurntableFixedEnter = 1;
			sysDiskActiveData_.notifyTurntableBestOpenEnter = 1;
			sysDiskActiveData_.notifyTurntableSequenceChangeEnter = 1;
			sysDiskActiveData_.notifyTurntableHotspotEnter = 1;
			sysDiskActiveData_.notifyLevelRechargeEnter = 1;
			sysDiskActiveData_.notifyHotMatchItems = new PRIVORASysMatchItemInfo[0];
			sysDiskActiveData_.saveResponse(soleStr_);
		}
		return sysDiskActiveData_;
	}

	/// <summary>
	/// Writes one enter flag and saves the whole record. The default value 0 clears the flag, which
	/// removes the first half of the matching notify property's condition. It uses the backing
	/// field and soleStr_ directly, so sysDiskActiveData must have been read earlier in the
	/// session. A type with no case here leaves the record unchanged, but the record is still
	/// saved.
	/// </summary>
	public void SetSysDiskActiveData(PRIVORAActiveType activityType, int value = 0)
	{
		switch (activityType)
		{
		case PRIVORAActiveType.FirstRecharge:
			sysDiskActiveData_.notifyFirstRechargeEnter = value;
			break;
		case PRIVORAActiveType.FirstRecharge648:
			sysDiskActiveData_.notifyFirstRechargeEnter648 = value;
			break;
		case PRIVORAActiveType.GrowthFund:
			sysDiskActiveData_.notifyGrowthFundEnter = value;
			break;
		case PRIVORAActiveType.EveryDayRecharge:
			sysDiskActiveData_.notifyEveryDayRechargeEnter = value;
			break;
		case PRIVORAActiveType.SevenDayRecharge:
			sysDiskActiveData_.notifySevenDayRechargeEnter = value;
			break;
		case PRIVORAActiveType.AccumulatedRecharge:
			sysDiskActiveData_.notifyAccumulatedRechargeEnter = value;
			break;
		case PRIVORAActiveType.AccumulatedCost:
			sysDiskActiveData_.notifyAccumulatedCostEnter = value;
			break;
		case PRIVORAActiveType.AccumulatedLevelUp:
			sysDiskActiveData_.notifyAccumulatedLevelUpEnter = value;
			break;
		case PRIVORAActiveType.LevelRankReward:
			sysDiskActiveData_.notifyLevelRankRewardEnter = value;
			break;
		case PRIVORAActiveType.TurntableFixed:
			sysDiskActiveData_.notifyTurntableFixedEnter = value;
			break;
		case PRIVORAActiveType.TurntableBestOpen:
			sysDiskActiveData_.notifyTurntableBestOpenEnter = value;
			break;
		case PRIVORAActiveType.TurntableSequenceChange:
			sysDiskActiveData_.notifyTurntableSequenceChangeEnter = value;
			break;
		case PRIVORAActiveType.TurntableHotspot:
			sysDiskActiveData_.notifyTurntableHotspotEnter = value;
			break;
		case PRIVORAActiveType.LevelRecharge:
			sysDiskActiveData_.notifyLevelRechargeEnter = value;
			break;
		}
		sysDiskActiveData_.saveResponse(soleStr_);
	}

	/// <summary>
	/// Replaces the stored hotspot snapshot with copies of each item's activityId, stage and state,
	/// then saves. A null argument stores an empty array. Like SetSysDiskActiveData, it needs the
	/// record to be loaded already.
	/// </summary>
	public void SetSysDiskActiveHotsPotData(PRIVORAMatchItemInfo[] notifyHotMatchItems_)
	{
		PRIVORASysMatchItemInfo[] hotItems;
		if (notifyHotMatchItems_ != null)
		{
			hotItems = new PRIVORASysMatchItemInfo[notifyHotMatchItems_.Length];
			for (int i = 0; i < notifyHotMatchItems_.Length; i++)
			{
				PRIVORASysMatchItemInfo privoRaSysMatchItemInfo = new PRIVORASysMatchItemInfo();
				privoRaSysMatchItemInfo.activityId = notifyHotMatchItems_[i].activityId;
				privoRaSysMatchItemInfo.stage = notifyHotMatchItems_[i].stage;
				privoRaSysMatchItemInfo.state = notifyHotMatchItems_[i].state;
				hotItems[i] = privoRaSysMatchItemInfo;
			}
		}
		else
		{
			hotItems = new PRIVORASysMatchItemInfo[0];
		}
		sysDiskActiveData_.notifyHotMatchItems = hotItems;
		sysDiskActiveData_.saveResponse(soleStr_);
	}

	/// <summary>
	/// This and notifySign pass straight through to the club's red-point state and use no persisted
	/// flag.
	/// </summary>
	public bool notifySevenDaySign
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivitySevenDaySign);
		}
	}

	public bool notifySign
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivitySign);
		}
	}

	/// <summary>
	/// Each activity property from here follows one pattern. It is true when the stored enter flag
	/// is 1 and the activity is active, or when the club's own red point is on. Reading
	/// sysDiskActiveData here also triggers the lazy load. Example: after
	/// SetSysDiskActiveData(FirstRecharge), the flag is 0; with the activity active and the red
	/// point off, the result is false.
	/// </summary>
	public bool notifyFirstRecharge
	{
		get
		{
			if ((sysDiskActiveData.notifyFirstRechargeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.FirstRecharge)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityFirstRecharge))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyFirstRecharge648
	{
		get
		{
			if ((sysDiskActiveData.notifyFirstRechargeEnter648 == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.FirstRecharge648)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityFirstRecharge648))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyEveryDayRecharge
	{
		get
		{
			if ((sysDiskActiveData.notifyEveryDayRechargeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.EveryDayRecharge)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityEveryDayRecharge))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifySevenDayRecharge
	{
		get
		{
			if ((sysDiskActiveData.notifySevenDayRechargeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.SevenDayRecharge)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivitySevenDayRecharge))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyAccumulatedRecharge
	{
		get
		{
			if ((sysDiskActiveData.notifyAccumulatedRechargeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedRecharge)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityAccumulatedRecharge))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyAccumulatedCost
	{
		get
		{
			if ((sysDiskActiveData.notifyAccumulatedCostEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedCost)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityAccumulatedCost))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyAccumulatedLevelUp
	{
		get
		{
			if ((sysDiskActiveData.notifyAccumulatedLevelUpEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedLevelUp)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityAccumulatedLevelUp))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyGrowthFund
	{
		get
		{
			if ((sysDiskActiveData.notifyGrowthFundEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.GrowthFund)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityGrowthFund))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyTurntableFixed
	{
		get
		{
			if ((sysDiskActiveData.notifyTurntableFixedEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableFixed)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityTurntableFixed))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyTurntableBestOpen
	{
		get
		{
			if ((sysDiskActiveData.notifyTurntableBestOpenEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableBestOpen)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityTurntableBestOpen))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyTurntableSequenceChange
	{
		get
		{
			if ((sysDiskActiveData.notifyTurntableSequenceChangeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableSequenceChange)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityTurntableSequenceChange))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyLevelRecharge
	{
		get
		{
			if ((sysDiskActiveData.notifyLevelRechargeEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.LevelRecharge)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityLevelRecharge))
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Same pattern, but the red point checked is ActivityLevelRank rather than one named after the
	/// property.
	/// </summary>
	public bool notifyLevelRankReward
	{
		get
		{
			if ((sysDiskActiveData.notifyLevelRankRewardEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.LevelRankReward)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityLevelRank))
			{
				return true;
			}
			return false;
		}
	}

	public bool notifyTurntableHotspot
	{
		get
		{
			if ((sysDiskActiveData.notifyTurntableHotspotEnter == 1 && DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableHotspot)) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.ActivityTurntableHotspot))
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// True when the current match items differ from the stored snapshot in a way
	/// showHotsPotRedPoint counts as new.
	/// </summary>
	public bool notifySysHotspot
	{
		get
		{
			// No snapshot is stored yet, so any current items at all raise the dot.
			if (sysDiskActiveData.notifyHotMatchItems == null && DFCGM.current.PRIVORAPlayerClub.matchItems != null)
			{
				if (DFCGM.current.PRIVORAPlayerClub.matchItems.Length != 0)
				{
					return true;
				}
				return false;
			}
			// There are no current items, so there is no dot.
			if (DFCGM.current.PRIVORAPlayerClub.matchItems == null)
			{
				return false;
			}
			// More current items than stored ones means the list grew since the snapshot. An equal
			// or smaller count falls through to the per-item check.
			if (sysDiskActiveData.notifyHotMatchItems.Length < DFCGM.current.PRIVORAPlayerClub.matchItems.Length)
			{
				return true;
			}
			// The dot shows if even one current item still qualifies.
			PRIVORAMatchItemInfo[] matchItems = DFCGM.current.PRIVORAPlayerClub.matchItems;
			foreach (PRIVORAMatchItemInfo matchItem in matchItems)
			{
				if (showHotsPotRedPoint(matchItem))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Returns true unless a stored entry with the same activityId clears it. A matching entry
	/// clears it when state and stage are both unchanged, or when the current state is anything but
	/// 1. So only state 1 with a changed stage or state keeps the dot, and once cleared, later
	/// entries cannot set it back. Example: stored id 5 stage 2 state 1 against current id 5 stage
	/// 3 state 1 returns true. Against current id 5 stage 3 state 2 it returns false. An id missing
	/// from the snapshot returns true.
	/// </summary>
	public bool showHotsPotRedPoint(PRIVORAMatchItemInfo matchItem)
	{
		bool result = true;
		for (int i = 0; i < sysDiskActiveData.notifyHotMatchItems.Length; i++)
		{
			if (matchItem.activityId != sysDiskActiveData.notifyHotMatchItems[i].activityId)
			{
				continue;
			}
			if (matchItem.state == sysDiskActiveData.notifyHotMatchItems[i].state)
			{
				if (matchItem.stage == sysDiskActiveData.notifyHotMatchItems[i].stage)
				{
					result = false;
				}
				else if (matchItem.state != 1)
				{
					result = false;
				}
			}
			else if (matchItem.state != 1)
			{
				result = false;
			}
		}
		return result;
	}
}
