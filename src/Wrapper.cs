/*
 * Client-side wrappers for server calls. Each subclass of SyncToMemoryObject sets a route string
 * in its constructor and declares fields tagged CCAsyncRequest or CCAsyncResponse. Most subclasses
 * override syncToMemory to copy response values into the shared GM.current.playerClub state after
 * the base sync runs. Several then call invokeEventListeners so that listeners see the change.
 * Each override first asks IFix.WrappersManagerImpl whether a replacement is registered under a
 * fixed numeric id, and if so hands itself to it and returns. The tk-prefixed methods run only the
 * base sync. ItemGroup, ItemGroupItem and SignClock turn table data into item lists.
 */
using System;
using UnityEngine;
using LitJson;
using System.IO;
using UniLinq;


public class TrainMatchFinaishWrapper : SyncToMemoryObject
{
	public TrainMatchFinaishWrapper()
	{
		route = "game.matchHandler.trainMatchFinaish";
	}
	
	/// <summary>
	/// When a replacement is registered for id 21258, it handles the whole sync and nothing below
	/// runs. Otherwise only the inherited sync runs. Every override in this file starts with this
	/// same check, each with its own id.
	/// </summary>
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21258))
		{
			IFix.WrappersManagerImpl.GetPatch(21258).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	/// <summary>
	/// Runs the inherited sync directly and skips the registered-replacement check in the override
	/// above.
	/// </summary>
	public void tkd()
	{
		base.syncToMemory();
	}
}
public class DownPassCenterTrainMatchFinish : SyncToMemoryObject
{
	public DownPassCenterTrainMatchFinish()
	{
		route = "game.matchHandler.downPassCenterTrainMatchFinish";
	}
	
	/// <summary>
	/// Adds nothing beyond the inherited sync. It uses the same check-then-fallback shape as the
	/// other overrides.
	/// </summary>
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21259))
		{
			IFix.WrappersManagerImpl.GetPatch(21259).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	public void tke()
	{
		base.syncToMemory();
	}
}
public class LongPassTrainMatchFinish : SyncToMemoryObject
{
	public LongPassTrainMatchFinish()
	{
		route = "game.matchHandler.longPassTrainMatchFinish";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21260))
		{
			IFix.WrappersManagerImpl.GetPatch(21260).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	public void tkf()
	{
		base.syncToMemory();
	}
}
public class ChangeBallerFinishWrapper : SyncToMemoryObject
{
	public ChangeBallerFinishWrapper()
	{
		route = "game.matchHandler.changeBallerFinish";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21261))
		{
			IFix.WrappersManagerImpl.GetPatch(21261).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	public void tkg()
	{
		base.syncToMemory();
	}
}
/// <summary>
/// The override below only runs the inherited sync. The response fields itemGroup and matchStar are
/// not copied into playerClub here.
/// </summary>
public class ConditionSkipWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;
	[CCAsyncResponse]
	public int matchStar;
	
	[CCAsyncRequest]
	public MatchType matchType;
	[CCAsyncRequest]
	public int matchSmallId;

	public ConditionSkipWrapper()
	{
		route = "game.matchHandler.conditionSkip";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21262))
		{
			IFix.WrappersManagerImpl.GetPatch(21262).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	public void tkh()
	{
		base.syncToMemory();
	}
}
public class ChangeFormationUnlockWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public int[] formationIds;
	
	[CCAsyncRequest]
	public int formationId;
	
	public ChangeFormationUnlockWrapper()
	{
		route = "game.formationHandler.unlockFormation";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21263))
		{
			IFix.WrappersManagerImpl.GetPatch(21263).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// A null formationIds from the response leaves the club's current list as it is. Listeners
		// are still notified either way.
		if(formationIds != null)
			GM.current.playerClub.formationIds = formationIds;
		GM.current.playerClub.invokeEventListeners();
	}
	
	public void tki()
	{
		base.syncToMemory();
	}
}
public class ChangeFormationWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public Lineup lineup;
	[CCAsyncResponse]
	public Lineup lineupGuest;
	[CCAsyncRequest]
	public int[] cardStartingIds;
	
	[CCAsyncRequest]
	public int[] cardBenchIds;
	
	[CCAsyncRequest]
	public int tatolAbility;
	
	[CCAsyncRequest]
	public int homeOrGuest;
	
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	
	[CCAsyncRequest]
	public string[] lockedCardIdInfos;
	
	public ChangeFormationWrapper()
	{
		route = "game.formationHandler.changeFormation";
	}
	
	/// <summary>
	/// The inherited sync is not called here. Both lineups are overwritten directly from the
	/// response fields, including with null if the response left them unset.
	/// </summary>
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21264))
		{
			IFix.WrappersManagerImpl.GetPatch(21264).__Gen_Wrap_2(this);
			return;
		}
		GM.current.playerClub.lineup = lineup;
		GM.current.playerClub.lineupGuest = lineupGuest;
	}
	
	public void tkj()
	{
		base.syncToMemory();
	}
}
public class CompositeArmorWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public ClassType itemType = ClassType.Armor;
	
	/// <summary>
	/// -99 is the default when no item id is assigned before the call.
	/// </summary>
	[CCAsyncRequest]
	public int itemId = -99;

	public CompositeArmorWrapper()
	{
		route = "game.itemHandler.compositeArmor";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21265))
		{
			IFix.WrappersManagerImpl.GetPatch(21265).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		GM.current.playerClub.invokeEventListeners();
	}
	
	public void tkk()
	{
		base.syncToMemory();
	}
}
public class EliteCareerMatchInfoWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public int[] challengeNumber;
	
	[CCAsyncResponse]
	public int[] eliteBuyTimes;
	
	[CCAsyncResponse]
	public int[] maxChallengeNumber;
	
	[CCAsyncRequest]
	public int matchType;
	
	[CCAsyncResponse]
	public int eliteCareer;
	
	public EliteCareerMatchInfoWrapper()
	{
		route = "game.matchHandler.getMatchInfo";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21266))
		{
			IFix.WrappersManagerImpl.GetPatch(21266).__Gen_Wrap_2(this);
			return;
		}
		// The inherited sync runs first. Each of the three arrays below then replaces the club's
		// copy only when the response supplied it.
		base.syncToMemory();
		if (challengeNumber != null)
		{
			GM.current.playerClub.challengeNumber = challengeNumber;
		}
		
		if (eliteBuyTimes != null)
		{
			GM.current.playerClub.eliteBuyTimes = eliteBuyTimes;
		}
		if (maxChallengeNumber != null)
		{
			GM.current.playerClub.maxChallengeNumber = maxChallengeNumber;
		}
	}
	
	public void tkl()
	{
		base.syncToMemory();
	}
}

