/*
 * Gives a tab the cards with composeId 9, display level 1 and an id below the club's rentIdAdds.
 * currentCardsLength counts against selectedCards, which only allCardsLength sets, so calling it
 * first returns 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

public class CardSeriesTabYouWen : CCTabButton, ICardAllData
{
    Card[] allCards;
    Card[] selectedCards;


    public Card[] getCards()
    {
        // Sort order: owned cards first, then cards whose isAllStarRedPoint is false, then
        // descending FIFAAbility.
        return CCEntityFactory.createBySource<Card>()
           .Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 9)
           .OrderByDescending(a => a.isGotCard)
           .ThenByDescending(a => !a.isAllStarRedPoint)
           .ThenByDescending(a => a.FIFAAbility)
           .ToArray();
    }

    public int allCardsLength()
    {
        // The source array is kept after the first call; the id limit is reapplied every time.
        if (allCards == null)
            allCards = CCEntityFactory.createBySource<Card>();

        selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 9)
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
                    // One match is enough, so a card held twice still adds 1; e.g. 4 selected with
                    // 3 owned gives 3.
                    if (selectedCards[i].id == GM.current.playerClub.totalCards[j].cardId)
                    {
                        count++;
                        break;
                    }
                }

                // All selected cards are owned, so the rest of the scan is skipped.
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
        return ComposeEnum.YouWen;
    }
}
