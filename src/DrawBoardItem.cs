/*
 * Drives one card-draw tile. loadData takes a draw definition and fills icons, price sprites, memo
 * text and lock state. refreshTimeCounter then reads server times from the player club to choose a
 * free, paid, discounted or expired display, and it seeds a countdown that Update ticks once per
 * second; daily SevenDaysEveryDay draws also get a second countdown for the event end. A click
 * goes through buyClick, which either starts onBuyClick at once or opens a confirmation that leads
 * to BuyClick. Both coroutines sync a DrawCardsWrapper with the server, write its results to
 * memory, refresh the timers and open result boards, while buttonIsClicked blocks repeat clicks
 * until the path ends or is cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

/// <summary>
/// Holds the state for one tile. The serialized fields are wired in the prefab, and the public
/// Sprite fields supply the price-label images that loadData and refreshTimeCounter swap between.
/// </summary>
public class DrawBoardItem : MonoBehaviour
{
	[SerializeField]
	protected Button buyButton_;

	[SerializeField]
	protected Image currencyImage_;

	[SerializeField]
	protected Text currencyText_;

	[SerializeField]
	protected Image currencyNumImage_;

	[SerializeField]
	protected Text memoTenTimesText_;

	[SerializeField]
	protected Text freeTimeText_;

	[SerializeField]
	protected Image memoImage_;

	[SerializeField]
	protected Text freeText_;

	public GuideStep3_2 guideStep3_2_;

	public GuideStep5_121 guideStep5_121_;

	public GuideStep6_201 guideStep6_201;

	[SerializeField]
	protected Image posImage_;

	[SerializeField]
	protected Image freeRedPoint_;

	[SerializeField]
	protected GameObject BanJiaPoint_;

	[SerializeField]
	protected Text limitFreeTimeText_;

	[SerializeField]
	protected Text discountedTimeText_;

	public DrawBoard drawBoard_;

	[SerializeField]
	protected Image lockImage_;

	[SerializeField]
	protected GameObject devrusiImage_;

	/// <summary>
	/// Price as a percentage: the cost is costNumber * discountValue / 100 with integer division.
	/// At 100 the full price is charged, and 80 on a cost of 280 gives 224. loadData overwrites
	/// this value from the player club.
	/// </summary>
	private int discountValue = 100;

	/// <summary>
	/// Set by loadData from the player club. Together with BanJiaPoint_ being active, it selects
	/// both the discount confirmation path and the discount countdown.
	/// </summary>
	private bool isDiscount = false;

	public Sprite drawBoardItemFree_;

	public Sprite drawBoardItem280_;

	public Sprite drawBoardItem224_;

	public Sprite drawBoardItem196_;

	public Sprite drawBoardItem1764_;

	public Sprite drawBoardItem2016_;

	public Sprite drawBoardItem2520_;

	public Sprite drawBoardItemExtracted;

	public Sprite drawBoardItem140_;

	public Sprite drawBoardItem1230_;

	[SerializeField]
	protected Image drawBoardItemBan_;

	public Sprite drawBoardItemBan1_;

	public Sprite drawBoardItemBan2_;

	/// <summary>
	/// dd, hh, mm and ss hold one shared countdown for whichever timed mode refreshTimeCounter
	/// picked; timeStart lets Update tick it.
	/// </summary>
	private bool timeStart = false;

	private int dd;

	private int hh;

	private int mm;

	private int ss;

	private float elapsedTime_ = 0f;

	/// <summary>
	/// A second countdown, used only for the end of a SevenDaysEveryDay event, so it can run
	/// alongside the next-free countdown.
	/// </summary>
	private bool limitTimeStart = false;

	private int limitdd;

	private int limithh;

	private int limitmm;

	private int limitss;

	private float limitElapsedTime_ = 0f;

	/// <summary>
	/// Cap used in the ten-draw memo: the number shown is maxCount minus the draws already counted,
	/// e.g. 20 - 7 = 13.
	/// </summary>
	private int maxCount = 20;

	private DrawCard drawCard_;

	private ListAndExpireTime drawCardListAndTime_;

	private DateTime nextDiamondTime;

	/// <summary>
	/// Snapshot taken in refreshTimeCounter. buyClick's free-time checks compare against this
	/// value, not against the running countdown.
	/// </summary>
	private DateTime serverCurrentTime;
    
    private DateTime discountEndTime;

	private DateTime reAwardPayToFreeTime;

	private DateTime endPayToFreeTime;

	/// <summary>
	/// Bonus amount copied from drawCard_.giveMoney and shown in the confirmation messages.
	/// </summary>
	private int extraMoneyBase_;

	/// <summary>
	/// Set when this draw id appears in firstDrawList; nothing in this class resets it to false.
	/// </summary>
	private bool b_isFirstTenTimes_;

	/// <summary>
	/// Re-entry guard. It is set when a purchase path starts and cleared on cancel, on a server
	/// error, on a not-enough message and at the end of the draw coroutines.
	/// </summary>
	private bool buttonIsClicked;

	/// <summary>
	/// Hides the currency and free labels and clears the texts. loadData and refreshTimeCounter set
	/// these again, so their order relative to Start decides what stays visible. The click listener
	/// is added here, once per instance.
	/// </summary>
	private void Start()
	{
		currencyText_.gameObject.SetActive(value: false);
		freeText_.gameObject.SetActive(value: false);
		buyButton_.onClick.AddListener(buyClick);
		freeTimeText_.text = "";
		if (discountedTimeText_ != null)
		{
			discountedTimeText_.text = "";
		}
		limitFreeTimeText_.gameObject.SetActive(value: false);
		gameObject.transform.runAction(new CCScaleTo(1f, 0.2f));
	}

	public void loadData(ListAndExpireTime drawCardListAndTime, DrawBoard drawBoard, int openState = 1)
	{
		drawBoard_ = drawBoard;
		freeRedPoint_.gameObject.SetActive(value: false);
		drawCardListAndTime_ = drawCardListAndTime;
		// Builds the draw definition from the id; every later decision in this class reads
		// drawCard_, so loadData must run before any click.
		drawCard_ = CCEntityFactory.create<DrawCard>(drawCardListAndTime.id);
		extraMoneyBase_ = drawCard_.giveMoney;
        isDiscount = GM.current.playerClub.isDiscountendDraw(drawCard_.id);
        discountValue = GM.current.playerClub.DiscountValue(drawCard_.id);
        // Locks card-group draws while the club level is below teamCardShowLevel; buyClick repeats
        // the same test to block the purchase.
        if (lockImage_ != null)
		{
			lockImage_.gameObject.SetActive(drawCard_.type == DrawCardType.CardGroup && GM.current.playerClub.teamCardShowLevel > GM.current.playerClub.level);
		}
		if (null != devrusiImage_)
		{
			devrusiImage_.gameObject.SetActive(drawCard_.type == DrawCardType.CardGroup);
		}
		memoTenTimesText_.text = drawCard_.firstTenTimesMemo;
		// Linear scan of firstDrawList; a match marks this draw as having a first-ten-times entry.
		for (int i = 0; i < GM.current.playerClub.firstDrawList.Length; i++)
		{
			if (drawCard_.id == GM.current.playerClub.firstDrawList[i])
			{
				b_isFirstTenTimes_ = true;
			}
		}
		if (GM.current.playerClub.drawTenTimesList != null)
		{
			for (int j = 0; j < GM.current.playerClub.drawTenTimesList.Length; j++)
			{
				// The ten-draw memo replaces the first-ten-times memo when the draw is in
				// firstDrawList or has no such memo; e.g. a count of 7 shows 13 remaining.
				if (drawCard_.id == GM.current.playerClub.drawTenTimesList[j].id && (b_isFirstTenTimes_ || drawCard_.firstTenTimesMemo.Equals("")))
				{
					memoTenTimesText_.text = string.Format(drawCard_.tenTimesMemo, maxCount - GM.current.playerClub.drawTenTimesList[j].drawTenTimesCount);
				}
			}
		}
		if (drawCard_.currencyType == ClassType.ConsumeItem)
		{
			currencyImage_.sprite = CMM.current.ui.createSprite(drawCard_.currencyType, drawCard_.consumeItemId);
		}
		else if (drawCard_.currencyType == ClassType.Diamond)
		{
			currencyImage_.sprite = CMM.current.ui.createSprite(drawCard_.currencyType);
		}
		// Price sprites are picked by draw count (1 or 10) and by whether this is a FetterLevelUp
		// draw; any other count leaves the sprite unchanged.
		if (drawCard_.times == 1)
		{
			freeTimeText_.gameObject.SetActive(value: true);
			if (drawCard_.type == DrawCardType.FetterLevelUp)
			{
				currencyNumImage_.sprite = drawBoardItem140_;
			}
			else
			{
				currencyNumImage_.sprite = drawBoardItem280_;
			}
		}
		else if (drawCard_.times == 10)
		{
			freeTimeText_.gameObject.SetActive(value: false);
			if (drawCard_.type == DrawCardType.FetterLevelUp)
			{
				currencyNumImage_.sprite = drawBoardItem1230_;
			}
			else
			{
				currencyNumImage_.sprite = drawBoardItem2520_;
			}
		}
		currencyText_.text = drawCard_.costNumber.ToString();
		if (drawCard_.type == DrawCardType.HasItems)
		{
			currencyText_.text = $"消耗：{drawCard_.costNumber}(持有:{drawCard_.costNumber})";
		}
		freeText_.text = "";
		// A discount replaces the price sprite: a discountValue of 80 selects one sprite pair and
		// any other value the other pair. BanJiaPoint_ is switched on here only for ten-draws, and
		// that flag later gates the discount buy path and the discount countdown.
		if (isDiscount && drawCard_.type != DrawCardType.Guide)
		{
			if (drawCard_.times == 1)
			{
				currencyNumImage_.sprite = ((discountValue == 80 ) ? drawBoardItem224_ : drawBoardItem196_);
				drawBoardItemBan_.sprite = ((discountValue == 80 ) ? drawBoardItemBan2_ : drawBoardItemBan1_);
			}
			else if (drawCard_.times == 10)
			{
				currencyNumImage_.sprite = ((discountValue == 80 ) ? drawBoardItem2016_ : drawBoardItem1764_);
				drawBoardItemBan_.sprite = ((discountValue == 80 ) ? drawBoardItemBan2_ : drawBoardItemBan1_);
				BanJiaPoint_.SetActive(value: true);
			}
		}
		else
		{
			BanJiaPoint_.SetActive(value: false);
		}
		memoImage_.sprite = CMM.current.ui.createSprite<DrawCard>(drawCard_.resId);
		posImage_.gameObject.SetActive(value: false);
		// A textImage of 0 means the tile has no overlay text image.
		if (drawCard_.textImage != 0)
		{
			posImage_.sprite = CMM.current.ui.createSprite<DrawCard>(drawCard_.textImage);
			posImage_.gameObject.SetActive(value: true);
		}
		// Runs last so the timed states can override the price sprite and labels set above.
		refreshTimeCounter();
	}

	/// <summary>
	/// Shows the tile as free. buyClick compares the price sprite against drawBoardItemFree_, so
	/// this also changes which purchase branch a click takes.
	/// </summary>
	public void guildeLimit()
	{
		currencyNumImage_.sprite = drawBoardItemFree_;
		currencyImage_.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Chooses one path per click, tested in this order: level lock, used-up daily free draw,
	/// guide-driven draw, discounted confirmation, free draw, then the normal confirmation. Paths
	/// that start onBuyClick skip both the confirmation and the diamond check in BuyClick.
	/// </summary>
	private void buyClick()
	{
		if (buttonIsClicked)
		{
			return;
		}
		// The lock branch returns before buttonIsClicked is set, so the tile stays clickable.
		if (drawCard_.type == DrawCardType.CardGroup && GM.current.playerClub.teamCardShowLevel > GM.current.playerClub.level)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("{0}级开放卡组球探！"), GM.current.playerClub.teamCardShowLevel));
		}
		else
		{
			buttonIsClicked = true;
			// Clamps a negative ticket count to 0 before the price arithmetic below.
			GM.current.playerClub.scoutTicket = ((GM.current.playerClub.scoutTicket > 0) ? GM.current.playerClub.scoutTicket : 0);
			// For daily draws the displayed sprite is the state: anything other than the free
			// sprite means no free draw is left.
			if (drawCard_.type == DrawCardType.SevenDaysEveryDay && currencyNumImage_.sprite != drawBoardItemFree_)
			{
				CMM.current.ui.showSingletonMessage(l.localize("免费抽卡次数已用完！") );
				buttonIsClicked = false;
			}
			else if (GM.current.playerClub.needGuide(6100) && !GM.current.playerClub.needGuide(6201) )
			{
				// While needGuide(6100) holds and needGuide(6201) does not, the draw starts with
				// no confirmation.
				StartCoroutine(onBuyClick());
			}
			else if (isDiscount&& BanJiaPoint_.activeSelf && drawCard_.costNumber <= GM.current.playerClub.diamond && currencyNumImage_.sprite != drawBoardItemFree_)
			{
				// Reached when the discount is active with BanJiaPoint_ shown, the undiscounted
				// costNumber fits the diamond balance and the tile is not free. It builds the same
				// kind of message as the general path below.
				string msg = "";
				string text = "";
				// The gift noun in the message follows the draw type.
				if (drawCard_.type == DrawCardType.FetterLevelUp)
				{
					text = "默契卡";
				}
				else if (drawCard_.type == DrawCardType.CardGroup)
				{
					text = "卡组合约碎片";
				}
				else
				{
					text = "球员";
				}
				if (drawCard_.times == 1)
				{
					// If tickets cover the discounted price, the message names that price.
					// Otherwise it names the shortfall, shown twice: once as the diamonds spent
					// and once as the tickets gained. Example: a price of 224 with 100 tickets
					// gives 124.
					if (GM.current.playerClub.scoutTicket >= drawCard_.costNumber * discountValue / 100)
					{
						msg = string.Format(l.localize("确定用{0} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n购买<color=red>{1}金币</color>(<color=#FF6400>同时获赠一个{2}</color>)吗?"), drawCard_.costNumber * discountValue / 100, extraMoneyBase_, text);
					}
					else
					{
						msg = string.Format(l.localize("球探卷不足\n是否确定用{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n 购买<color=red>{2}金币</color>(<color=#FF6400>同时获赠一个{3}</color>)吗?"), drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, extraMoneyBase_, text);
					}
				}
				else if (drawCard_.times == 10)
				{
					if (GM.current.playerClub.scoutTicket >= drawCard_.costNumber * discountValue / 100)
					{
						msg = string.Format(l.localize("确定用{0} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n购买<color=red>{1}金币</color>(<color=#FF6400>同时获赠十个{2}</color>)吗?"), drawCard_.costNumber * discountValue / 100, extraMoneyBase_, text);
					}
					else
					{
						msg = string.Format(l.localize("球探卷不足\n是否确定用{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n 购买<color=red>{2}金币</color>(<color=#FF6400>同时获赠十个{3}</color>)吗?"), drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, extraMoneyBase_, text);
					}
				}
				// Confirming starts BuyClick. Cancelling only clears the guard, so closing the
				// dialog leaves the tile clickable.
				ConfirmBoard _confirmBoard = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", msg);
				_confirmBoard.OnConfirm = delegate
				{
					StartCoroutine(BuyClick());
				};
				_confirmBoard.OnCancel = delegate
				{
					buttonIsClicked = false;
				};
			}
			else if ((drawCard_.id == 16 && nextDiamondTime <= serverCurrentTime) || (drawCard_.type == DrawCardType.SevenDaysEveryDay && reAwardPayToFreeTime <= serverCurrentTime))
			{
				// Free draw for draw id 16 once its next free time has passed, or for a daily draw
				// whose re-award time has passed. Both times come from the last refreshTimeCounter
				// snapshot.
				StartCoroutine(onBuyClick());
			}
			else
			{
				// General paid path; it builds the confirmation with the same price formula and
				// message choice as the discount branch.
				string msg2 = "";
				string giftName = "";
				if (drawCard_.type == DrawCardType.FetterLevelUp)
				{
					giftName = "默契卡";
				}
				else if (drawCard_.type == DrawCardType.CardGroup)
				{
					giftName = "卡组合约碎片";
				}
				else
				{
					giftName = "球员";
				}
				if (drawCard_.times == 1)
				{
					if (GM.current.playerClub.scoutTicket >= drawCard_.costNumber * discountValue / 100)
					{
						msg2 = string.Format(l.localize("确定用{0} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n购买<color=red>{1}金币</color>(<color=#FF6400>同时获赠一个{2}</color>)吗?"), drawCard_.costNumber * discountValue / 100, extraMoneyBase_, giftName);
					}
					else
					{
						msg2 = string.Format(l.localize("球探卷不足\n是否确定用{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n 购买<color=red>{2}金币</color>(<color=#FF6400>同时获赠一个{3}</color>)吗?"), drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, extraMoneyBase_, giftName);
					}
				}
				else if (drawCard_.times == 10)
				{
					if (GM.current.playerClub.scoutTicket >= drawCard_.costNumber * discountValue / 100)
					{
						msg2 = string.Format(l.localize("确定用{0} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n购买<color=red>{1}金币</color>(<color=#FF6400>同时获赠十个{2}</color>)吗?"), drawCard_.costNumber * discountValue / 100, extraMoneyBase_, giftName);
					}
					else
					{
						msg2 = string.Format(l.localize("球探卷不足\n是否确定用{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n 购买<color=red>{2}金币</color>(<color=#FF6400>同时获赠十个{3}</color>)吗?"), drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket, extraMoneyBase_, giftName);
					}
				}
				ConfirmBoard _confirmBoard2 = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", msg2);
				_confirmBoard2.OnConfirm = delegate
				{
					StartCoroutine(BuyClick());
				};
				_confirmBoard2.OnCancel = delegate
				{
					buttonIsClicked = false;
				};
			}
		}
	}

	/// <summary>
	/// Paid draw after confirmation: it checks diamonds, syncs the draw with the server, then shows
	/// results chosen by draw count, item type and card ability.
	/// </summary>
	private IEnumerator BuyClick()
	{
		GM.current.playerClub.scoutTicket = ((GM.current.playerClub.scoutTicket > 0) ? GM.current.playerClub.scoutTicket : 0);
		// Diamonds needed are the discounted price minus the tickets held. For example, a price of
		// 224 with 100 tickets and 120 diamonds gives 124 > 120 and stops here. When tickets cover
		// the price, the left side is zero or negative and the check passes.
		if (drawCard_.costNumber * discountValue / 100 - GM.current.playerClub.scoutTicket > GM.current.playerClub.diamond)
		{
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
			buttonIsClicked = false;
			yield break;
		}
		DrawCardsWrapper drawCardsWrapper = new DrawCardsWrapper();
		drawCardsWrapper.drawCardId = drawCard_.id;
		// Waits for the server response; on error the guard is cleared and nothing else changes.
		yield return StartCoroutine(drawCardsWrapper.sync());
		if (drawCardsWrapper.hasServerError)
		{
			buttonIsClicked = false;
			yield break;
		}
		// Results go to memory before refreshTimeCounter so the timers read the new server times.
		drawCardsWrapper.syncToMemory();
		refreshTimeCounter();
		if (drawCard_.times == 1)
		{
			// Single draw: the ability is read from a card built from the first item's id. It
			// chooses between the scaled DrawCardBoard reveal (Diamond, God, Legend) and a plain
			// CommonConfirmBoard.
			Card card = CCEntityFactory.create<Card>(drawCardsWrapper.itemGroup.firstGroupItem.id);
			FIFAAbilityEnum cardFIFAAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card);
			if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.Card || drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.FetterLevelUpDebris)
			{
				if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard || cardFIFAAbility == FIFAAbilityEnum.GodCard || cardFIFAAbility == FIFAAbilityEnum.Legend)
				{
					DrawCardBoard drawCardBoard = CMM.current.ui.showScale<DrawCardBoard>();
					drawCardBoard.loadData(drawCard_);
					// Waits for the reveal coroutine, so buttonIsClicked stays set until it
					// finishes.
					yield return StartCoroutine(drawCardBoard.loadData(card));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard.loadData(drawCardsWrapper.itemGroup));
				}
			}
			else if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.CardToCardSoulStone)
			{
				// For CardToCardSoulStone, the displayed card is the club's owned card with that
				// id. The ability was already taken from the built card above, and the item's
				// number is passed to the reveal.
				card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, drawCardsWrapper.itemGroup.firstGroupItem.id);
				if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard || cardFIFAAbility == FIFAAbilityEnum.GodCard || cardFIFAAbility == FIFAAbilityEnum.Legend)
				{
					DrawCardBoard drawCardBoard2 = CMM.current.ui.showScale<DrawCardBoard>();
					drawCardBoard2.loadData(drawCard_);
					yield return StartCoroutine(drawCardBoard2.loadData(card, true, true, card.name, drawCardsWrapper.itemGroup.firstGroupItem.number));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard2 = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard2.loadData(drawCardsWrapper.itemGroup));
				}
			}
			else if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.CardSoulStone)
			{
				// Soul-stone results use the box board for CardGroup draws and the common board
				// otherwise; God and Diamond cards also post a chat broadcast.
				if (drawCard_.type == DrawCardType.CardGroup)
				{
					BuySoulStoneBoxCommonConfirmBoard _soulStoneBoxConfirmBoard = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
					StartCoroutine(_soulStoneBoxConfirmBoard.loadData(drawCardsWrapper.itemGroup, null));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard3 = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard3.loadData(drawCardsWrapper.itemGroup));
				}
				if (cardFIFAAbility == FIFAAbilityEnum.GodCard)
				{
					addCardSoulStoneHorse("神级", "red", card.name, ClassType.CardSoulStone);
				}
				else if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard)
				{
					addCardSoulStoneHorse("世界级", "#ff6000", card.name, ClassType.CardSoulStone);
				}
			}
		}
		else if (drawCard_.type == DrawCardType.CardGroup)
		{
			// Multi-draw card groups open one box board for all items, then post a broadcast for
			// each God or Diamond item. Each broadcast passes the item's own type, and
			// addIECardSoulStoneHorse picks its message by that type.
			BuySoulStoneBoxCommonConfirmBoard _soulStoneBoxConfirmBoard2 = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
			StartCoroutine(_soulStoneBoxConfirmBoard2.loadData(drawCardsWrapper.itemGroup, null));
			for (int i = 0; i < drawCardsWrapper.itemGroup.groupItems.Length; i++)
			{
				Card card2 = CCEntityFactory.create<Card>(drawCardsWrapper.itemGroup.groupItems[i].id);
				FIFAAbilityEnum cardFIFAAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card2);
				if (cardFIFAAbility == FIFAAbilityEnum.GodCard)
				{
					addCardSoulStoneHorse("神级", "red", card2.name, drawCardsWrapper.itemGroup.groupItems[i].type);
				}
				else if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard)
				{
					addCardSoulStoneHorse("世界级", "#ff6000", card2.name, drawCardsWrapper.itemGroup.groupItems[i].type);
				}
			}
		}
		else
		{
			// Other multi-draws show the ten-draw panel. A DrawCardBoard linked to the panel is
			// added when GetCardsLenght accepts the group and the first item is not a
			// FetterLevelUpDebris.
			DrawTenPanel drawTenPanel = CMM.current.ui.show<DrawTenPanel>();
			if (drawCardsWrapper.itemGroup != null)
			{
				drawTenPanel.loadData(drawCardsWrapper.itemGroup, drawCard_);
			}
			if (GM.current.playerClub.GetCardsLenght(drawCardsWrapper.itemGroup) && drawCardsWrapper.itemGroup.firstGroupItem.type != ClassType.FetterLevelUpDebris)
			{
				DrawCardBoard drawCardBoard3 = CMM.current.ui.showScale<DrawCardBoard>();
				drawCardBoard3.loadData(drawCard_);
				drawCardBoard3.drawTenTimes(drawCardsWrapper.itemGroup, drawCard_);
				drawCardBoard3.drawTenPanel_ = drawTenPanel;
			}
		}
		// Cleared once the result boards are opened; boards started without yield may still be
		// loading.
		buttonIsClicked = false;
	}

	/// <summary>
	/// Draw path without the confirmation and diamond check, used for guide steps and free draws.
	/// It follows BuyClick's single-draw handling but adds a Legend broadcast for soul stones. For
	/// multi-draws it may advance the guide first, and it ends by refreshing red points.
	/// </summary>
	private IEnumerator onBuyClick()
	{
		DrawCardsWrapper drawCardsWrapper = new DrawCardsWrapper();
		drawCardsWrapper.drawCardId = drawCard_.id;
		yield return StartCoroutine(drawCardsWrapper.sync());
		if (drawCardsWrapper.hasServerError)
		{
			buttonIsClicked = false;
			yield break;
		}
		drawCardsWrapper.syncToMemory();
		refreshTimeCounter();
		if (drawCard_.times == 1)
		{
			Card card = CCEntityFactory.create<Card>(drawCardsWrapper.itemGroup.firstGroupItem.id);
			FIFAAbilityEnum cardFIFAAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card);
			if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.Card || drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.FetterLevelUpDebris)
			{
				if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard || cardFIFAAbility == FIFAAbilityEnum.GodCard || cardFIFAAbility == FIFAAbilityEnum.Legend)
				{
					DrawCardBoard drawCardBoard = CMM.current.ui.showScale<DrawCardBoard>();
					drawCardBoard.loadData(drawCard_);
					yield return StartCoroutine(drawCardBoard.loadData(card));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard.loadData(drawCardsWrapper.itemGroup));
				}
			}
			else if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.CardToCardSoulStone)
			{
				card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, drawCardsWrapper.itemGroup.firstGroupItem.id);
				if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard || cardFIFAAbility == FIFAAbilityEnum.GodCard || cardFIFAAbility == FIFAAbilityEnum.Legend)
				{
					DrawCardBoard drawCardBoard2 = CMM.current.ui.showScale<DrawCardBoard>();
					drawCardBoard2.loadData(drawCard_);
					yield return StartCoroutine(drawCardBoard2.loadData(card, true, true, card.name, drawCardsWrapper.itemGroup.firstGroupItem.number));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard2 = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard2.loadData(drawCardsWrapper.itemGroup));
				}
			}
			else if (drawCardsWrapper.itemGroup.firstGroupItem.type == ClassType.CardSoulStone)
			{
				if (drawCard_.type == DrawCardType.CardGroup)
				{
					BuySoulStoneBoxCommonConfirmBoard _soulStoneBoxConfirmBoard = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
					StartCoroutine(_soulStoneBoxConfirmBoard.loadData(drawCardsWrapper.itemGroup, null));
				}
				else
				{
					CommonConfirmBoard _commonConfirmBoard3 = CMM.current.ui.show<CommonConfirmBoard>();
					StartCoroutine(_commonConfirmBoard3.loadData(drawCardsWrapper.itemGroup));
				}
				if (cardFIFAAbility == FIFAAbilityEnum.GodCard)
				{
					addCardSoulStoneHorse("神级", "red", card.name, ClassType.CardSoulStone);
				}
				else if (cardFIFAAbility == FIFAAbilityEnum.DiamondCard)
				{
					addCardSoulStoneHorse("世界级", "#ff6000", card.name, ClassType.CardSoulStone);
				}
				else if (cardFIFAAbility == FIFAAbilityEnum.Legend)
				{
					addCardSoulStoneHorse("传说级", "yellow", card.name, ClassType.CardSoulStone);
				}
			}
		}
		else if (GM.current.playerClub.needGuide(6101) && !GM.current.playerClub.needGuide(6201))
		{
			// Guide branch for multi-draws while needGuide(6101) holds and needGuide(6201) does
			// not. It syncs the listed guide ids to the server and resets 6202 to 6204 locally
			// before showing results. On error it returns without showing the draw result, which
			// is already in memory.
			GuideNotForceWrapper guide = new GuideNotForceWrapper();
			guide.guideIds = "6200,6201,6202,6203,6204";
			yield return StartCoroutine(guide.sync());
			if (guide.hasServerError)
			{
				buttonIsClicked = false;
				yield break;
			}
			guide.syncToMemory();
			GM.current.playerClub.resetGuides(new int[] { 6202, 6203, 6204 });
			Debug.Log(GM.current.playerClub.needGuide(6201));
			// The guide task id is sent only when getResetState is false.
			if (!GM.current.playerClub.getResetState())
			{
				GM.current.SendGuideTaskId("巨星十连抽确定");
			}
			guide = null;
			if (drawCard_.type == DrawCardType.CardGroup)
			{
				BuySoulStoneBoxCommonConfirmBoard _soulStoneBoxConfirmBoard2 = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
				StartCoroutine(_soulStoneBoxConfirmBoard2.loadData(drawCardsWrapper.itemGroup, null));
			}
			else
			{
				DrawTenPanel drawTenPanel = CMM.current.ui.show<DrawTenPanel>();
				if (drawCardsWrapper.itemGroup != null)
				{
					drawTenPanel.loadData(drawCardsWrapper.itemGroup, drawCard_);
				}
				// Unlike BuyClick, this path always opens the DrawCardBoard for ten-draws, without
				// the GetCardsLenght check.
				DrawCardBoard drawCardBoard3 = CMM.current.ui.showScale<DrawCardBoard>();
				drawCardBoard3.loadData(drawCard_);
				drawCardBoard3.drawTenTimes(drawCardsWrapper.itemGroup, drawCard_);
				drawCardBoard3.drawTenPanel_ = drawTenPanel;
			}
		}
		else if (drawCard_.type == DrawCardType.CardGroup)
		{
			BuySoulStoneBoxCommonConfirmBoard _soulStoneBoxConfirmBoard3 = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
			StartCoroutine(_soulStoneBoxConfirmBoard3.loadData(drawCardsWrapper.itemGroup, null));
		}
		else
		{
			DrawTenPanel drawTenPanel2 = CMM.current.ui.show<DrawTenPanel>();
			if (drawCardsWrapper.itemGroup != null)
			{
				drawTenPanel2.loadData(drawCardsWrapper.itemGroup, drawCard_);
			}
			DrawCardBoard drawCardBoard4 = CMM.current.ui.showScale<DrawCardBoard>();
			drawCardBoard4.loadData(drawCard_);
			drawCardBoard4.drawTenTimes(drawCardsWrapper.itemGroup, drawCard_);
			drawCardBoard4.drawTenPanel_ = drawTenPanel2;
		}
		buttonIsClicked = false;
		// Started after the guard is cleared, so it does not block further clicks.
		StartCoroutine(redImageTip());
	}

	/// <summary>
	/// Fetches red-point notification state from the server and stores it only on success; failures
	/// are ignored.
	/// </summary>
	private IEnumerator redImageTip()
	{
		RedPointNotifyWrapper redPointNotifyWrapper = new RedPointNotifyWrapper();
		yield return StartCoroutine(redPointNotifyWrapper.sync());
		if (!redPointNotifyWrapper.hasServerError)
		{
			redPointNotifyWrapper.syncToMemory();
		}
	}

	/// <summary>
	/// Reads the club's server times and picks one timed mode: the id 16 Normal free cooldown, the
	/// daily SevenDaysEveryDay draw, a TimeLimited or FixTime expiry, or a discount end. It sets
	/// the labels for the current moment and seeds the countdown fields that Update then ticks
	/// locally.
	/// </summary>
	private void refreshTimeCounter()
	{
		nextDiamondTime = GM.current.playerClub.nextFreeDiamondDrawTime;
		serverCurrentTime = GM.current.playerClub.serverCurrentTime;
		discountEndTime = GM.current.playerClub.discountEndTime;
		if (drawCard_.id == 16 && drawCard_.type == DrawCardType.Normal)
		{
			if (nextDiamondTime > serverCurrentTime)
			{
				// Days fold into hours for this label, so 1 day, 2 hours and 3 minutes shows as
				// 26:03:00. dd is not set here and keeps its last value.
				TimeSpan ts = nextDiamondTime - serverCurrentTime;
				hh = ts.Hours + ts.Days * 24;
				mm = ts.Minutes;
				ss = ts.Seconds;
				timeStart = true;
				freeTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + " 后单抽免费";
				currencyImage_.gameObject.SetActive(value: true);
				freeRedPoint_.gameObject.SetActive(value: false);
		        // Restores the discount sprites, since the free branch below replaces
		        // currencyNumImage_ with the free sprite.
		        if (isDiscount && drawCard_.type != DrawCardType.Guide)
		        {
			        if (drawCard_.times == 1)
			        {
				        currencyNumImage_.sprite = ((discountValue == 80 ) ? drawBoardItem224_ : drawBoardItem196_);
				        drawBoardItemBan_.sprite = ((discountValue == 80 ) ? drawBoardItemBan2_ : drawBoardItemBan1_);
			        }
			        else if (drawCard_.times == 10)
			        {
				        currencyNumImage_.sprite = ((discountValue == 80 ) ? drawBoardItem2016_ : drawBoardItem1764_);
				        drawBoardItemBan_.sprite = ((discountValue == 80 ) ? drawBoardItemBan2_ : drawBoardItemBan1_);
				        BanJiaPoint_.SetActive(value: true);
			        }
		        }
				if (GM.current.playerClub.drawTenTimesList != null)
				{
					for (int i = 0; i < GM.current.playerClub.drawTenTimesList.Length; i++)
					{
						if (drawCard_.id == GM.current.playerClub.drawTenTimesList[i].id && (b_isFirstTenTimes_ || drawCard_.firstTenTimesMemo.Equals("")))
						{
							memoTenTimesText_.text = string.Format(drawCard_.tenTimesMemo, maxCount - GM.current.playerClub.drawTenTimesList[i].drawTenTimesCount);
						}
					}
				}
			}
			else
			{
				// Cooldown over: shows the free state. The free sprite also keeps buyClick out of
				// the discount branch.
				freeTimeText_.text = "";
				currencyText_.text = "";
				freeText_.text = "免费";
				freeRedPoint_.gameObject.SetActive(value: true);
				currencyImage_.gameObject.SetActive(value: false);
				currencyNumImage_.sprite = drawBoardItemFree_;
			}
		}
		else if (drawCard_.type == DrawCardType.SevenDaysEveryDay)
		{
			// Daily draws run two clocks: the shared countdown to the next free draw and the limit
			// countdown to the event end.
			limitFreeTimeText_.gameObject.SetActive(value: true);
			reAwardPayToFreeTime = GM.current.playerClub.reAwardPayToFreeTime;
			endPayToFreeTime = GM.current.playerClub.endPayToFreeTime;
			if (reAwardPayToFreeTime > serverCurrentTime)
			{
				TimeSpan ts2 = reAwardPayToFreeTime - serverCurrentTime;
				hh = ts2.Hours + ts2.Days * 24;
				mm = ts2.Minutes;
				ss = ts2.Seconds;
				timeStart = true;
				freeTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + " 后免费";
				currencyText_.text = "";
				currencyImage_.gameObject.SetActive(value: false);
				// While waiting, the price sprite becomes the already-drawn image, which buyClick
				// treats as no free draw left.
				currencyNumImage_.sprite = drawBoardItemExtracted;
			}
			else
			{
				freeTimeText_.text = "";
				currencyText_.text = "";
				freeText_.text = "免费";
				freeRedPoint_.gameObject.SetActive(value: true);
				currencyImage_.gameObject.SetActive(value: false);
				currencyNumImage_.sprite = drawBoardItemFree_;
			}
			if (endPayToFreeTime > serverCurrentTime)
			{
				TimeSpan ts3 = endPayToFreeTime - serverCurrentTime;
				// Unlike the labels above, this countdown keeps days separate.
				limitdd = ts3.Days;
				limithh = ts3.Hours;
				limitmm = ts3.Minutes;
				limitss = ts3.Seconds;
				limitTimeStart = true;
			}
			else
			{
				limitFreeTimeText_.text = "活动已结束";
			}
		}
		else if (drawCard_.type == DrawCardType.TimeLimited || drawCard_.type == DrawCardType.FixTime)
		{
			// Counts down to this draw's own expireTime. The label shows hours without days, while
			// dd still counts the days down in Update.
			if (drawCardListAndTime_.expireTime > serverCurrentTime)
			{
				TimeSpan timeSpan = drawCardListAndTime_.expireTime - serverCurrentTime;
				dd = timeSpan.Days;
				hh = timeSpan.Hours;
				mm = timeSpan.Minutes;
				ss = timeSpan.Seconds;
				timeStart = true;
				freeTimeText_.text = "剩余时间 : " + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
			}
		}
		else if (isDiscount && BanJiaPoint_.activeSelf)
		{
			// loadData turns BanJiaPoint_ on only for discounted ten-draws, so the discount
			// countdown appears there. Once discountEndTime has passed, the board is asked to
			// reload its Normal list.
			if (discountEndTime > serverCurrentTime)
			{
				TimeSpan timeSpan2 = discountEndTime - serverCurrentTime;
				dd = timeSpan2.Days;
				hh = timeSpan2.Hours;
				mm = timeSpan2.Minutes;
				ss = timeSpan2.Seconds;
				timeStart = true;
				// With days left the label drops seconds; under a day it shows hours, minutes and
				// seconds.
				if (dd > 0)
				{
					discountedTimeText_.text = "折扣剩余时间 : " + dd.ToString().PadLeft(dd.ToString().Length, '0') + "天" + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分";
				}
				else
				{
					discountedTimeText_.text = "折扣剩余时间 : " + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分" + ss.ToString().PadLeft(2, '0') + "秒";
				}
			}
			else
			{
				discountedTimeText_.text = "";
				if (drawBoard_ != null)
				{
					drawBoard_.reloadListIEnumerator(DrawCardType.Normal);
				}
			}
		}
	}

	/// <summary>
	/// Ticks each countdown once per second of frame time. The accumulator is reset to zero rather
	/// than reduced, so a tick fires on the first frame past one second.
	/// </summary>
	private void Update()
	{
		if (timeStart)
		{
			elapsedTime_ += Time.deltaTime;
			if (elapsedTime_ > 1f)
			{
				elapsedTime_ = 0f;
				// Borrowing cascade: at 0 seconds a minute is taken, and so on up to days, so
				// 1:00:00 becomes 0:59:59. When all four fields reach zero, the countdown stops.
				if (ss <= 0)
				{
					if (mm <= 0)
					{
						if (hh <= 0)
						{
							if (dd <= 0)
							{
								timeStart = false;
								// At zero, expiring draws show the ended text and a finished
								// discount reloads the board's Normal list. The id 16 and daily
								// labels stay as they are until refreshTimeCounter runs again.
								if (drawCard_.type == DrawCardType.TimeLimited || drawCard_.type == DrawCardType.FixTime)
								{
									freeTimeText_.text = "活动已结束";
								}
								if (isDiscount && BanJiaPoint_.activeSelf)
								{
									discountedTimeText_.text = "";
									if (drawBoard_ != null)
									{
										drawBoard_.reloadListIEnumerator(DrawCardType.Normal);
									}
								}
							}
							else
							{
								dd--;
								hh = 23;
								mm = 59;
								ss = 59;
							}
						}
						else
						{
							hh--;
							mm = 59;
							ss = 59;
						}
					}
					else
					{
						mm--;
						ss = 59;
					}
				}
				else
				{
					ss--;
				}
				// The label text is rebuilt using the same branch order as refreshTimeCounter.
				if (timeStart)
				{
					if (drawCard_.id == 16 && drawCard_.type == DrawCardType.Normal)
					{
						freeTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + " 后单抽免费";
					}
					else if (drawCard_.type == DrawCardType.SevenDaysEveryDay)
					{
						freeTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + " 后免费";
					}
					else if (drawCard_.type == DrawCardType.TimeLimited || drawCard_.type == DrawCardType.FixTime)
					{
						freeTimeText_.text = "剩余时间 : " + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
					}
					else if (isDiscount && BanJiaPoint_.activeSelf)
					{
						if (dd > 0)
						{
							discountedTimeText_.text = "折扣剩余时间 : " + dd.ToString().PadLeft(dd.ToString().Length, '0') + "天" + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分";
						}
						else
						{
							discountedTimeText_.text = "折扣剩余时间 : " + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分" + ss.ToString().PadLeft(2, '0') + "秒";
						}
					}
				}
			}
		}
		// Limit countdown for the end of the daily event, ticked the same way as the shared one.
		if (limitTimeStart)
		{
			limitElapsedTime_ += Time.deltaTime;
			if (limitElapsedTime_ > 1f)
			{
				limitElapsedTime_ = 0f;
				if (limitss <= 0)
				{
					if (limitmm <= 0)
					{
						if (limithh <= 0)
						{
							if (limitdd <= 0)
							{
								limitTimeStart = false;
								if (drawCard_.type == DrawCardType.SevenDaysEveryDay)
								{
									limitFreeTimeText_.text = "活动已结束";
								}
							}
							else
							{
								limitdd--;
								limithh = 23;
								limitmm = 59;
								limitss = 59;
							}
						}
						else
						{
							limithh--;
							limitmm = 59;
							limitss = 59;
						}
					}
					else
					{
						limitmm--;
						limitss = 59;
					}
				}
				else
				{
					limitss--;
				}
				if (limitTimeStart && drawCard_.type == DrawCardType.SevenDaysEveryDay)
				{
					// The day count is padded to one digit, so it prints as is.
					limitFreeTimeText_.text = "限时球探剩余" + limitdd.ToString().PadLeft(1, '0') + "天" + limithh.ToString().PadLeft(2, '0') + ":" + limitmm.ToString().PadLeft(2, '0') + ":" + limitss.ToString().PadLeft(2, '0');
				}
			}
		}
	}

	/// <summary>
	/// Fire-and-forget wrapper so callers need not yield.
	/// </summary>
	private void addCardSoulStoneHorse(string FIFAAbilityLevel, string color, string cardName, ClassType type)
	{
		StartCoroutine(addIECardSoulStoneHorse(FIFAAbilityLevel, color, cardName, type));
	}

	/// <summary>
	/// Builds a broadcast line and adds it to the big-horn chat channel, then 0.1 seconds later to
	/// the world channel. Each channel id is the area id joined to the channel name by '='.
	/// </summary>
	private IEnumerator addIECardSoulStoneHorse(string FIFAAbilityLevel, string color, string cardName, ClassType type)
	{
		string message = "";
		// Items of type Card use the card-group message, with fixed #ffb100 colours and the club
		// name. Other types use the fragment message, coloured by the color argument.
		if (type == ClassType.Card)
		{
			message = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{0}</color>俱乐部从<color=#ff7200>卡组球探</color>获得<color={1}>{2}</color>球星<color={3}>{4}</color>合约，球队实力大增。"), GM.current.playerClub.name, "#ffb100", FIFAAbilityLevel, "#ffb100", cardName);
		}
		else
		{
			message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星合约碎片<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);
		}
		string bigHornChannelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.BigHorn;
		GM.current.im.addChat(new ChatData
		{
			message = message,
			userNickName = GM.current.playerClub.name,
			channel = ChatChannel.BigHorn,
			channelId = bigHornChannelId
		});
		yield return new WaitForSeconds(0.1f);
		string worldChannelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd;
		GM.current.im.addChat(new ChatData
		{
			message = message,
			userNickName = GM.current.playerClub.name,
			channel = ChatChannel.Wolrd,
			channelId = worldChannelId
		});
	}
}
