/*
 * Shows a seven-tier reward track for a daily task score. Awake loads the seven-day config rows,
 * and load() sets the progress slider and "current/max" text against the last row's threshold. It
 * then fills each of the seven award slots with the icon and count of its first reward item and
 * works out each slot's claim state from the score and the per-tier entries passed in. Start wires
 * each slot's button to a handler that passes that slot's item group and 1-based number to
 * tryGetAward. Both the config rows and the taskDailyAward array are read by position 0–6, so each
 * needs at least seven entries, with index i matching slot i+1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TaskDailyAward : MonoBehaviour
{
	[SerializeField]
	private Slider slider_;

	[SerializeField]
	private Task7DayAwardItem awardItem1_;

	[SerializeField]
	private Task7DayAwardItem awardItem2_;

	[SerializeField]
	private Task7DayAwardItem awardItem3_;

	[SerializeField]
	private Task7DayAwardItem awardItem4_;

	[SerializeField]
	private Task7DayAwardItem awardItem5_;

	[SerializeField]
	private Task7DayAwardItem awardItem6_;

	[SerializeField]
	private Task7DayAwardItem awardItem7_;

	[SerializeField]
	protected Text currentStarText_;

	/// <summary>
	/// Config rows loaded once in Awake; rows 0–6 back slots 1–7, and the last row's integration
	/// value serves as the track maximum.
	/// </summary>
	private SevendayItemGroup[] sevendayItemGroups;

	private void Awake()
	{
		// Must run before load or any click handler, since both index this array.
		sevendayItemGroups = CCEntityFactory.createBySource<SevendayItemGroup>();
	}

	private void Start()
	{
		// GetComponentInChildren picks the first Button under each slot, and each listener is
		// added once when Start runs.
		awardItem1_.GetComponentInChildren<Button>().onClick.AddListener(click1);
		awardItem2_.GetComponentInChildren<Button>().onClick.AddListener(click2);
		awardItem3_.GetComponentInChildren<Button>().onClick.AddListener(click3);
		awardItem4_.GetComponentInChildren<Button>().onClick.AddListener(click4);
		awardItem5_.GetComponentInChildren<Button>().onClick.AddListener(click5);
		awardItem6_.GetComponentInChildren<Button>().onClick.AddListener(click6);
		awardItem7_.GetComponentInChildren<Button>().onClick.AddListener(click7);
	}

	private void click1()
	{
		if (awardItem1_.gameObject != null)
		{
			// Hands over the first config row's item group and slot number 1; the other six
			// handlers follow the same pattern with their own row and number.
			awardItem1_.tryGetAward(sevendayItemGroups[0].itemGroup, 1);
		}
	}

	private void click2()
	{
		if (awardItem2_.gameObject != null)
		{
			awardItem2_.tryGetAward(sevendayItemGroups[1].itemGroup, 2);
		}
	}

	private void click3()
	{
		if (awardItem3_.gameObject != null)
		{
			awardItem3_.tryGetAward(sevendayItemGroups[2].itemGroup, 3);
		}
	}

	private void click4()
	{
		if (awardItem4_.gameObject != null)
		{
			awardItem4_.tryGetAward(sevendayItemGroups[3].itemGroup, 4);
		}
	}

	private void click5()
	{
		if (awardItem5_.gameObject != null)
		{
			awardItem5_.tryGetAward(sevendayItemGroups[4].itemGroup, 5);
		}
	}

	private void click6()
	{
		if (awardItem6_.gameObject != null)
		{
			awardItem6_.tryGetAward(sevendayItemGroups[5].itemGroup, 6);
		}
	}

	private void click7()
	{
		if (awardItem7_.gameObject != null)
		{
			awardItem7_.tryGetAward(sevendayItemGroups[6].itemGroup, 7);
		}
	}

	/// <summary>
	/// cur is the score compared against each row's integration threshold; taskDailyAward supplies
	/// the per-tier claimed state, read at indices 0–6.
	/// </summary>
	public void load(int cur, AsyncTaskDailyAward[] taskDailyAward)
	{
		// The denominator is the last row's threshold, so with cur 35 and a last threshold of 100
		// the text reads 35 over 100 in the localized format.
		currentStarText_.text = string.Format(l.localize("{0}/{1}"), cur, sevendayItemGroups[sevendayItemGroups.Length - 1].integration);
		// Unity's Slider clamps value to maxValue, so a score above the last threshold shows a
		// full bar.
		slider_.maxValue = sevendayItemGroups[sevendayItemGroups.Length - 1].integration;
		slider_.value = cur;
		// Each slot's reward is built from its row's contexts, and only firstGroupItem is drawn,
		// so extra items in a group are not shown here.
		ItemGroup itemGroup = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[0].contexts);
		setItemInfo(itemGroup.firstGroupItem, awardItem1_.img_, awardItem1_.gotCardText_, awardItem1_.qualityImg_, awardItem1_.debrisImg_);
		ItemGroup itemGroup2 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[1].contexts);
		setItemInfo(itemGroup2.firstGroupItem, awardItem2_.img_, awardItem2_.gotCardText_, awardItem2_.qualityImg_, awardItem2_.debrisImg_);
		ItemGroup itemGroup3 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[2].contexts);
		setItemInfo(itemGroup3.firstGroupItem, awardItem3_.img_, awardItem3_.gotCardText_, awardItem3_.qualityImg_, awardItem3_.debrisImg_);
		ItemGroup itemGroup4 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[3].contexts);
		setItemInfo(itemGroup4.firstGroupItem, awardItem4_.img_, awardItem4_.gotCardText_, awardItem4_.qualityImg_, awardItem4_.debrisImg_);
		ItemGroup itemGroup5 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[4].contexts);
		setItemInfo(itemGroup5.firstGroupItem, awardItem5_.img_, awardItem5_.gotCardText_, awardItem5_.qualityImg_, awardItem5_.debrisImg_);
		ItemGroup itemGroup6 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[5].contexts);
		setItemInfo(itemGroup6.firstGroupItem, awardItem6_.img_, awardItem6_.gotCardText_, awardItem6_.qualityImg_, awardItem6_.debrisImg_);
		ItemGroup itemGroup7 = CCEntityFactory.create<ItemGroup>(sevendayItemGroups[6].contexts);
		setItemInfo(itemGroup7.firstGroupItem, awardItem7_.img_, awardItem7_.gotCardText_, awardItem7_.qualityImg_, awardItem7_.debrisImg_);
		awardItem1_.setCount(sevendayItemGroups[0].integration);
		// A tier is Waiting below its threshold and CanGet once reached. It becomes Gotten only if
		// reached and the matching entry says Gotten. Example: threshold 20, cur 25, entry Waiting
		// gives CanGet; cur 15 with entry Gotten stays Waiting, because the Gotten check sits
		// inside the threshold test.
		SevendayTaskDailyState state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[0].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[0].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem1_.state = state;
		awardItem2_.setCount(sevendayItemGroups[1].integration);
		// state is reset before each slot so the previous slot's result cannot carry over; the
		// same rule repeats for slots 2 to 7.
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[1].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[1].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem2_.state = state;
		awardItem3_.setCount(sevendayItemGroups[2].integration);
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[2].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[2].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem3_.state = state;
		awardItem4_.setCount(sevendayItemGroups[3].integration);
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[3].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[3].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem4_.state = state;
		awardItem5_.setCount(sevendayItemGroups[4].integration);
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[4].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[4].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem5_.state = state;
		awardItem6_.setCount(sevendayItemGroups[5].integration);
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[5].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[5].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem6_.state = state;
		awardItem7_.setCount(sevendayItemGroups[6].integration);
		state = SevendayTaskDailyState.Waiting;
		if (cur >= sevendayItemGroups[6].integration)
		{
			state = SevendayTaskDailyState.CanGet;
			if (taskDailyAward[6].state == SevendayTaskDailyState.Gotten)
			{
				state = SevendayTaskDailyState.Gotten;
			}
		}
		awardItem7_.state = state;
	}

	/// <summary>
	/// Hides the quality and fragment overlays first, sets the count text to "x" plus the item
	/// number, then picks the sprite by item type; only some branches turn the overlays back on.
	/// </summary>
	private void setItemInfo(ItemGroupItem itemGroupItem, Image img_, Text text_, Image qualityImg, Image debrisImg)
	{
		// The whole card table is fetched on every call and used to map a card id to its resId for
		// the two soul-stone branches.
		Card[] cards = CCEntityFactory.createBySource<Card>();
		int resId = 0;
		text_.text = "x" + itemGroupItem.number.ToString();
		qualityImg.gameObject.SetActive(value: false);
		debrisImg.gameObject.SetActive(value: false);
		switch (itemGroupItem.type)
		{
		// Currency-like rewards use a sprite chosen by type alone, with no id.
		case ClassType.ClubExp:
		case ClassType.Money:
		case ClassType.Diamond:
		case ClassType.TacticsMoney:
		case ClassType.Energy:
		case ClassType.PopularityNumbers:
		case ClassType.LeagueCount:
		case ClassType.Cup:
		case ClassType.SocietyCount:
		case ClassType.ExpeditionMoney:
		case ClassType.GoldenAwardsCount:
			img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
			break;
		// The icon comes from the card whose id equals the item id, and the quality frame comes
		// from the Item's qualityId; both overlays are shown.
		case ClassType.CardSoulStone:
		{
			Item item = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
			for (int j = 0; j < cards.Length; j++)
			{
				resId = cards.FirstOrDefault((Card a) => a.id == itemGroupItem.id).resId;
			}
			qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
			qualityImg.gameObject.SetActive(value: true);
			debrisImg.gameObject.SetActive(value: true);
			break;
		}
		// Fragment types use a sprite looked up by type and item id.
		case ClassType.ArmorDebris:
		case ClassType.DesignScrollDebris:
		case ClassType.ConsumeItemDebris:
		case ClassType.FreeArmorDebris:
			img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
			break;
		default:
			if (itemGroupItem.type == ClassType.Badge)
			{
				ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
				// The logo's own resType, cast to ClassType, selects the sprite category instead
				// of Badge.
				img_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
			}
			else if (itemGroupItem.type == ClassType.Jersey)
			{
				CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
				img_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
			}
			else if (itemGroupItem.type == ClassType.Card)
			{
				Card card = CCEntityFactory.create<Card>(itemGroupItem.id);
				img_.gameObject.SetActive(value: true);
				// The card's quality frame is chosen from its ability rating rather than from a
				// quality id.
				int cardFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
				qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, cardFIFAAbility);
				qualityImg.gameObject.SetActive(value: true);
				img_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
			}
			else if (itemGroupItem.type == ClassType.CardToCardSoulStone)
			{
				if (itemGroupItem.type == ClassType.CardToCardSoulStone)
				{
					// Rewrites the type on the passed-in item to CardSoulStone, so the sprite
					// request below, and anything reading this item later, treats it as a soul
					// stone.
					itemGroupItem.type = ClassType.CardSoulStone;
				}
				for (int j = 0; j < cards.Length; j++)
				{
					resId = cards.FirstOrDefault((Card a) => a.id == itemGroupItem.id).resId;
				}
				img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
			}
			else if (itemGroupItem.type == ClassType.SecretaryCloth)
			{
				AssistantJersey assistantJersey = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
				img_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
				// Secretary clothing replaces the "xN" count text with the item's name and uses
				// its badgeId for the icon.
				text_.text = assistantJersey.name;
			}
			else if (itemGroupItem.type == ClassType.SecretaryFashionCloth)
			{
				AssistantJerseyFashion assistantJerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
				img_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyFashion.badgeId);
				text_.text = assistantJerseyFashion.name;
			}
			else
			{
				// Any other type uses a sprite looked up by type and item id.
				img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
			}
			break;
		}
	}
}
