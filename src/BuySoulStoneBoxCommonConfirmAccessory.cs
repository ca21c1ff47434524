/*
 * Draws one reward entry: icon, quality border, debris frame, name, count and highlight effect.
 * loadData(ItemGroupItem) branches on the reward's type, looks up the matching entity through
 * CCEntityFactory, and takes every sprite from CMM.current.ui. setTextNumber then writes the
 * count. The int overload draws a team badge by itself. setBastFx and loadFxPodition let callers
 * toggle the effect and find where the icon sits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;

public class BuySoulStoneBoxCommonConfirmAccessory : CCMaskBehaviour
{
	[SerializeField] protected Text rewardGroupCountText_;
	[SerializeField] protected Image rewardGroupImage_;
	[SerializeField] protected Image bgBorder_;
	[SerializeField] protected Image debirsAvatar_;
	[SerializeField] protected Text name_;
    /// <summary>
    /// Kept so setTextNumber, which subclasses may override, can read the count after loading.
    /// </summary>
    protected ItemGroupItem itemGroupItem_;
    private ClassType groupItemType;
	[SerializeField] protected Image fetterImage_;
	[SerializeField] protected Image fetterIconImage_;
	[SerializeField] protected GameObject Fx_;


	/// <summary>
	/// Gives the icon's world position, where callers can place effects.
	/// </summary>
	public Vector3 loadFxPodition(){
		return rewardGroupImage_.transform.position;

	}

    /// <summary>
    /// This is an iterator, so none of the body runs until the caller starts it as a coroutine or
    /// enumerates it. All UI changes happen before its single end-of-frame yield.
    /// </summary>
    public IEnumerator loadData(ItemGroupItem itemGroupItem) {
		groupItemType = itemGroupItem.type;
		// Loads the full card table once; the soul-stone branches use it to map a reward id to a
		// card resId.
		Card[] cards = CCEntityFactory.createBySource<Card> ();
		int headResId = 0;

		itemGroupItem_ = itemGroupItem;
		// The effect, debris frame and border start hidden, and each branch turns back on what it
		// needs. The count text is not reset here, so a Badge or Jersey entry leaves it hidden on
		// a reused instance.
		this.Fx_.gameObject.SetActive (false);

	    debirsAvatar_.gameObject.SetActive (false);
	    bgBorder_.gameObject.SetActive (false);

		// Plain resource types use a type-wide icon, a fixed border index of 1, and a name from
		// the ItemType whose id equals the enum's integer value.
		if (groupItemType == ClassType.ClubExp ||
			groupItemType == ClassType.Money ||
			groupItemType == ClassType.Diamond ||
			groupItemType == ClassType.TacticsMoney ||
			groupItemType == ClassType.Energy ||
			groupItemType == ClassType.PopularityNumbers ||
			groupItemType == ClassType.LeagueCount ||
			groupItemType == ClassType.Cup ||
			groupItemType == ClassType.SocietyCount ||
			groupItemType == ClassType.ExpeditionMoney ||
			groupItemType == ClassType.GoldenAwardsCount ||
			groupItemType == ClassType.PVPScore ||
			groupItemType == ClassType.SocietySum ||
			groupItemType == ClassType.SocietyLeaguePoints ||
			groupItemType == ClassType.SocietyReputationPoints ||
			groupItemType == ClassType.SocietyMoney)
		{ //单个的资源道具
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType);

			bgBorder_.gameObject.SetActive (true);

			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 1);

			var itemType = CCEntityFactory.createBySource<ItemType> ().FirstOrDefault (a => a.id == (int)this.groupItemType);

			name_.text = itemType.name;

		}
		else
		if (groupItemType == ClassType.CardSoulStone){ //魂石
			Item item = CCEntityFactory.create (groupItemType, itemGroupItem.id) as Item;

			// The id 99999 skips the card lookup, hides the debris frame and uses 99999 directly
			// as the icon resource id.
			if (itemGroupItem.id == 99999)
			{
				debirsAvatar_.gameObject.SetActive(false);
				headResId = 99999;
			}
			else
			{
				debirsAvatar_.gameObject.SetActive (true);
				// Takes the resId of the card whose id matches the reward id.
				for (int i = 0, ilen = cards.Length ; i < ilen ; i ++) {
					headResId = cards.FirstOrDefault (a => a.id == itemGroupItem.id).resId;
				}
			}
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, headResId);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, item.qualityId);
			bgBorder_.gameObject.SetActive (true);

			name_.text = item.name;
		}
		else
		if (groupItemType == ClassType.ArmorDebris
			|| groupItemType == ClassType.DesignScrollDebris
			|| groupItemType == ClassType.ConsumeItemDebris
			|| groupItemType == ClassType.FreeArmorDebris){ //装备
			// Equipment-style debris uses the item's own resId for the icon and its qualityId for
			// both frames.
			Item item = CCEntityFactory.create (groupItemType, itemGroupItem.id) as Item;
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, item.resId);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, item.qualityId);
			debirsAvatar_.gameObject.SetActive (true);
			bgBorder_.gameObject.SetActive (true);

			name_.text = item.name;
		}
		else
		if (groupItemType == ClassType.Badge){ //队徽
			// Badges hide the count and use a fixed border index of 5. name_ is not set here, so
			// it keeps any earlier text.
			rewardGroupCountText_.gameObject.SetActive (false);
			debirsAvatar_.gameObject.SetActive (false);

			bgBorder_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
			ClubTeamLogo cardClubBadge = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            // The logo's resType, cast to ClassType, chooses which sprite family the resId
            // indexes.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((ClassType)cardClubBadge.resType, cardClubBadge.resId);
		}
		else
        if (groupItemType == ClassType.Jersey) { //球衣
            // Jerseys leave the border hidden and show only the icon and name.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
            name_.text = cardJersey.name;
        }else
				if (groupItemType == ClassType.Card){ //運動員
			Card card = CCEntityFactory.create<Card> (itemGroupItem.id);
			debirsAvatar_.gameObject.SetActive (false);
			bgBorder_.gameObject.SetActive (true);
			rewardGroupImage_.gameObject.SetActive (true);
            // The border index comes from the club's ability value for this card, not from an item
            // quality.
            int ability = GM.current.playerClub.getCardFIFAAbility(card, true);

            bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, ability);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (ClassType.Card, card.resId);
			name_.text = card.name;
			// Card is the only branch that turns the effect on.
			Fx_.gameObject.SetActive (true);
		}
		else
			if (groupItemType == ClassType.FetterLevelUpDebris){ //球员合体
			Item item = CCEntityFactory.create (groupItemType, itemGroupItem.id) as Item;
			debirsAvatar_.gameObject.SetActive (false);
			bgBorder_.gameObject.SetActive (true);

			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, item.resId);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			name_.text = item.name;

			// These fetter images are optional; when they are unassigned, the entry shows without
			// them.
			if(this.fetterImage_ != null){
				fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris> (item.qualityId);
				// Both fetter images are hidden for item id 99999.
				fetterImage_.gameObject.SetActive (item.id != 99999);
				fetterIconImage_.gameObject.SetActive (item.id != 99999);
			}
		}
		else
    		if (groupItemType == ClassType.CardToCardSoulStone){ //球员魂石
			if (itemGroupItem.type == ClassType.CardToCardSoulStone) {
				// Rewrites the type to CardSoulStone so the item and sprite lookups below use it.
				// groupItemType still holds the original type.
				itemGroupItem.type = ClassType.CardSoulStone;
			}
			Item item = CCEntityFactory.create (itemGroupItem.type, itemGroupItem.id) as Item;

			for (int i = 0, ilen = cards.Length ; i < ilen ; i ++) {
				headResId = cards.FirstOrDefault (a => a.id == itemGroupItem.id).resId;
			}
    		debirsAvatar_.gameObject.SetActive (true);
    		bgBorder_.gameObject.SetActive (true);
			rewardGroupImage_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, item.qualityId);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemGroupItem.type, headResId);
			name_.text = item.name;
		}else if (groupItemType == ClassType.SecretaryCloth) {
            //秘书球衣
            AssistantJersey assistant = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
            // The secretary cloth icon is keyed by the jersey's badgeId, with a fixed border index
            // of 5.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistant.badgeId);

            name_.text = assistant.name;
			bgBorder_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
		}
		else if (groupItemType == ClassType.SecretaryFashionCloth) {
			AssistantJerseyFashion assistantJerseyF = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
			name_.text = assistantJerseyF.name;

			bgBorder_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, assistantJerseyF.qualityId);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyF.badgeId);
		}
		else
		if (groupItemType == ClassType.ConsumeItem){ //消耗品
		        Item item = CCEntityFactory.create (groupItemType, itemGroupItem.id) as Item;
		        bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
		        // Consumables take the icon family from the item's own type rather than from
		        // groupItemType.
		        rewardGroupImage_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
		        bgBorder_.gameObject.SetActive (true);
		        name_.text = item.name;
		}else{ //其它类型的奖励  卷轴 装备
			// Fallback for other types: the icon is indexed by the reward id itself rather than by
			// a resId.
			Item item = CCEntityFactory.create (groupItemType, itemGroupItem.id) as Item;
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, itemGroupItem.id);
			bgBorder_.gameObject.SetActive (true);
			name_.text = item.name;
		}

		// Runs after every branch, so the count text is updated even when a branch hid it.
		setTextNumber();

		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// Finds the logo by id in the whole logo source. A resType other than 202, 21 or 203 leaves
	/// the icon sprite unchanged, though the border is still set.
	/// </summary>
	public void loadData(int badge) {
		rewardGroupCountText_.gameObject.SetActive (false);
		debirsAvatar_.gameObject.SetActive (false);

		ClubTeamLogo logo= CCEntityFactory.createBySource<ClubTeamLogo> ().FirstOrDefault (a => a.id == badge);

        if (logo.resType == 202)
        {
            //国家队
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry,logo.resId);
        }
        else if (logo.resType == 21)
        {
            //个人中心化
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, logo.resId);
        }else if (logo.resType == 203)
        {
            //俱乐部 or system
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.ClubAvatar, logo.resId);
        }
        bgBorder_.gameObject.SetActive(true);
        bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
    }

	/// <summary>
	/// Virtual so subclasses can format or hide the count differently.
	/// </summary>
	protected virtual void setTextNumber() {
		rewardGroupCountText_.text = itemGroupItem_.number.ToString ();
	}


	/// <summary>
	/// Calling with no argument hides the effect; pass true to show it.
	/// </summary>
	public void setBastFx(bool isBset=false){
		Fx_.gameObject.SetActive (isBset);
	}
}
