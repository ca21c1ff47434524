/*
 * Card extends CardBase with table columns, server-filled fields for six armor slots and their
 * enchantments, six free-armor slots, and checks built on them. Server-filled ints default to -99,
 * and the checks treat that as unset because they test for values above 0 or for -99 itself.
 * Several methods read GM.current.playerClub for rentals, items and owned armor, so a current club
 * must exist first. getAttributeFreeArmor sums bonuses through getFreeArmorItem, and StepsLayer
 * rows back the step checks.
 */
using UnityEngine;
using UniLinq;

[System.Serializable]
[CCSyncAll]
public class Card : CardBase {

	[CCTableCol]
	public int skillId5;
	[CCTableCol]
	public int beginStar;
	[CCTableCol]
	public int displayLevelLimit;
	[CCTableCol]
	public int height;
	[CCTableCol]
	public int weight;
	[CCTableCol]
	public string birthday;
	[CCTableCol]
	public string displayAttack;
	[CCTableCol]
	public string displayTech;
	[CCTableCol]
	public string displayDefence;
	[CCTableCol]
	public int callMoney;
	[CCTableCol]
	public string tipsMemo;

	[CCAsyncResponse]
	public int exp = -99;
	[CCAsyncResponse]
	public int energyRate = -99;
    /// <summary>
    /// 装备1 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId1 = -99;
    [CCAsyncResponse]
    public int enchantment1 = -99;
    [CCAsyncResponse]
    public int enchantmentExp1 = -99;
    /// <summary>
    /// 装备2 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId2 = -99;
    [CCAsyncResponse]
    public int enchantment2 = -99;
    [CCAsyncResponse]
    public int enchantmentExp2 = -99;
    /// <summary>
    /// 装备3 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId3 = -99;
    [CCAsyncResponse]
    public int enchantment3 = -99;
    [CCAsyncResponse]
    public int enchantmentExp3 = -99;
    /// <summary>
    /// 装备4 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId4 = -99;
    [CCAsyncResponse]
    public int enchantment4 = -99;
    [CCAsyncResponse]
    public int enchantmentExp4 = -99;
    /// <summary>
    /// 装备5 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId5 = -99;
    [CCAsyncResponse]
    public int enchantment5 = -99;
    [CCAsyncResponse]
    public int enchantmentExp5 = -99;
    /// <summary>
    /// 装备6 强化
    /// </summary>
    [CCAsyncResponse]
    public int armorId6 = -99;
    [CCAsyncResponse]
    public int enchantment6 = -99;
    [CCAsyncResponse]
    public int enchantmentExp6 = -99;

    /// <summary>
    /// These may be null. getFreeArmorItem passes them through unchanged, and
    /// HaveAllMaxQualityFreeArmor treats null as not at quality 5.
    /// </summary>
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra1;
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra2;
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra3;
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra4;
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra5;
    [CCAsyncResponse]
    public FreeArmorExtra freeArmorExtra6;

    /// <summary>
    /// 自由装备
    /// </summary>
    [CCAsyncResponse]
    public int freeArmorId1 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId1 = -99;
    [CCAsyncResponse]
    public int freeArmorId2 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId2 = -99;
    [CCAsyncResponse]
    public int freeArmorId3 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId3 = -99;
    [CCAsyncResponse]
    public int freeArmorId4 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId4 = -99;
    [CCAsyncResponse]
    public int freeArmorId5 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId5 = -99;
    [CCAsyncResponse]
    public int freeArmorId6 = -99;
    [CCAsyncResponse]
    public int freeArmorItemId6 = -99;

    /// <summary>
    /// 球员升阶的数组
    /// </summary>
    StepsLayer[] stepLayers_;

