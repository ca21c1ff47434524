/*
 * Supplies cards to the all-cards tab. getCards builds a fresh list of cards with
 * displayLevelLimit 1 and id below rentIdAdds. It puts owned cards first, then cards without
 * isAllStarRedPoint, then orders by descending FIFAAbility. allCardsLength counts the same filter
 * over a cached card set. currentCardsLength returns the full size of totalCards rather than a
 * filtered count.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class CardAllTabAll : CCTabButton, ICardAllData
{

	private Card[] allCards;
	private Card[] selectedCards;

	public Card[] getCards()
    {
		return CCEntityFactory.createBySource<Card>().Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds).OrderByDescending(a => a.isGotCard).ThenByDescending(a => !a.isAllStarRedPoint).ThenByDescending(a => a.FIFAAbility).ToArray();
	}

	public int allCardsLength()
    {
		if (allCards == null)
        {
			allCards = CCEntityFactory.createBySource<Card>();
		}
		selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds).ToArray();
		return selectedCards.Length;
	}

	public int currentCardsLength() {
		return GM.current.playerClub.totalCards.Length;
	}

    public ComposeEnum currentComposeId()
    {
        return ComposeEnum.None;
    }
}
