/*
 * Gives a tab the cards with composeId 11, display level 1 and an id below the club's rentIdAdds.
 * allCardsLength must be called before currentCardsLength, since only it fills the selectedCards
 * that currentCardsLength counts against.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

public class CardSeriesTabYuZhou : CCTabButton , ICardAllData
{
    Card[] allCards;
    Card[] selectedCards;


    public Card[] getCards()
    {
        // Ordered owned first, then isAllStarRedPoint false before true, then highest FIFAAbility;
        // a new source read happens each call.
        return CCEntityFactory.createBySource<Card>()
           .Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 11)
           .OrderByDescending(a => a.isGotCard)
           .ThenByDescending(a => !a.isAllStarRedPoint)
           .ThenByDescending(a => a.FIFAAbility)
           .ToArray();

    }

    public int allCardsLength()
    {
        // Reused after the first load, while selectedCards is rebuilt each call with the current
        // rentIdAdds.
        if (allCards == null)
            allCards = CCEntityFactory.createBySource<Card>();

        selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds && a.composeId == 11)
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
                    // The inner break makes duplicate owned copies count as one.
                    if (selectedCards[i].id == GM.current.playerClub.totalCards[j].cardId)
                    {
                        count++;
                        break;
                    }
                }

                // Nothing more to find once the count reaches the selected total.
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
        return ComposeEnum.YuZhou;
    }
}