    /// <summary>
    /// 是否可升阶
    /// </summary>
    /// <returns></returns>
    public bool canStepUp() {
			// The whole StepsLayer set is loaded once and kept. Stepping up stops when steps
			// equals its length; for example, 6 rows and steps 6 give false. Otherwise all six
			// armorId slots must hold an id above 0, so an unset -99 slot blocks it.
			if(stepLayers_ == null) {
				stepLayers_ = CCEntityFactory.createBySource<StepsLayer>();
			}
			if(stepLayers_.Length == steps) {
				return false;
			} else {
				return armorId1 > 0 && armorId2 > 0 && armorId3 > 0 && armorId4 > 0 && armorId5 > 0 && armorId6 > 0;
			}
    }

	/// <summary>
	/// Rented cards never qualify. For each fetter entry, the player's items are filtered to
	/// FetterLevelUpDebris with number above 0 that one of the fetter's three item checks accepts.
	/// The method returns true at the first entry that is on, has such items and is limited, and
	/// false if none is.
	/// </summary>
	public bool canLevelUpFetter() {
		if(GM.current.playerClub.isRentCardId(id)) {
			return false;
		}
		bool limitb = false;
		// Floored attribute values of 0 or exactly l leave limitb false. Any other value sets it
		// and stops the scan; for example, values 0, 120, 45 set it at 45.
		int l = 120;
		Item[] items = null;
		for(int i = 0,li = cardFetterAllInfo.Length; i < li; i++) {
			items = null;
			limitb = false;
			if(cardFetterAllInfo[i].cardFetter != null) {
				items = GM.current.playerClub.items.Where(a => {
					if(cardFetterAllInfo[i].cardFetter.getCardFetterItem1(a.id) ||
						cardFetterAllInfo[i].cardFetter.getCardFetterItem2(a.id) ||
							cardFetterAllInfo[i].cardFetter.getCardFetterItem3(a.id)) {
						if(a.type == ClassType.FetterLevelUpDebris) {
							return a.number > 0;
						}
					}
					return false;
				}).ToArray();
			}
			if(cardFetterAllInfo[i].cardFetterServerAttribute != null) {
				int info;
				for(int j = 0,lj = CardBase.AttributeNames.Length; j < lj; j++) {
					info = (int)Mathf.Floor(cardFetterAllInfo[i].cardFetterServerAttribute.getValue<float>(CardBase.AttributeNames[j]));
					if(info != 0 && info != l) {
						limitb = true;
						break;
					}
				}
			} else {
				// An entry without a server attribute counts as limited, so owning matching items
				// is enough when the entry is on.
				limitb = true;
			}
			if(items != null && items.Length > 0) {
				if(cardFetterAllInfo[i].flagOfIsOnFetter) {
					if(limitb || cardFetterAllInfo[i].cardFetterServerAttribute == null) {
						items = null;
						limitb = false;
						return true;
					}
				}
			}
		}
		items = null;
		limitb = false;
		return false;
	}

	/// <summary>
	/// 是否已被强化
	/// </summary>
	/// <returns></returns>
	public bool IsEnchants()
	{
		return enchantment1 > 0 || enchantment2 > 0 || enchantment3 > 0 || enchantment4 > 0 || enchantment5 > 0 || enchantment6 > 0;
	}