/// <summary>
/// No syncToMemory override, so a sync runs only the inherited behaviour. The two encrypted request
/// values are held in long backing fields instead of plain ints.
/// </summary>
public class EliteCareerMatchInputWrapper : SyncToMemoryObject
{
	private long eliteCareerSmallId_;
	
	[CCEncrypt]
	[CCAsyncRequest]
	public int careerSmallId
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21268))
			{
				return IFix.WrappersManagerImpl.GetPatch(21268).__Gen_Wrap_1(this);
			}
			// The stored long is turned back into the int through decryptInt. The setter below
			// stores it through encryptInt, so reads and writes must both go through this
			// property.
			return decryptInt(eliteCareerSmallId_);
		}
		set
		{
			if (IFix.WrappersManagerImpl.IsPatched(21269))
			{
				IFix.WrappersManagerImpl.GetPatch(21269).__Gen_Wrap_16(this, value);
				return;
			}
			eliteCareerSmallId_ = encryptInt(value);
		}
	}
	
	private long matchType_;
	
	[CCEncrypt]
	[CCAsyncRequest]
	public int matchType
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21270))
			{
				return IFix.WrappersManagerImpl.GetPatch(21270).__Gen_Wrap_1(this);
			}
			return decryptInt(matchType_);
		}
		set
		{
			if (IFix.WrappersManagerImpl.IsPatched(21271))
			{
				IFix.WrappersManagerImpl.GetPatch(21271).__Gen_Wrap_16(this, value);
				return;
			}
			matchType_ = encryptInt(value);
		}
	}
	
	[CCAsyncResponse]
	public int outputItemsCount;
	
	public EliteCareerMatchInputWrapper()
	{
		route = "game.matchHandler.challengeMatch";
	}
	
	public void tkm()
	{
		base.syncToMemory();
	}
}
/// <summary>
/// Inherits the settlement behaviour and adds only a request array of float values.
/// </summary>
[Serializable]
public class EliteCareerMatchOutputWrapper : MatchSettlementWrapper
{
	[CCAsyncRequest]
	public float[] returnValues;
}
public class PVPMatchOutputWrapper : MatchSettlementWrapper
{
}
public class EliteSweepMatchWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup[] outGroupArr;
	
	[CCAsyncResponse]
	public ItemGroup sweepGroupArr;
	
	[CCAsyncRequest]
	public MatchType matchType;
	
	[CCAsyncRequest]
	public int matchSmallId;
	
	[CCAsyncRequest]
	public int sweepCount;
	
	public EliteSweepMatchWrapper()
	{
		route = "game.matchHandler.sweepMatch";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21272))
		{
			IFix.WrappersManagerImpl.GetPatch(21272).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// After the inherited sync, the inherited items collection is handed to syncItems. The
		// outGroupArr and sweepGroupArr responses are not touched here.
		GM.current.playerClub.syncItems(items);
	}
	
	public void tkn()
	{
		base.syncToMemory();
	}
}
public class ItemGroup : CCAsyncNetEntity
{
	[CCAsyncResponse]
	[CCTableCol]
	public string contexts;
	
