/*
 * Gives a tab the cards with composeId 10, display level 1 and an id below the club's rentIdAdds.
 * allCardsLength fills selectedCards, so it must run before currentCardsLength, which otherwise
 * returns 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

public class CardSeriesTabYinHe : CCTabButton, ICardAllData
{
    Card[] allCards;
    Card[] selectedCards;


    public Card[] getCards()
    {
        // Owned cards come first, then those with isAllStarRedPoint false, then higher
        // FIFAAbility; the source is read fresh each call.
        return CCEntityFactory.createBySource<Card>()
            .Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 10)
            .OrderByDescending(a => a.isGotCard)
            .ThenByDescending(a => !a.isAllStarRedPoint)
            .ThenByDescending(a => a.FIFAAbility)
            .ToArray();
    }

    public int allCardsLength()
    {
        // Cached once, but the filter below reruns each call so a changed rentIdAdds is seen.
        if (allCards == null)
            allCards = CCEntityFactory.createBySource<Card>();

        selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 10)
         .ToArray();



        return selectedCards.Length;
    }


    public int currentCardsLength()
    {

        int count = 0;
        if (selectedCards != null)
        {
            for (int i = 0, length1 = selectedCards.Length; i < length1; i++)
            {
                for (int j = 0, length2 = GM.current.playerClub.totalCards.Length;
                    j < length2; j++)
                {
                    // Breaking here counts each selected card once, however many copies the club
                    // holds.
                    if (selectedCards[i].id == GM.current.playerClub.totalCards[j].cardId)
                    {
                        count++;
                        break;
                    }
                }

                // Stops early once every selected card has been found.
                if (count == selectedCards.Length)
                {
                    break;
                }
            }
        }


        return count;
    }

    public ComposeEnum currentComposeId()
    {
        return ComposeEnum.YinHe;
    }
}