	/// <summary>
	/// Reads slot armorIndex (1 to 6) into a scratch FreeArmor. If its itemId is above 0, the
	/// FreeArmor row for that item is shallow-copied and given number 1 plus the slot's id, itemId
	/// and extra. An itemId of 0 or -99 gives null.
	/// </summary>
	public FreeArmor getFreeArmorItem(int armorIndex) {
		FreeArmor freeArmorItem = new FreeArmor();
		switch(armorIndex) {
			case 1:
				freeArmorItem.id = freeArmorId1;
				freeArmorItem.itemId = freeArmorItemId1;
				freeArmorItem.extra = freeArmorExtra1;
				break;
			case 2:
				freeArmorItem.id = freeArmorId2;
				freeArmorItem.itemId = freeArmorItemId2;
				freeArmorItem.extra = freeArmorExtra2;
				break;
			case 3:
				freeArmorItem.id = freeArmorId3;
				freeArmorItem.itemId = freeArmorItemId3;
				freeArmorItem.extra = freeArmorExtra3;
				break;
			case 4:
				freeArmorItem.id = freeArmorId4;
				freeArmorItem.itemId = freeArmorItemId4;
				freeArmorItem.extra = freeArmorExtra4;
				break;
			case 5:
				freeArmorItem.id = freeArmorId5;
				freeArmorItem.itemId = freeArmorItemId5;
				freeArmorItem.extra = freeArmorExtra5;
				break;
			case 6:
				freeArmorItem.id = freeArmorId6;
				freeArmorItem.itemId = freeArmorItemId6;
				freeArmorItem.extra = freeArmorExtra6;
				break;
		}
		if(freeArmorItem.itemId > 0) {
			FreeArmor freeArmorItem_ = (CCEntityFactory.create(ClassType.FreeArmor, freeArmorItem.itemId) as FreeArmor).ShallowCopy();
			freeArmorItem_.number = 1;
			freeArmorItem_.id = freeArmorItem.id;
			freeArmorItem_.itemId = freeArmorItem.itemId;
			freeArmorItem_.extra = freeArmorItem.extra;
			return freeArmorItem_;
		} else {
			return null;
		}
	}