	private ItemGroupItem[] groupItems_;
	
	[CCIgnore]
	public ItemGroupItem firstGroupItem
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21273))
			{
				return IFix.WrappersManagerImpl.GetPatch(21273).__Gen_Wrap_1111(this);
			}
			// Returns the first parsed entry. This depends on groupItems below having built at
			// least one slot.
			return groupItems[0];
		}
	}

	[CCIgnore]
	public ItemGroupItem[] groupItems
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21274))
			{
				return IFix.WrappersManagerImpl.GetPatch(21274).__Gen_Wrap_1110(this);
			}
			// Parses contexts once into groupItems_ and caches the result. If contexts is empty,
			// no array is built and the cached null is returned.
			if (groupItems_ == null && contexts != "")
			{
				string[] strArray = contexts.Split(new char[]
				{
					';'
				});
                // A trailing ';' leaves an empty last segment, which is not counted. For
                // "1,100,5;2,200,3;" the split gives 3 parts with an empty last one, so itemCount
                // is 2. For "1,100,5" there is 1 part, it is not empty, so itemCount is 1.
                int itemCount = strArray.Length - 1;
                if (strArray[itemCount] != "")
                {
                    itemCount = strArray.Length;
                }
                this.groupItems_ = new ItemGroupItem[itemCount];
                for (int i = 0; i < itemCount; i++)
				{
					string[] fields = strArray[i].Split(new char[]
					{
						','
					});
					// Each part must have exactly three comma-separated fields, read as type, id
					// and number. A part with any other count leaves a null slot in the array.
					if (fields.Length == 3)
					{
						this.groupItems_[i] = new ItemGroupItem
						{
							type = (ClassType)int.Parse(fields[0]),
							id = int.Parse(fields[1]),
							number = int.Parse(fields[2])
						};
					}
				}
			}
			return this.groupItems_;
		}
	}
}

public class ItemGroupItem
{
	public int id;
	public ClassType type;
	public int number;
	
