/*
 * Fills one shop slot from an ItemsContext and counts down a time limit on the golden-awards
 * board. loadData first hides the per-item markers, then draws icon, quality frame and name,
 * taking them from different sources depending on the item type. It then sets the price, its
 * affordability color, the sold-out and quantity display, and the highlight for the slot's sibling
 * position. Update drives the countdown once loadData has started it. The click path and
 * ShowDiscount are hooks that subclasses override, and both use the context stored by loadData.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店item.
/// </summary>
public class ShopItem : CCMaskBehaviour { 
	//装备品质框

	/// <summary>
	/// 道具品质.
	/// </summary>
	[SerializeField]
	protected Image qualityAvatar_;
	
	/// <summary>
	/// 662新增的筛子.
	/// </summary>
	[SerializeField]
	protected Image JinImage_;
	
	/// <summary>
	/// 小灯0
	/// </summary>
	[SerializeField]
	protected GameObject XiaoDeng_0;
	
	/// <summary>
	/// 小灯1
	/// </summary>
	[SerializeField]
	protected GameObject XiaoDeng_1;

	/// <summary>
	/// 道具图标.
	/// </summary>
	[SerializeField]
	protected  Image itemAvatar_;

	/// <summary>
	/// 碎片图标.
	/// </summary>
	[SerializeField]
	protected  Image debirsAvatar_;
	
	/// <summary>
	/// 道具名称文本.
	/// </summary>
	[SerializeField]
	protected Text itemNameText_;

	/// <summary>
	/// 道具数量文本.
	/// </summary>
	[SerializeField]
	protected Text itemNumberText_;

	/// <summary>
	/// 消耗数量文本.
	/// </summary>
	[SerializeField]
	protected Text consumeNumberText_;

	/// <summary>
	/// 消耗类型图标.
	/// </summary>
	[SerializeField]
	protected Image consumeTypeImage_;

	/// <summary>
	/// 售完图标
	/// </summary>
	[SerializeField]
	protected  Image soldOut_;
	
	/// <summary>
	/// 已拥有的物品.
	/// </summary>
	[SerializeField]
	protected Image haveOut_;

	/// <summary>
	/// 商店item按钮.
	/// </summary>
	[SerializeField]
	protected  Button shopItemButton_;

	/// <summary>
	/// 小红点.
	/// </summary>
	[SerializeField]
	protected  Image greenPoint_;

	/// <summary>
	/// 打折.
	/// </summary>
	[SerializeField]
	protected  Text discount_;
	
	/// <summary>
	/// 缘分的花纹.
	/// </summary>
	[SerializeField]
	protected Image fetterImage_;
	
	/// <summary>
	/// 缘分的小人.
	/// </summary>
	[SerializeField]
	protected Image fetterIconImage_;
	
	/// <summary>
	/// 限时文本.
	/// </summary>
	[SerializeField]
	protected  Text timeText_;

	/// <summary>
	/// The items context.
	/// </summary>
	protected ItemsContext itemsContext_;
	
	/// <summary>
	/// End time of the countdown and the server time it is measured against; both are copied in
	/// loadData only for the golden-awards board.
	/// </summary>
	private DateTime daoqi;
	private DateTime serverCurrentTime;
	/// <summary>
	/// Remaining countdown. Whole days are folded into hh, so hh can go past 23.
	/// </summary>
	private int hh;
	private int mm;
	private int ss;
	/// <summary>
	/// Set only by DaoJiShi when time remains. Update does nothing while it is false.
	/// </summary>
	private bool timeStart;
	private float elapsedAskTime_;
	/// <summary>
	/// Holds the price text's color as set up in the scene, so loadData can restore it after
	/// turning the price red.
	/// </summary>
	private Color consumeNumberColor_;
    
    private void Awake() {
        // Registered once, here, so reloading the same slot with new data adds no extra listeners.
        shopItemButton_.onClick.AddListener(click);
        consumeNumberColor_ = consumeNumberText_.color;
    }

	/// <summary>
	/// 加载数据.
	/// </summary>
	/// <param name="type">类型.</param>
	public virtual void loadData(ItemsContext itemsContext, ShopBoardType type) {
		// The slot may be reused for another item, so these markers are turned off first and
		// switched back on only when the new item calls for them.
		fetterImage_.gameObject.SetActive(false);
		fetterIconImage_.gameObject.SetActive(false);
		haveOut_.gameObject.SetActive(false);
		greenPoint_.gameObject.SetActive(false);
		
		itemsContext_ = itemsContext;
		string itemNameStr = "";
		switch (itemsContext.itemType) {
		case ClassType.Energy:
		case ClassType.GoldenAwardsCount:
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemsContext.itemType);
			debirsAvatar_.gameObject.SetActive(false);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
			// Energy and golden-award entries take their name from the ItemType row whose id
			// equals the enum's integer value.
			itemNameStr = CCEntityFactory.createBySource<ItemType>().FirstOrDefault(a => a.id == (int)itemsContext.itemType).name;
			break;
		case ClassType.Badge:
			ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemsContext.itemId);
			
			itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
			debirsAvatar_.gameObject.SetActive(false);
			itemNameStr = clubTeamLogo.name;
		
			// The owned marker turns on if any badge the club holds has this item's id. Jerseys
			// run the same check against the club's cloths below.
			for (int i = 0; i < GM.current.playerClub.badges.Length; i++) {
				if (GM.current.playerClub.badges[i] == itemsContext.itemId) {
					haveOut_.gameObject.SetActive(true);
				}
			}
			break;
		case ClassType.Jersey:
			CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemsContext.itemId);
			
			itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
			debirsAvatar_.gameObject.SetActive(false);
			itemNameStr = cardJersey.name;
			
			for (int i = 0; i < GM.current.playerClub.cloths.Length; i++) {
				if (GM.current.playerClub.cloths[i] == itemsContext.itemId) {
					haveOut_.gameObject.SetActive(true);
				}
			}
			break;
		default:
			// Any other type is built as an Item from its type and id, and its quality, resId and
			// name drive the rest of this branch.
			Item item = (CCEntityFactory.create(itemsContext.itemType, itemsContext.itemId) as Item);

			//小红点
			if (item.type == ClassType.Armor || item.type == ClassType.ArmorDebris || item.type == ClassType.DesignScroll || item.type == ClassType.DesignScrollDebris) {
				// Lights the green point when a lineup card that is not rented lists this item
				// among its armors and that slot is still empty. For k = 0 the empty slot is read
				// from the card value "armorId1".
				var cards = GM.current.playerClub.getLineupCards();
				for (int i = 0, j = cards.Length; i < j; i++) {
					Card card = cards[i];
					if (!GM.current.playerClub.isRentCardId(card.id)) {
						for (int k = 0, l = card.armors.Length; k < l; k++) {
							Armor cardArmor = card.armors[k];
							if (cardArmor.id == item.id && card.getValue<int>("armorId" + (k + 1)) == 0) {
								greenPoint_.gameObject.SetActive(true);
								break;
							}
						}
						// The break above only leaves the armor loop, so this check stops scanning
						// the remaining cards once a match is found.
						if (greenPoint_.gameObject.activeSelf) {
							break;
						}
					}
				}
			}
			
			//缘分升级材料
			if (item.type == ClassType.FetterLevelUpDebris) {
				var cards = GM.current.playerClub.getLineupCards();
				for (int i = 0, j = cards.Length; i < j; i++) {
					Card card = cards[i];
					if (!GM.current.playerClub.isRentCardId(card.id)) {
						for (int k = 0, l = card.cardFetterAllInfo.Length; k < l; k++) {
							// Only fetters marked as on count. The item matches if the card's
							// CardFetter reports it through any of its three item checks.
							if (card.cardFetterAllInfo[k].flagOfIsOnFetter == true) {
								CardFetter cardFetter = card.cardFetterAllInfo[k].cardFetter;
								if (cardFetter.getCardFetterItem1(item.id) ||
								    cardFetter.getCardFetterItem2(item.id) ||
								    cardFetter.getCardFetterItem3(item.id)) {
									greenPoint_.gameObject.SetActive(true);
									break;
								}
							}
						}
						if (greenPoint_.gameObject.activeSelf) {
							break;
						}
					}
				}
			}

			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			ClassType itemSpriteType = itemsContext.itemType;
			// Debris and soul-stone types use the sprite set of the whole item they belong to,
			// drawn with the same resId. FreeArmorDebris keeps its own type here but still gets
			// the debris overlay below.
			if (itemsContext.itemType == ClassType.ArmorDebris) {
				itemSpriteType = ClassType.Armor;
			}
			if (itemsContext.itemType == ClassType.CardSoulStone) {
				itemSpriteType = ClassType.Card;
			}
			if (itemsContext.itemType == ClassType.ConsumeItemDebris) {
				itemSpriteType = ClassType.ConsumeItem;
			}
			if (itemsContext.itemType == ClassType.DesignScrollDebris) {
				itemSpriteType = ClassType.DesignScroll;
			}
			
			itemAvatar_.sprite = CMM.current.ui.createSprite(itemSpriteType, item.resId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
			if (itemsContext.itemType == ClassType.ArmorDebris ||
			    itemsContext.itemType == ClassType.CardSoulStone ||
			    itemsContext.itemType == ClassType.ConsumeItemDebris ||
			    itemsContext.itemType == ClassType.DesignScrollDebris ||
			    itemsContext.itemType == ClassType.FreeArmorDebris) {
				
				debirsAvatar_.gameObject.SetActive(true);
			} else {
				debirsAvatar_.gameObject.SetActive(false);
				//设置缘分升级材料
				if (itemsContext.itemType == ClassType.FetterLevelUpDebris) {
					fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
					fetterImage_.gameObject.SetActive(item.id == 99999 ? false : true);
					fetterIconImage_.gameObject.SetActive(item.id == 99999 ? false : true);
				}
			}
			itemNameStr = item.name;
			break;
		}
		// The price is shown for every type, after the switch, from the context's consume type and
		// amount.
		consumeTypeImage_.sprite = CMM.current.ui.createSprite(itemsContext.consumeItemType);
		consumeNumberText_.text = itemsContext.consumeItemNumber.ToString();
		// The price turns red when the club cannot pay it, and otherwise keeps its original
		// color.
		if (!GM.current.playerClub.canPay(itemsContext.consumeItemType, itemsContext.consumeItemNumber)) {
			consumeNumberText_.color = Color.red;
		} else {
			consumeNumberText_.color = consumeNumberColor_;
		}
		// A sold-out mark hides the owned mark, even when the ownership check above turned it on.
		if (itemsContext.isSoldOut) {
			soldOut_.gameObject.SetActive(true);
			haveOut_.gameObject.SetActive(false);
		} else {
			soldOut_.gameObject.SetActive(false);
		}
		// A quantity of 5 shows "5" in the number text and appends "X5" to the name. A quantity of
		// 1 or less clears the number text.
		if (itemsContext.itemNumber > 1) {
			itemNumberText_.text = itemsContext.itemNumber.ToString();
			itemNameText_.text = itemNameStr + "X" + itemsContext.itemNumber.ToString();
		} else {
			itemNumberText_.text = "";
			itemNameText_.text = itemNameStr;
		}

		#region 662改变,玩家首次进入商店显示筛子
		// On boards other than the normal shop, slots at sibling index 0 and 8 show the highlight
		// image and turn off both lamps. This step never turns them back off.
		if (type != ShopBoardType.ShopNormalBoard) {
			if (this.transform.GetSiblingIndex() == 0 || this.transform.GetSiblingIndex() == 8) {
				JinImage_.gameObject.SetActive(true);
				
				XiaoDeng_0.gameObject.SetActive(false);
				XiaoDeng_1.gameObject.SetActive(false);
			}	
		}
		#endregion
		
		if (type == ShopBoardType.ShopGoldenAwardsBoard)
		{
			daoqi = itemsContext.countdown;
			serverCurrentTime = GM.current.playerClub.serverCurrentTime;
			DaoJiShi();
		}
		
		// Runs last, so an override sees the slot after all the standard fields have been filled
		// in.
		ShowDiscount(itemsContext);
	}

	/// <summary>
	/// 金苹果倒计时
	/// </summary>	
	private void DaoJiShi()
	{
		// Example: 1 day 3 h 5 m 0 s left gives hh = 27, mm = 5, ss = 0. If the end time has
		// already passed, the time text is hidden and no countdown starts.
		if (daoqi > serverCurrentTime)
		{
			TimeSpan daoJiShi = daoqi - serverCurrentTime;
			int day = daoJiShi.Days;
			if (day > 0)
				hh = day * 24 + daoJiShi.Hours;
			else
				hh = daoJiShi.Hours;
			mm = daoJiShi.Minutes;
			ss = daoJiShi.Seconds;
			timeStart = true;
			setTimeText();
			return;
		}
		timeText_.gameObject.SetActive(false);

	}
	
	private void setTimeText()
	{
		// Once more than 24 hours are left, whole days are shown, rounded up by one. hh = 27 shows
		// 27/24 + 1 = 2 days, and hh = 50 shows 3 days. At 24 hours or less it shows a zero-padded
		// (HH:MM:SS).
		if (hh > 24) {
			timeText_.text = (hh / 24 + 1).ToString() + "天";
			return;
		}
		timeText_.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
	}

	void Update() {
		if (timeStart) {
			elapsedAskTime_ += Time.deltaTime;
			// Counts one step each time more than a second of frame time has built up. The
			// leftover time is dropped, not carried over.
			if (elapsedAskTime_ > 1) {
				elapsedAskTime_ = 0;
				// Borrows the way a clock does. At 00:00 a step takes one hour and sets mm and ss
				// to 59; when all three are zero the countdown stops and the text is cleared.
				if (ss <= 0)
				{
					if (mm <= 0)
					{
						if (hh <= 0)
						{
							timeStart = false;
							timeText_.text = "";
						}
						else
						{
							hh = hh - 1;
							mm = 59;
							ss = 59;;
						}
					}
					else
					{
						mm = mm - 1;
						ss = 59;
					}
				}
				else
				{
					ss = ss - 1;
				}
				// The text is skipped on the step that ends the countdown, so the cleared text
				// stays empty.
				if (timeStart)
				{
					setTimeText();
				}
			}
		}
	}
	
	/// <summary>
	/// 显示折扣
	/// </summary>
	/// <param name="itemsContext">The items context.</param>
	protected virtual void ShowDiscount(ItemsContext itemsContext) {
	}

	/// <summary>
	/// The coroutine starts before the sound plays. Overrides of OnShopItemClick run as a coroutine
	/// on this object.
	/// </summary>
	protected void click() {
		StartCoroutine(OnShopItemClick());
		CMM.current.playSoundEffect("Audio/hitButton");
	}
	
	/// <summary>
	/// 点击 item.
	/// </summary>
	protected virtual IEnumerator OnShopItemClick() {
		// Without loaded data the click does nothing. Subclasses add the purchase flow after this
		// check.
		if (itemsContext_ == null) {
			yield break;
		}
	}
}