	public bool HaveAllMaxQualityFreeArmor() {
		if(freeArmorExtra1 != null && freeArmorExtra1.quality == 5 &&
		   freeArmorExtra2 != null && freeArmorExtra2.quality == 5 &&
		   freeArmorExtra3 != null && freeArmorExtra3.quality == 5 &&
		   freeArmorExtra4 != null && freeArmorExtra4.quality == 5 &&
		   freeArmorExtra5 != null && freeArmorExtra5.quality == 5 &&
		   freeArmorExtra6 != null && freeArmorExtra6.quality == 5) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Accumulator kept as a field: getAttributeFreeArmor adds into it and resets it to 0 before
	/// returning, so calls must not overlap.
	/// </summary>
	float currentFreeArmorValue;
	int returnFreeArmorValue;
	public override int getAttributeFreeArmor(string propName)
	{
		for(int i = 1; i <= 6; i++) {
			FreeArmor freeArmorItem = getFreeArmorItem(i);
			if(freeArmorItem != null) {
				// Level and random bonuses are added only while the running total over the slots
				// so far is above 0, not this item's own value. Example: base 10, extra level 3
				// and addBuff 2 give 10 + 2 * 2 = 14, then the random attribute for propName is
				// added.
				currentFreeArmorValue += freeArmorItem.getValue<float>(propName);
				if(currentFreeArmorValue > 0) {
					if(freeArmorItem.extra != null && freeArmorItem.extra.level > 1) {
						currentFreeArmorValue += (freeArmorItem.extra.level - 1) * freeArmorItem.addBuff;
					}
					if(freeArmorItem.extra != null && freeArmorItem.extra.randomAttrs != null) {
						currentFreeArmorValue += freeArmorItem.extra.randomAttrs.getValue<float>(propName);
					}
				}
			}
		}
		// The cast truncates toward zero, so 14.7 becomes 14.
		returnFreeArmorValue = (int)currentFreeArmorValue;
		currentFreeArmorValue = 0;
		return returnFreeArmorValue;
	}

	public Card ShallowCopy() {
		return (Card)this.MemberwiseClone();
	}

	[CCAsyncResponse]
	public int state = -99;

	/// <summary>
	/// Rented cards report 3, and a state of 0 reports 1. Any other state, including the unset -99,
	/// is returned as is.
	/// </summary>
	public int CardState{
		get{
			if(GM.current.playerClub.isRentCardId(id)) {
				return 3;
			}
			if(state == 0)
			{
				return 1;
			}
			return state;
		}
	}

	public override int getCardStateBuff(string propName)
	{
		// shootStrength and speed get no state bonus, and neither does an unset state. Otherwise
		// the CardState row with the mapped state's id supplies rate.
		if(propName.Equals("shootStrength")|| propName.Equals("speed")|| CardState == -99) {
			return 0;
		} else {
			return CCEntityFactory.create<CardState>(CardState).rate;
		}
	}

	/// <summary>
	/// Repeats the CardState mapping, so the two must be changed together.
	/// </summary>
	public int getCardState() {
		if(GM.current.playerClub.isRentCardId(id)) {
			return 3;
		}
		if(state == 0) {
			return 1;
		}
		return state;
	}

	private StepsLayer stepsLayer_;

	[CCIgnore]
	public StepsLayer stepsLayer {
		get {
			// Refetched whenever steps no longer matches the cached row's id, so a step change
			// shows on the next read.
			if(stepsLayer_ == null || stepsLayer_.id != steps) {
				stepsLayer_ = CCEntityFactory.create<StepsLayer>(steps);
			}
			return stepsLayer_;
		}
	}
	[CCIgnore]
	public int soulStoneNumber;
	[CCIgnore]
	public bool isRecruit;
	[CCIgnore]
	public bool isLineup;
	[CCIgnore]
	public bool isBench;
	[CCAsyncResponse]
	public int isLock;
	[CCAsyncResponse]
	public int isLineupCardGuest = -99;
	/// <summary>
	/// Returns true at the first armor i whose limitLevel the card's level has reached, that
	/// isWearing reports as not worn in slot i + 1, and that the club owns. Armor whose limitLevel
	/// exceeds level is never counted.
	/// </summary>
	public bool isHasArmorNoWear() {
		bool returnB = false;
		for(int i = 0; i < armors.Length; i++) {
			Armor armor  = armors[i];
			bool isExist = GM.current.playerClub.exist(ClassType.Armor, armor.id);
			if(level < armor.limitLevel) {
				if(isExist) {
				} else {
					continue;
				}
			} else if(!isWearing(armor, i + 1)) {
				if(isExist) {
					returnB = true;
					break;
				} else {
					continue;
				}
			}
		}
		return returnB;
	}

	/// <summary>
	/// This card as a CardModel of a lineup slot: one skill for each of skill slots 1 to 5 that
	/// holds a skill, at that slot's skill level.
	/// </summary>
	public CardModel toSoloCard()
	{
		CardModel model = new CardModel();
		model.mid = id;
		model.name = name;
		System.Collections.Generic.List<CardModel.Skill> skills = new System.Collections.Generic.List<CardModel.Skill>();
		// Field names are built from the slot number, so slot 3 reads skillId3 and skillLevel3
		// through getValue. Slots whose id is 0 or below are left out.
		for (int i = 1; i <= 5; i++)
		{
			int skillId = getValue<int>("skillId" + i);
			if (skillId > 0)
			{
				CardModel.Skill skill = new CardModel.Skill();
				skill.skillId = skillId;
				skill.skillName = CCEntityFactory.create<CardSkill>(skillId).name;
				skill.activeSkillLevel = getValue<int>("skillLevel" + i);
				skills.Add(skill);
			}
		}
		model.skills = skills.ToArray();
		return model;
	}

}

/// <summary>
/// Step tier row with head and border resource ids and a colorId. cardColor fetches the CardColor
/// for colorId on first read and keeps it even if colorId later changes.
/// </summary>
public class StepsLayer : CCTableEnity {

	[CCTableCol]
	public int headResId;
	[CCTableCol]
	public int borderResId;
	[CCTableCol]
	public int colorId;
	[CCTableCol]
	public string memo;

	private CardColor cardColor_;
	[CCIgnore]
	public CardColor cardColor {
		get {
			if(cardColor_ == null) {
				cardColor_ = CCEntityFactory.create<CardColor>(colorId);
			}
			return cardColor_;
		}
	}
}