	public override string ToString()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21275))
		{
			return IFix.WrappersManagerImpl.GetPatch(21275).__Gen_Wrap_37(this);
		}
		// The number field is printed under the label count.
		return string.Format("[ItemGroupItem id={0}, type={1}, count={2}]", id, type, number);
	}
	
	public string tko()
	{
		return base.ToString();
	}
}
public class SellCardWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int cardIndex;
	
	public SellCardWrapper()
	{
		route = "game.cardHandler.fireCard";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21276))
		{
			IFix.WrappersManagerImpl.GetPatch(21276).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		var ownedCards = GM.current.playerClub.cards;
		// Builds a new array without every card whose id equals cardIndex. If no id matches, the
		// array keeps the same contents. Listeners are then told about the change.
		GM.current.playerClub.cards = ownedCards.Where(x =>
		{
			return !(x.id == cardIndex);
		}).ToArray();
		GM.current.playerClub.invokeEventListeners();
	}
	
	public void tkq()
	{
		base.syncToMemory();
	}
}
public class SetLineupCoachWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int coachId = -99;
	
	[CCAsyncRequest]
	public int tacticsAttackId = -99;
	
	[CCAsyncRequest]
	public int tacticsDefendId = -99;
	
	public SetLineupCoachWrapper()
	{
		route = "game.formationHandler.setCoach";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21278))
		{
			IFix.WrappersManagerImpl.GetPatch(21278).__Gen_Wrap_2(this);
			return;
		}
		// -99 marks a value the caller left unset. Only the fields given real values are written
		// into the home lineup. The inherited sync is not called.
		if (coachId != -99)
		{
			GM.current.playerClub.lineup.coachId = coachId;
		}
		if (tacticsAttackId != -99)
		{
			GM.current.playerClub.lineup.tacticsAttackId = tacticsAttackId;
		}
		if (tacticsDefendId != -99)
		{
			GM.current.playerClub.lineup.tacticsDefendId = tacticsDefendId;
		}
	}
	
	public void tkr()
	{
		base.syncToMemory();
	}
}
public class SetLineupFormationWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int formationId;
	
	[CCAsyncRequest]
	[CCAsyncResponse]
	public int homeOrGuest;
	
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	
	public SetLineupFormationWrapper()
	{
		route = "game.formationHandler.setLineupFormation";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21279))
		{
			IFix.WrappersManagerImpl.GetPatch(21279).__Gen_Wrap_2(this);
			return;
		}
		// homeOrGuest 0 updates the home lineup. Any other value updates the guest lineup.
		if (homeOrGuest == 0)
		{
			GM.current.playerClub.lineup.formationId = formationId;
		}
		else
		{
			GM.current.playerClub.lineupGuest.formationId = formationId;
		}
	}
	
	public void tks()
	{
		base.syncToMemory();
	}
}
public class GetLineupFormationWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public Lineup lineup;
	
	[CCAsyncResponse]
	public Lineup lineupGuest;
	
	[CCAsyncResponse]
	public BorrowCardInfo[] borrowCardInfos;
	
	public GetLineupFormationWrapper()
	{
		route = "game.formationHandler.getLinupInfo";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21280))
		{
			IFix.WrappersManagerImpl.GetPatch(21280).__Gen_Wrap_2(this);
			return;
		}
		// Order matters here. The new lineups are stored first. Rent cards are rebuilt, then the
		// rent cards missing from the new borrowCardInfos are found, deleted, and have their
		// fetters refreshed. Only after that deletion pass is borrowCardInfos stored on the club.
		base.syncToMemory();
		GM.current.playerClub.lineup = lineup;
		GM.current.playerClub.lineupGuest = lineupGuest;
		GM.current.playerClub.SetRentCardsByBorrowCardInfo();
		var rentCardArray = GM.current.playerClub.GetRentCards(LineupMatchType.None);
		if (rentCardArray != null)
		{
			var rt = GM.current.playerClub.GetDelectRentCardIds(rentCardArray, borrowCardInfos);
			// An empty result skips both the deletion and the fetter refresh.
			if (rt.Length != 0)
			{
				var arry = GM.current.playerClub.DeleteRentCard(rt);
				GM.current.playerClub.resetCardFetter(arry, RefreshFetterType.DeleteCards);
			}
		}
		GM.current.playerClub.borrowCardInfos = borrowCardInfos;
	}
	
	public void tkt()
	{
		base.syncToMemory();
	}
}
public class UpdateLineupStrengthWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int homeOrGuest;
	
	[CCAsyncRequest]
	public int tatolAbility;
	
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	
	[CCAsyncRequest]
	public int formationId;
	
	public UpdateLineupStrengthWrapper()
	{
		route = "game.formationHandler.updateLineupStrength";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21284))
		{
			IFix.WrappersManagerImpl.GetPatch(21284).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}
	
	public void tku()
	{
		base.syncToMemory();
	}
}
public class GetFormationBuffsWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	
	[CCAsyncResponse]
	public FormationCost[] formationArray;
	
	public GetFormationBuffsWrapper()
	{
		route = "game.formationHandler.getFormationBuffs";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21285))
		{
			IFix.WrappersManagerImpl.GetPatch(21285).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// The same array is assigned to both the formationBuffs and gameformationBuffs fields, and
		// likewise for formationArray. A null response leaves the existing values unchanged.
		if (formationBuffs != null)
		{
			GM.current.playerClub.formationBuffs = formationBuffs;
			GM.current.playerClub.gameformationBuffs = formationBuffs;
		}
		if (formationArray != null)
		{
			GM.current.playerClub.formationArray = formationArray;
			GM.current.playerClub.gameformationArray = formationArray;
		}
	}
	
	public void tkv()
	{
		base.syncToMemory();
	}
}
public class BuyFormationBuffWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	
	[CCAsyncRequest]
	public int formationBuffId;
	
	public BuyFormationBuffWrapper()
	{
		route = "game.formationHandler.buyFormationBuff";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21286))
		{
			IFix.WrappersManagerImpl.GetPatch(21286).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		if (formationBuffs != null)
		{
			GM.current.playerClub.formationBuffs = formationBuffs;
			GM.current.playerClub.gameformationBuffs = formationBuffs;
		}
	}
	
	public void tkw()
	{
		base.syncToMemory();
	}
}
public class GetFormationBuffByIdWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public FormationBuff formationBuff;
	
	[CCAsyncRequest]
	public int formationId;
	
	public GetFormationBuffByIdWrapper()
	{
		route = "game.formationHandler.getFormationBuffById";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21287))
		{
			IFix.WrappersManagerImpl.GetPatch(21287).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// Replaces only the first buff whose formationId matches, writing the same index i in both
		// formationBuffs and gameformationBuffs. If nothing matches, or either value is null,
		// nothing changes.
		if (formationBuff != null && GM.current.playerClub.formationBuffs != null)
		{
			for (int i = 0; i < GM.current.playerClub.formationBuffs.Length; i++)
			{
				if (GM.current.playerClub.formationBuffs[i].formationId == formationBuff.formationId)
				{
					GM.current.playerClub.formationBuffs[i] = formationBuff;
					GM.current.playerClub.gameformationBuffs[i] = formationBuff;
					break;
				}
			}
		}
	}
	
	public void tkx()
	{
		base.syncToMemory();
	}
}
public class SetLineupNewTacticsAttackIdWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int homeOrGuest;
	
	[CCAsyncRequest]
	public TacticsAttackType attackId;
	
	[CCAsyncRequest]
	public TacticsDefenseType defendId;
	
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	
	/// <summary>
	/// Only a route and request fields are declared here. A sync runs the inherited behaviour
	/// without touching playerClub.
	/// </summary>
	public SetLineupNewTacticsAttackIdWrapper()
	{
		route = "game.formationHandler.setLineupNewTacticsId";
	}
}
public class UpdateStateWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int[] lineupCardIds;
	
	[CCAsyncResponse]
	public int updateStateFreeTimes;
	
	public UpdateStateWrapper()
	{
		route = "game.formationHandler.updateLineupCardState";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21288))
		{
			IFix.WrappersManagerImpl.GetPatch(21288).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// The free-times count from the response always overwrites the club's value, even when it
		// is 0.
		GM.current.playerClub.updateStateFreeTimes = updateStateFreeTimes;
	}
	
	public void tky()
	{
		base.syncToMemory();
	}
}

