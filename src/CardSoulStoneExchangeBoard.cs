/*
 * Trades universal shards for a card's own soul stones and starts that card's star upgrade.
 * loadData reads the owned stones, the evolution row for the card's FIFA ability and star, and the
 * conversion rate, then sets maxNumber_ to the shortfall. The up, down and max buttons move
 * exchangeNumber_ within 1..maxNumber_, and changeNumber redraws the cost. Exchange confirms, then
 * OnExchange posts the request, refreshes boardParent_ and closes. The star button confirms, and
 * starUpgrading posts the upgrade, animates gains on the parent, shows StarUpgradeBoard and
 * destroys this board. loadData and boardParent_ must be set before any button is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// 球员卡兑换碎片面板
/// </summary>
public class CardSoulStoneExchangeBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text  SellNumberText_;//当前的售卖数量
	[SerializeField]
	protected Text  userHaveNumberText_;//玩家碎片
	[SerializeField]
	protected Text  itemNameText_;//物品名称
	[SerializeField]
	protected Text  receiveMoneyText_;
	[SerializeField]
	protected Text  itemPriceText_;//碎片至少的数量
	[SerializeField]
	protected Button  exchangeButton_;//兑换按钮
	[SerializeField]
	protected Button  upButton_;//增加数量按钮
	[SerializeField]
	protected Button  downButton_;//减少数量按钮
	[SerializeField]
	protected Button  maxButton_;//售卖最大数量
	[SerializeField]
	protected Button starLevelUpButton_;
	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Image debirsAvatar_;//碎片
	[SerializeField]
	protected Text count_;
	[SerializeField]
	protected GameObject jinbiFx_;

	/// <summary>
	/// The shortfall between the stones needed and the stones owned, used as the upper bound for
	/// exchangeNumber_. It is only assigned when the player lacks stones, and stays 0 until then.
	/// </summary>
	int maxNumber_; //最大碎片数量
	/// <summary>
	/// The number of universal shards charged per card soul stone, looked up by FIFA ability.
	/// </summary>
	int conversionRate_;//换算比率


	Card card_;
	/// <summary>
	/// The player's CardSoulStone item with id 99999. It is null when none is owned, and every cost
	/// check treats null as having none.
	/// </summary>
	Item commonStarStone_;
	public BallerInfoBoard boardParent_;
	int exchangeNumber_ = 1; //当前的兑换数量

	/// <summary>
	/// Stops OnExchange from starting a second request while one is pending.
	/// </summary>
	bool isClicked;

	void Awake()
	{
		starLevelUpButton_.onClick.AddListener(starLevelUpButton_click);
		exchangeButton_.onClick.AddListener(exchangeButton_Click);
		upButton_.onClick.AddListener(upClick);
		downButton_.onClick.AddListener(downClick);
		maxButton_.onClick.AddListener(maxClick);
		jinbiFx_.gameObject.SetActive(false);
		maxButton_.gameObject.SetActive(false);
	}

	/// <summary>
	/// 装载数据
	/// </summary>
	/// <param name="card">Card.</param>
	public void loadData(Card card)
	{
		card_ = card;
		// At 5 stars or above nothing is loaded, so the texts keep their prefab values.
		if (card.star < 5)
		{
			Item item = GM.current.playerClub.items.Where(a => a.type == ClassType.CardSoulStone && a.id == card.id).FirstOrDefault();
			int itemNumber = item == null ? 0 : item.number;
			if (item != null)
			{
				userHaveNumberText_.text = item.number.ToString();
			}
			else
			{
				userHaveNumberText_.text = "0";
				// When no stones are owned, a template stone for this card id supplies the name
				// and sprites, while itemNumber stays 0.
				item = CCEntityFactory.create<CardSoulStone>(card.id);
			}

			exchangeNumber_ = 1;
			SellNumberText_.text = exchangeNumber_.ToString();
			
			itemNameText_.text = item.name;
			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
			count_.text="X"+ item.number.ToString();
			
			IEnumerable<CardStarEvolution> evolutions;

			int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, false);
			evolutions = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility);
			int needCardSoulStoneCount = evolutions.Where(a => a.starLevel == card.star).FirstOrDefault().soulStoneCount;

			conversionRate_ = CCEntityFactory.create<CardStarConversionRate>(showFIFAAbility).conversionRate;
			// For example, if 30 stones are needed and 12 owned, maxNumber_ is 18. At a rate of 5,
			// the cost text shows "owned/90".
			if (itemNumber < needCardSoulStoneCount)
			{
				itemPriceText_.text = string.Format(l.localize("{0}X{1}"), item.name, (needCardSoulStoneCount - itemNumber).ToString());
				//最大数量
				maxNumber_ = (needCardSoulStoneCount - itemNumber);

				commonStarStone_ = GM.current.playerClub.items.Where(a => a.type == ClassType.CardSoulStone && a.id == 99999).FirstOrDefault();
				if(commonStarStone_ != null)
				{
					receiveMoneyText_.text = string.Format(l.localize("{0}/{1}"), commonStarStone_.number, (maxNumber_ * conversionRate_).ToString());
				}
				else
				{
					receiveMoneyText_.text = string.Format(l.localize("{0}/{1}"), 0, (maxNumber_ * conversionRate_).ToString());
				}
			}

		}
	}
	/// <summary>
	/// change碎片数量
	/// </summary>
	void changeNumber()
	{
		SellNumberText_.text = exchangeNumber_.ToString();
		if(commonStarStone_ != null)
		{
			receiveMoneyText_.text = string.Format(l.localize("{0}/{1}"), commonStarStone_.number, (exchangeNumber_ * conversionRate_).ToString());
		}
		else
		{
			receiveMoneyText_.text = string.Format(l.localize("{0}/{1}"), 0, (exchangeNumber_ * conversionRate_).ToString());
		}
	}

	/// <summary>
	/// 兑换按钮
	/// </summary>
	protected void exchangeButton_Click()
	{
		// The cost is exchangeNumber_ times conversionRate_. For example, 3 stones at rate 5 need
		// 15 shards, so holding 10 stops here with a warning.
		if(commonStarStone_ == null || exchangeNumber_ * conversionRate_ > commonStarStone_.number)
		{
			CMM.current.ui.showSingletonMessage(l.localize("万能碎片不足"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		// OnExchange only starts when the player confirms the dialog.
		CMM.current.ui.show<ConfirmBoard>(
			"Prefabs/UI/DynamicReading/",
			string.Format(l.localize("是否花费<color=#ff0000>{0}</color>个万能碎片兑换<color=#ff0000>{1}</color>个<color=#ff0000>{2}</color>球员合约碎片？"), (exchangeNumber_ * conversionRate_).ToString(), exchangeNumber_, card_.name)).OnConfirm = () =>
			StartCoroutine(OnExchange());
	}

	/// <summary>
	/// 增加数量
	/// </summary>
	protected void upClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Clamps the count to the shortfall so it never rises past maxNumber_.
		if (exchangeNumber_ >= maxNumber_)
		{
			return;
		}
		exchangeNumber_++;
		changeNumber();
	}

	/// <summary>
	/// 减少数量
	/// </summary>
	protected void downClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Keeps the count at 1 or more.
		if (exchangeNumber_ <= 1)
		{
			
			return;
		}
		exchangeNumber_--;
		changeNumber();
	}

	/// <summary>
	/// 最大数量
	/// </summary>
	protected void maxClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// With no shards held, the count stays unchanged and only the text is redrawn.
		if(commonStarStone_ != null)
		{
			// If the whole shortfall costs less than the shards held, the count jumps to
			// maxNumber_. Otherwise the count is floored at 1.
			if(maxNumber_ * conversionRate_ < commonStarStone_.number)
			{
				exchangeNumber_ = maxNumber_;
			}
			else if(commonStarStone_.number > 0)
			{
				exchangeNumber_ = commonStarStone_.number / (exchangeNumber_ * conversionRate_);
				if(exchangeNumber_ < 1)
				{
					exchangeNumber_ = 1;
				}
			}
			else
			{
				exchangeNumber_ = 1;
			}
		}
		changeNumber();
	}

	protected IEnumerator OnExchange(){
		if (isClicked)
		{
			yield break;
		}
		isClicked = true;
		WanNengChangeCardWrapper wnccw = new WanNengChangeCardWrapper();
		wnccw.cardId = card_.id;
		wnccw.number = exchangeNumber_;
		// Waits for the server reply. On error the flag is cleared so the player can retry, and
		// the board stays open.
		yield return StartCoroutine(wnccw.sync());
		if (wnccw.hasServerError)
		{
			isClicked = false;
			yield break;
		}
		// The result is applied locally before the parent refreshes its soul stone display.
		wnccw.syncToMemory();

		isClicked = false;
		boardParent_.refreshCardSoulStone();
		UIExtend.CCClose(transform, true);
	}

	/// <summary>
	/// 升星点击
	/// </summary>
	void starLevelUpButton_click()
	{
		// A separate flag guards the star upgrade path from repeated taps.
		if (b_isClicked)
		{
			return;
		}
		b_isClicked = true;
		CMM.current.playSoundEffect("Audio/hitButton");
		if (card_.star < 5)
		{
			int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
			IEnumerable<CardStarEvolution> evolutions = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility);
				
			CardStarEvolution evolution = evolutions.Where (a => a.starLevel == card_.star).FirstOrDefault();

			Item item = GM.current.playerClub.items.Where(a => a.type == ClassType.CardSoulStone && a.id == card_.id).FirstOrDefault();
			int itemNumber = item == null ? 0 : item.number;

			int needCardSoulStoneCount = evolutions.Where(a => a.starLevel == card_.star).FirstOrDefault().soulStoneCount;
			// The shard check uses maxNumber_ times the rate, which is the cost of the whole
			// shortfall from loadData, not the current exchangeNumber_.
			if(itemNumber < needCardSoulStoneCount)
			{
				if(commonStarStone_ != null)
				{
					if(maxNumber_ * conversionRate_ > commonStarStone_.number)
					{
						CMM.current.ui.showSingletonMessage("万能碎片不足", 1.5f);
						b_isClicked = false;
						return;
					}
				}
				else
				{
					CMM.current.ui.showSingletonMessage("万能碎片不足", 1.5f);
					b_isClicked = false;
					return;
				}
			}

			// The dialog states the gold from the evolution row and the shard cost. Confirming
			// starts starUpgrading. The flag is cleared right after the dialog is shown, so it
			// only guards this method.
			CMM.current.ui.show<ConfirmBoard>(
				"Prefabs/UI/DynamicReading/", string.Format(l.localize("升星需要花费{0}金币,{1}万能碎片,\n是否继续?"), evolution.money, (maxNumber_ * conversionRate_).ToString())).OnConfirm = () =>
				StartCoroutine(starUpgrading());
			b_isClicked = false;
		}
		else
		{
			CMM.current.ui.showSingletonMessage("已进化至满级", 1.5f);
			b_isClicked = false;
		}

	}

	bool b_isClicked;

	IEnumerator starUpgrading()
	{
			

			// Looks up the evolution row again from the card's current star.
			int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
			IEnumerable<CardStarEvolution> evolutions = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility);
			CardStarEvolution evolution = evolutions.Where(a => a.starLevel == card_.star).FirstOrDefault();
		// Without enough gold, clubs at level 12 or higher get the CurrencyNotEnough board, and
		// lower levels only get a message.
		if(evolution.money > GM.current.playerClub.money)
		{
			if(GM.current.playerClub.level >= 12)
			{
				CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, string.Format(l.localize("金币不足(需要{0}金币), 无法进化！使用点金手？"), evolution.money));
			}
			else
			{
				CMM.current.ui.showSingletonMessage(string.Format(l.localize("金币不足(需要{0}金币), 无法进化!"), evolution.money), 1.5f);
			}
			CMM.current.playSoundEffect("Audio/waringEffect");
			b_isClicked = false;
			yield break;
		}
		// When needGuide is true for both 923 and 924, a second confirm runs and the upgrade waits
		// on lastConfirm.
		if (GM.current.playerClub.needGuide(923) && GM.current.playerClub.needGuide(924))
		{
			b_isClicked = false;
			yield return StartCoroutine(CMM.current.ui.showConfirm(string.Format(l.localize("升星需要花费{0}金币,{1}万能碎片,\n是否继续?"), evolution.money, (exchangeNumber_ * conversionRate_).ToString())));
			if (!CMM.current.ui.lastConfirm)
			{
				b_isClicked = false;
				yield break;
			}
		}
		// The old ability is handed to the parent before the request so it can show the before and
		// after values.
		boardParent_.setOldAbility(card_.newAbilityValue * 7);
		CardStarShootUpWrapper cardStarShootUpWrapper_ = new CardStarShootUpWrapper ();
		cardStarShootUpWrapper_.cardId = card_.id;
		yield return StartCoroutine(cardStarShootUpWrapper_.sync());
		if (cardStarShootUpWrapper_.hasServerError) 
		{
			b_isClicked = false;
			yield break;
		}
		cardStarShootUpWrapper_.syncToMemory ();
		card_.abilityValue = card_.newAbilityValue;
		// Runs on boardParent_ because this object is destroyed at the end, and a coroutine on it
		// would stop.
		boardParent_.StartCoroutine(runStarUpTextAnimations());

		StarUpgradeBoard board = CMM.current.ui.showScale<StarUpgradeBoard>(boardParent_.transform);
		board.loadData(card_);

		int currSiblingIndex=-99;
		currSiblingIndex = board.transform.GetSiblingIndex();
		if (currSiblingIndex != -99)
		{
			// Moves the new board one step down among its siblings.
			board.transform.SetSiblingIndex(currSiblingIndex-1);
		}
		boardParent_.reload ();
		b_isClicked = false;

		// Removes this board immediately once the parent has reloaded.
		GameObject.DestroyImmediate (gameObject);
	}

	/// <summary>
	/// 升星文字动画
	/// </summary>
	/// <returns>The up text animations.</returns>
	IEnumerator runStarUpTextAnimations()
	{
		CMM.current.playSoundEffect("Audio/startUp");

		RectTransform cardAttributeRectTrans = boardParent_.cardRectTrans;
		for (int i = 0; i < CardBase.AttributeNames.Length; ++i)
		{
			string attributeName = CardBase.AttributeNames[i];
			// Lowers the star for a moment to read the previous attribute, then restores it. For
			// example, old 70 and new 74 shows "+4". Attributes with no gain are skipped, and each
			// label is 0.25s apart.
			card_.star -= 1;
			int oldValue = card_.getAttribute(attributeName);
			card_.star += 1;
			int newValue = card_.getAttribute(attributeName);
			int diffValue = newValue - oldValue;
			if(diffValue <= 0){
				continue;
			}
			// 星星飘显效果
			string text = string.Format("{0} +{1}", CardBase.AttributeFriendlyNames[i], diffValue);
			NumberFX numberFX = CMM.current.ui.show<NumberFX>(cardAttributeRectTrans);
			numberFX.duration = 0.5f;
			numberFX.text = text;

			yield return new WaitForSeconds(0.25f);
		}
	}



}
