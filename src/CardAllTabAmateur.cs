/*
 * Supplies the Amateur tab, filtering on displayLevelLimit 1, id below rentIdAdds and
 * FIFAAbilityEnumValue Amateur. getCards rebuilds and sorts the list on every call: owned first,
 * then cards without isAllStarRedPoint, then higher FIFAAbility. allCardsLength applies the filter
 * to a cached card set and stores the result in selectedCards.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class CardAllTabAmateur : CCTabButton, ICardAllData
{

	private Card[] allCards;
	private Card[] selectedCards;

	public Card[] getCards()
    {
		return CCEntityFactory.createBySource<Card>().Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.FIFAAbilityEnumValue == FIFAAbilityEnum.Amateur).OrderByDescending(a => a.isGotCard).ThenByDescending(a => !a.isAllStarRedPoint).ThenByDescending(a => a.FIFAAbility).ToArray();
	}

	public int allCardsLength()
    {
		if (allCards == null)
        {
			allCards = CCEntityFactory.createBySource<Card>();
		}
		selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.FIFAAbilityEnumValue == FIFAAbilityEnum.Amateur).ToArray();
		return selectedCards.Length;
	}

	/// <summary>
	/// Reads selectedCards, so allCardsLength must run first or this returns 0. The break counts
	/// each selected card once, even if its id appears twice in totalCards.
	/// </summary>
	public int currentCardsLength() {
		int count = 0;
		if (selectedCards != null) {
			for (int i = 0, length = selectedCards.Length; i < length; i++) {
				for (int j = 0, length2 = GM.current.playerClub.totalCards.Length; j < length2; j++) {
					if (selectedCards[i].id == GM.current.playerClub.totalCards[j].cardId) {
						count++;
						break;
					}
				}
			}
		}
		return count;
	}

    public ComposeEnum currentComposeId()
    {
        return ComposeEnum.None;
    }
}
