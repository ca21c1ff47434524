/*
 * Fills one log row: the name text comes from the first item of the entry's reward group and the
 * score text from its added score. GetItemName builds the label from the item's type, id and
 * count. It uses the item-type table for the type name and either the card table or a
 * factory-built item for the object name. Unmatched types, a null item or a non-positive count
 * give an empty string.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableSuperDrawLogItem : MonoBehaviour
{
	[SerializeField]
	protected Text nameTxt;
	[SerializeField]
	protected Text integralTxt;

	public void loadData(PRIVORASuperDrawCardLogInfo logInfo)
	{
		// Only the first item of the reward group is shown, even if the group holds more.
		nameTxt.text = GetItemName(logInfo.itemGroup.groupItems[0]);
		integralTxt.text = logInfo.addScore;
	}

	public string GetItemName(PRIVORAItemGroupItem item)
	{
		// Stays empty unless a case below assigns it, which is the result for a null item, number
		// ≤ 0 or an unlisted type.
		string result = "";
		PRIVORAItemType[] itemTypes = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
		if (item != null && item.number > 0)
		{
			PRIVORAClassType type = item.type;
			int id = item.id;
			int number = item.number;
			// The type table is matched on the enum's integer value; the card and currency cases
			// use its name.
			PRIVORAItemType privoRaItemType = itemTypes.FirstOrDefault((PRIVORAItemType a) => a.id == (int)type);
			switch (type)
			{
			case PRIVORAClassType.Card:
			{
				PRIVORACard privoRaCard = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault((PRIVORACard a) => a.id == id);
				// Card labels join three parts: an ability name derived from the card, the type
				// name and the card name.
				int cardFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard, false);
				string cardFIFAAbilityName = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbilityName((DFCFIFAAbilityEnum)cardFIFAAbility);
				result = string.Format(l.localize("{0}{1}{2}"), cardFIFAAbilityName, privoRaItemType.name, privoRaCard.name);
				break;
			}
			case PRIVORAClassType.Money:
			case PRIVORAClassType.PopularityNumbers:
			case PRIVORAClassType.Diamond:
			case PRIVORAClassType.Energy:
			case PRIVORAClassType.ClubExp:
			case PRIVORAClassType.SocietyCount:
			case PRIVORAClassType.SocietySum:
			case PRIVORAClassType.ExpeditionMoney:
			case PRIVORAClassType.SocietyLeaguePoints:
			case PRIVORAClassType.SocietyReputationPoints:
			case PRIVORAClassType.SocietyMoney:
			case PRIVORAClassType.LeagueCount:
			case PRIVORAClassType.GoldenAwardsCount:
			case PRIVORAClassType.VIPExp:
			case PRIVORAClassType.TacticsMoney:
			case PRIVORAClassType.QualifyScore:
			case PRIVORAClassType.DoubleScore:
				// Currency-like types render as type name, "x" and count, e.g. a count of 5 gives
				// the name followed by "x5".
				result = privoRaItemType.name + "x" + number;
				break;
			case PRIVORAClassType.PRIVORAConsumeItem:
			case PRIVORAClassType.PRIVORAArmor:
			case PRIVORAClassType.PRIVORADesignScroll:
			case PRIVORAClassType.FreeArmorMaterial:
			{
				PRIVORAItem rewardItem = PRIVORAEntityFactory.create(type, id) as PRIVORAItem;
				result = string.Format(l.localize("{0}x{1}"), rewardItem.name, number);
				break;
			}
			case PRIVORAClassType.PRIVORACardSoulStone:
			case PRIVORAClassType.PRIVORAConsumeItemDebris:
			case PRIVORAClassType.PRIVORAArmorDebris:
			case PRIVORAClassType.PRIVORADesignScrollDebris:
			case PRIVORAClassType.PRIVORAFreeArmorDebris:
			{
				PRIVORAItem debrisItem = PRIVORAEntityFactory.create(type, id) as PRIVORAItem;
				result = string.Format(l.localize("{0}碎片x{1}"), debrisItem.name, number);
				// One specific soul-stone id replaces the debris-style label with the plain
				// name-and-count format.
				if (type == PRIVORAClassType.PRIVORACardSoulStone && id == 99999)
				{
					result = string.Format(l.localize("{0}x{1}"), debrisItem.name, number);
				}
				break;
			}
			case PRIVORAClassType.PRIVORAFetterLevelUpDebris:
			{
				PRIVORAItem fetterDebrisItem = PRIVORAEntityFactory.create(type, id) as PRIVORAItem;
				result = string.Format(l.localize("{0}{1}x{2}"), fetterDebrisItem.name, "默契卡", number);
				// This id replaces the whole label with a fixed name plus the count.
				if (id == 9999)
				{
					result = string.Format(l.localize("{0}x{1}"), "万能默契卡", number);
				}
				break;
			}
			default:
			{
				// Only raw type values 402 through 404 get the name-and-count label here; any
				// other unlisted type stays empty.
				if ((int)type >= 402 && (int)type <= 404)
				{
					PRIVORAItem privoRaItem = PRIVORAEntityFactory.create(type, id) as PRIVORAItem;
					result = string.Format(l.localize("{0}x{1}"), privoRaItem.name, number);
				}
				break;
			}
			}
		}
		return result;
	}
}
