/*
 * Describes one tower stage from table columns and turns its NPC lineup into cards. cardArmors
 * parses the cardArmor string once into lineup items. npcTeamTower creates the DFCNPCTeamTower for
 * lineupId on each read. getAllcard copies each starting card of that lineup and attaches its
 * equipment slots from cardArmors.
 */
using System.Collections.Generic;
using System.Linq;

public class PRIVORATowerData : PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	public string name;

	[PRIVORATableCol]
	public int type;

	[PRIVORATableCol]
	public string title;

	[PRIVORATableCol]
	public int lineupId;

	[PRIVORATableCol]
	public string cardArmor;

	[PRIVORATableCol]
	public int cardLimits;

	private PRIVORALineupItem[] cardArmor_;

	private DFCNPCTeamTower teamTower_;

	private List<PRIVORALineupItem> privoRaLineupItem = new List<PRIVORALineupItem>();

	private List<PRIVORACard> allCard = new List<PRIVORACard>();

	[PRIVORAIgnore]
	public PRIVORALineupItem[] cardArmors
	{
		get
		{
			// Entries are split by '/', and each is "cardId,itemType,itemId"; a trailing '/'
			// leaves an empty last entry, which is dropped. Example: "101,5,7/" gives one item
			// with cardId 101, itemType 5 and itemId 7. "" or "0" leaves the result null.
			if (cardArmor_ == null && cardArmor != "" && cardArmor != "0")
			{
				string[] entries = cardArmor.Split('/');
				int entryCount = entries.Length;
				if (entries[entryCount - 1] == "")
				{
					entryCount = entries.Length - 1;
				}
				cardArmor_ = new PRIVORALineupItem[entryCount];
				for (int i = 0; i < entryCount; i++)
				{
					string[] fields = entries[i].Split(',');
					cardArmor_[i] = new PRIVORALineupItem();
					// Every parsed item gets id 1, while the empty filler items in getAllcard have
					// id 0.
					cardArmor_[i].id = 1;
					cardArmor_[i].cardId = int.Parse(fields[0]);
					cardArmor_[i].itemId = int.Parse(fields[2]);
					cardArmor_[i].itemType = (PRIVORAClassType)int.Parse(fields[1]);
				}
			}
			return cardArmor_;
		}
	}

	[PRIVORAIgnore]
	public DFCNPCTeamTower npcTeamTower
	{
		get
		{
			// A new entity is created on every read, and getAllcard reads this several times per
			// call.
			teamTower_ = PRIVORAEntityFactory.create<DFCNPCTeamTower>(lineupId);
			return teamTower_;
		}
	}

	public PRIVORACard[] getAllcard()
	{
		privoRaLineupItem.Clear();
		allCard.Clear();
		if (npcTeamTower != null)
		{
			// One instance fills every empty slot of every card in this call.
			PRIVORALineupItem emptyItem = new PRIVORALineupItem();
			emptyItem.id = 0;
			emptyItem.itemId = 0;
			emptyItem.itemType = PRIVORAClassType.Undefined;
			for (int i = 0; i < npcTeamTower.cardStartingIds.Length; i++)
			{
				PRIVORACard item = PRIVORAEntityFactory.create<PRIVORACard>(npcTeamTower.cardStartingIds[i]).ShallowCopy();
				if (cardArmors != null)
				{
					PRIVORALineupItem[] cardItems = cardArmors.Where((PRIVORALineupItem a) => a.cardId == item.id).ToArray();
					// Four entries per card: three armor slots taken from the card's first three
					// items in parse order, then one skill book slot. A slot whose item is not
					// armor stays empty, so a skill book among the first three still leaves a gap.
					for (int j = 0; j < 3; j++)
					{
						if (cardItems != null && cardItems.Length > j && cardItems[j].itemType == PRIVORAClassType.PRIVORACoreGameArmor)
						{
							privoRaLineupItem.Add(cardItems[j]);
						}
						else
						{
							privoRaLineupItem.Add(emptyItem);
						}
					}
					PRIVORALineupItem skillBookItem = cardArmors.FirstOrDefault((PRIVORALineupItem a) => a.cardId == item.id && a.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook);
					if (skillBookItem != null)
					{
						privoRaLineupItem.Add(skillBookItem);
					}
					else
					{
						privoRaLineupItem.Add(emptyItem);
					}
				}
				else
				{
					// Without any cardArmor data, each card gets a single empty entry instead of
					// four.
					for (int k = 0; k < 1; k++)
					{
						emptyItem.itemType = PRIVORAClassType.Undefined;
						privoRaLineupItem.Add(emptyItem);
					}
				}
				// The slots are copied to the card and the list is cleared so the next card starts
				// empty.
				item.coreGameItems = privoRaLineupItem.ToArray();
				allCard.Add(item);
				privoRaLineupItem.Clear();
			}
		}
		return allCard.ToArray();
	}
}
