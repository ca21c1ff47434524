/*
 * Drives a card-collection reward panel. It shows how many cards the player owns against a total,
 * on a slider and a text, and fills the reward slots with icons, cost counts and claim states from
 * a server sync. Start hooks the five slot buttons and the single extra slot to handlers. Each
 * handler passes its slot's step reward and task id to CardAllAwardItem.tryGetAward. Both loadData
 * overloads set the compose mode, start the reload coroutine and choose which slots are visible;
 * the coroutine fills steps_ and the slot visuals when the sync succeeds. setItemInfo turns one
 * reward entry into a sprite, a quality frame and a caption according to its ClassType.
 */
using System.Collections;
using IFix;
using IFix.Core;
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CardAllAward : MonoBehaviour
{

	[SerializeField]
	private Slider slider_;

	[SerializeField]
	protected Text currentStarText_;

	[SerializeField]
	protected CardAllAwardItem[] cardAllAwardItems_;

	[SerializeField]
	protected CardAllAwardItem cardAllAwardItem_;

	/// <summary>
	/// Assigned only when a sync succeeds; the slot handlers read entry i for slot i.
	/// </summary>
	private CardAllAwardItemGroup[] steps_;

	private CardAllAwardItemGroup currentCardAllAwardItemGroup_;

	/// <summary>
	/// Compose mode from the latest loadData. Its numeric value plus 10 is the task id of the
	/// single extra slot, so a value of 3 gives task 13.
	/// </summary>
	private ComposeEnum composeEnum_;

	/// <summary>
	/// Set while a sync coroutine is running, so a second reload during that time returns at once.
	/// It is cleared on server error and on completion.
	/// </summary>
	private bool b_isClicked;

	/// <summary>
	/// Slot i (0 to 4) gets the handler that claims task i+1, and the extra slot gets the
	/// compose-mode task. cardAllAwardItems_ therefore needs at least five entries.
	/// </summary>
	private void Start()
	{
		// When IFix has a patch registered for this method, the patch runs in its place and the
		// body below is skipped; every method here opens with the same check.
		if (IFix.WrappersManagerImpl.IsPatched(24960))
		{
			IFix.WrappersManagerImpl.GetPatch(24960).__Gen_Wrap_2(this);
			return;
		}
		this.cardAllAwardItems_[0].GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.click1));
		this.cardAllAwardItems_[1].GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.click2));
		this.cardAllAwardItems_[2].GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.click3));
		this.cardAllAwardItems_[3].GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.click4));
		this.cardAllAwardItems_[4].GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.click5));
		this.cardAllAwardItem_.GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(this.cardAllAwardItem_click));
	}

	/// <summary>
	/// All five slot handlers share this shape: slot n sends step n-1's reward with task id n.
	/// </summary>
	private void click1()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24961))
		{
			IFix.WrappersManagerImpl.GetPatch(24961).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItems_[0].gameObject != null)
		{
			this.cardAllAwardItems_[0].tryGetAward(this.steps_[0].itemGroupStr, 1);
		}
	}

	private void click2()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24970))
		{
			IFix.WrappersManagerImpl.GetPatch(24970).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItems_[1].gameObject != null)
		{
			this.cardAllAwardItems_[1].tryGetAward(this.steps_[1].itemGroupStr, 2);
		}
	}

	private void click3()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24971))
		{
			IFix.WrappersManagerImpl.GetPatch(24971).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItems_[2].gameObject != null)
		{
			this.cardAllAwardItems_[2].tryGetAward(this.steps_[2].itemGroupStr, 3);
		}
	}

	private void click4()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24972))
		{
			IFix.WrappersManagerImpl.GetPatch(24972).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItems_[3].gameObject != null)
		{
			this.cardAllAwardItems_[3].tryGetAward(this.steps_[3].itemGroupStr, 4);
		}
	}

	private void click5()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24973))
		{
			IFix.WrappersManagerImpl.GetPatch(24973).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItems_[4].gameObject != null)
		{
			this.cardAllAwardItems_[4].tryGetAward(this.steps_[4].itemGroupStr, 5);
		}
	}

	/// <summary>
	/// Uses the group picked in the last sync. The task id composeEnum_ + 10 is the same key
	/// doCardForAccumulated searched for.
	/// </summary>
	private void cardAllAwardItem_click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24974))
		{
			IFix.WrappersManagerImpl.GetPatch(24974).__Gen_Wrap_2(this);
			return;
		}
		if (this.cardAllAwardItem_.gameObject != null)
		{
			this.cardAllAwardItem_.tryGetAward(this.currentCardAllAwardItemGroup_.itemGroupStr, (int)this.composeEnum_ + 10);
		}
	}

	/// <summary>
	/// Whole-collection mode: progress is the count of owned cards against allCardWithoutLimit.
	/// With 30 owned of 120, the text reads "30/120" and the slider sits at 30 of 120. Only None
	/// changes slot visibility here.
	/// </summary>
	[IFix.Core.IDTag(0)]
	public void loadData(int allCardWithoutLimit, ComposeEnum composeEnum = ComposeEnum.None)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24497))
		{
			IFix.WrappersManagerImpl.GetPatch(24497).__Gen_Wrap_1210(this, allCardWithoutLimit, composeEnum);
			return;
		}
		this.composeEnum_ = composeEnum;
		// Starts the sync asynchronously, so the text and slider below are set before it finishes.
		this.reload();
		if (composeEnum == ComposeEnum.None)
		{
			this.cardAllAwardItem_.gameObject.SetActive(false);
			int i = 0;
			int slotCount = this.cardAllAwardItems_.Length;
			while (i < slotCount)
			{
				this.cardAllAwardItems_[i].gameObject.SetActive(true);
				i++;
			}
		}
		this.currentStarText_.text = string.Format(l.localize("{0}/{1}"), GM.current.playerClub.totalCards.Length, allCardWithoutLimit);
		this.slider_.maxValue = allCardWithoutLimit;
		this.slider_.value = GM.current.playerClub.totalCards.Length;
	}

	/// <summary>
	/// Per-compose mode: counts the candidate cards whose composeId equals the mode and whose
	/// displayLevelLimit is not 999, then counts how many of those the player owns.
	/// </summary>
	[IFix.Core.IDTag(1)]
	public void loadData(Card[] cards, ComposeEnum composeEnum)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24512))
		{
			IFix.WrappersManagerImpl.GetPatch(24512).__Gen_Wrap_1211(this, cards, composeEnum);
			return;
		}
		this.composeEnum_ = composeEnum;
		this.reload();
		if (composeEnum != ComposeEnum.None)
		{
			this.cardAllAwardItem_.gameObject.SetActive(true);
			int i = 0;
			int slotCount = this.cardAllAwardItems_.Length;
			while (i < slotCount)
			{
				this.cardAllAwardItems_[i].gameObject.SetActive(false);
				i++;
			}
		}
		Card[] matchingCards = Enumerable.ToArray<Card>(Enumerable.Where<Card>(cards, (Card a) => a.displayLevelLimit != 999 && a.composeId == (int)composeEnum));
		int newAll = matchingCards.Length;
		int haveAll = 0;
		int j = 0;
		int matchingCount = matchingCards.Length;
		// For each candidate, scans the owned cards for a matching id and counts at most one hit.
		// The outer loop stops once every candidate is counted. For example, 4 candidates with 3
		// owned shows "3/4".
		while (j < matchingCount)
		{
			int k = 0;
			int ownedCount = GM.current.playerClub.totalCards.Length;
			while (k < ownedCount)
			{
				if (matchingCards[j].id == GM.current.playerClub.totalCards[k].cardId)
				{
					haveAll++;
					break;
				}
				k++;
			}
			if (haveAll == newAll)
			{
				break;
			}
			j++;
		}
		this.currentStarText_.text = string.Format(l.localize("{0}/{1}"), haveAll, newAll);
		this.slider_.maxValue = (float)newAll;
		this.slider_.value = (float)haveAll;
		// Runs after the earlier SetActive(true), so with no candidates, or in God mode, the extra
		// slot ends up hidden.
		if (newAll == 0 || composeEnum == ComposeEnum.God)
		{
			this.cardAllAwardItem_.gameObject.SetActive(false);
		}
	}

	public void reload()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24498))
		{
			IFix.WrappersManagerImpl.GetPatch(24498).__Gen_Wrap_2(this);
			return;
		}
		base.StartCoroutine(this.cardForAccumulated());
	}

	private IEnumerator cardForAccumulated()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24499))
		{
			return IFix.WrappersManagerImpl.GetPatch(24499).__Gen_Wrap_11(this);
		}
		return this.doCardForAccumulated();
	}

	/// <summary>
	/// Syncs step data from the server, then copies each step's reward, cost count and state into
	/// the slots. Step j feeds slot j, so the server must return at least as many steps as there
	/// are slots.
	/// </summary>
	private IEnumerator doCardForAccumulated()
	{
		if (this.b_isClicked)
		{
			yield break;
		}
		this.b_isClicked = true;
		CardForAccumulatedWrapper wrapper = new CardForAccumulatedWrapper();
		yield return base.StartCoroutine(wrapper.sync());
		// On error the guard is released and the slots keep their previous contents.
		if (wrapper.hasServerError)
		{
			this.b_isClicked = false;
			yield break;
		}
		wrapper.syncToMemory();
		this.steps_ = wrapper.steps;
		// Finds the step whose taskId is composeEnum_ + 10 and fills the extra slot from it. If no
		// step matches, the extra slot and currentCardAllAwardItemGroup_ keep their earlier
		// values.
		for (int i = 0; i < wrapper.steps.Length; i++)
		{
			if (wrapper.steps[i].taskId == (int)this.composeEnum_ + 10)
			{
				this.currentCardAllAwardItemGroup_ = wrapper.steps[i];
				this.setItemInfo(this.currentCardAllAwardItemGroup_.itemGroupStr.firstGroupItem, this.cardAllAwardItem_.img_, this.cardAllAwardItem_.gotCardText_, this.cardAllAwardItem_.qualityImg_, this.cardAllAwardItem_.debrisImg_);
				this.cardAllAwardItem_.setCount(this.currentCardAllAwardItemGroup_.costCount);
				this.cardAllAwardItem_.state = this.currentCardAllAwardItemGroup_.state;
				break;
			}
		}
		int j = 0;
		int slotCount = this.cardAllAwardItems_.Length;
		while (j < slotCount)
		{
			ItemGroup itemGroupStr = wrapper.steps[j].itemGroupStr;
			this.setItemInfo(itemGroupStr.firstGroupItem, this.cardAllAwardItems_[j].img_, this.cardAllAwardItems_[j].gotCardText_, this.cardAllAwardItems_[j].qualityImg_, this.cardAllAwardItems_[j].debrisImg_);
			this.cardAllAwardItems_[j].setCount(wrapper.steps[j].costCount);
			this.cardAllAwardItems_[j].state = wrapper.steps[j].state;
			j++;
		}
		this.b_isClicked = false;
	}

	/// <summary>
	/// Sets the sprites and caption for one reward entry by its type. The caption starts as "x"
	/// plus the amount, and the quality and piece overlays start hidden; each branch turns on only
	/// what it needs and returns. Any type not listed falls through to the generic sprite chosen by
	/// type and id.
	/// </summary>
	private void setItemInfo(ItemGroupItem itemGroupItem, Image img_, Text text_, Image qualityImg, Image debrisImg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24503))
		{
			IFix.WrappersManagerImpl.GetPatch(24503).__Gen_Wrap_111(this, itemGroupItem, img_, text_, qualityImg, debrisImg);
			return;
		}
		Card[] allCards = CCEntityFactory.createBySource<Card>();
		int resId = 0;
		text_.text = "x" + itemGroupItem.number.ToString();
		qualityImg.gameObject.SetActive(false);
		debrisImg.gameObject.SetActive(false);
		ClassType type = itemGroupItem.type;
		// Currency-like types use a sprite chosen by type alone.
		if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
		{
			img_.sprite = CMM.current.ui.createSprite(type);
			return;
		}
		// Soul stones take their icon from the card with the same id. When the id is 99999,
		// resource 99999 is used instead and the piece overlay stays hidden.
		if (type == ClassType.CardSoulStone)
		{
			Item item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
			if (itemGroupItem.id == 99999)
			{
				debrisImg.gameObject.SetActive(false);
				resId = 99999;
			}
			else
			{
				debrisImg.gameObject.SetActive(true);
				for (int i = 0; i < allCards.Length; i++)
				{
					resId = Enumerable.FirstOrDefault<Card>(allCards, (Card a) => a.id == itemGroupItem.id).resId;
				}
			}
			// The quality sprite is set from the item, but the frame is hidden again right after.
			qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			img_.sprite = CMM.current.ui.createSprite(type, resId);
			qualityImg.gameObject.SetActive(false);
			return;
		}
		if (type == ClassType.ArmorDebris || type == ClassType.DesignScrollDebris || type == ClassType.ConsumeItemDebris || type == ClassType.FreeArmorDebris)
		{
			img_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
			return;
		}
		if (type == ClassType.Badge)
		{
			ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
			img_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
			return;
		}
		// Jerseys replace the amount caption with the club name, the country name or the jersey's
		// own name, depending on jersey type.
		if (type == ClassType.Jersey)
		{
			CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
			img_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
			qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
			if (cardJersey.type == CardJerseyType.club)
			{
				text_.text = CCEntityFactory.create<CardClub>(cardJersey.badgeId).footballerClub;
				return;
			}
			if (cardJersey.type == CardJerseyType.country)
			{
				text_.text = CCEntityFactory.create<CardCountry>(cardJersey.badgeId).country;
				return;
			}
			text_.text = cardJersey.name;
			return;
		}
		// Cards show a quality frame chosen from the player's ability value for that card.
		if (type == ClassType.Card)
		{
			Card card = CCEntityFactory.create<Card>(itemGroupItem.id);
			img_.gameObject.SetActive(true);
			int cardFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
			qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, cardFIFAAbility);
			qualityImg.gameObject.SetActive(true);
			img_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
			return;
		}
		// Rewrites the entry's type to CardSoulStone on the shared ItemGroupItem, so later readers
		// of that entry see CardSoulStone. The sprite uses the matching card's resId.
		if (type == ClassType.CardToCardSoulStone)
		{
			if (itemGroupItem.type == ClassType.CardToCardSoulStone)
			{
				itemGroupItem.type = ClassType.CardSoulStone;
			}
			for (int j = 0; j < allCards.Length; j++)
			{
				resId = Enumerable.FirstOrDefault<Card>(allCards, (Card a) => a.id == itemGroupItem.id).resId;
			}
			img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
			return;
		}
		// Secretary outfits take the sprite from badgeId and the caption from the outfit name.
		if (type == ClassType.SecretaryCloth)
		{
			AssistantJersey assistantJersey = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
			img_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
			text_.text = assistantJersey.name;
			return;
		}
		if (type == ClassType.SecretaryFashionCloth)
		{
			AssistantJerseyFashion assistantJerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
			img_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyFashion.badgeId);
			text_.text = assistantJerseyFashion.name;
			return;
		}
		img_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
	}
}