public class SignClock : CCTableEnity
{
	[CCTableCol]
	public int vipLevel;
	
	[CCTableCol]
	public int itemGroupId;
	
	[CCTableCol]
	public bool isDouble;
	
	[CCTableCol]
	public int signSpeechId;
	
	ItemGroup itemGroup_;
	
	[CCIgnore]
	public ItemGroup itemGroup
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21289))
			{
				return IFix.WrappersManagerImpl.GetPatch(21289).__Gen_Wrap_1072(this);
			}
			// Builds the group from itemGroupId through CCEntityFactory on first access. Later
			// reads return the cached instance.
			if (itemGroup_ == null)
			{
				itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
			}
			return itemGroup_;
		}
	}
}

public class SignClockWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public int signCount;
	
	[CCAsyncResponse]
	public DateTime signTime;
	
	[CCAsyncResponse]
	public ItemGroup itemGroup;
	
	public SignClockWrapper()
	{
		route = "game.playerHandler.signClock";
	}
	
	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(21290))
		{
			IFix.WrappersManagerImpl.GetPatch(21290).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// The sign count and time are copied onto the club. The itemGroup response field is left
		// untouched here.
		GM.current.playerClub.signCount = signCount;
		GM.current.playerClub.signTime = signTime;
	}
	
	public void tkz()
	{
		base.syncToMemory();
	}
}
