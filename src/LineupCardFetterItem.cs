/*
 * Shows one card of a bond as a small avatar and name, with the avatar white when the card counts
 * toward the bond and black when it does not. loadData takes that state from the caller's flag.
 * loadDataEnemy also turns the avatar white when the card appears among the player's total cards
 * merged with rented cards by GetRentTotalCards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LineupCardFetterItem : MonoBehaviour
{
    [SerializeField]
    protected Image avatar_ = null; // 头像
    [SerializeField]
    protected Text nameText_ = null; // 名称

    public void loadData(Card card, bool flagOfIsFetter, LineupMatchType matchType = LineupMatchType.None)
    {
        if (matchType == LineupMatchType.None || matchType == LineupMatchType.Battle)
        {
            GM.current.playerClub.GetRentTotalCards(GM.current.playerClub.gameTotalCardList, matchType);
        }
        else if (matchType == LineupMatchType.Tactics)
        {
            TotalCards[] totalCards = GM.current.playerClub.gameTotalCardList;
        }
      
        if (flagOfIsFetter)
        {
            avatar_.color = Color.white;
        }
        else
        {
            avatar_.color = Color.black;
        }
        this.avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        this.nameText_.text = card.name;
    }

    public void loadDataEnemy(Card card, bool flagOfIsFetter, Card[] rentCards)
    {
        if (!flagOfIsFetter)
        {
            avatar_.color = Color.black;
        }

        TotalCards[] totalCards = GetRentTotalCards(rentCards);

        // Any match here turns the avatar white, even when the flag passed in was false.
        TotalCards totalCards1 = totalCards.FirstOrDefault(a => a.cardId == card.id);
        if (totalCards1!=null)
        {
            avatar_.color = Color.white;
        }

        this.avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        this.nameText_.text = card.name;
    }

    public TotalCards[] GetRentTotalCards(Card[] rentCards)
    {
        if (rentCards != null)
        {
            // The shared array is copied into a list so that entries for rented cards can be added
            // without changing gameTotalCardList.
            List<TotalCards> totalCardList = GM.current.playerClub.gameTotalCardList.ToList();

            for (int i = 0; i < rentCards.Length; i++)
            {
                // The lookup searches the original array, not the growing list, so two rent cards
                // with the same normal id each add an entry.
                TotalCards totalCards1 = GetRentTotalCardById(GM.current.playerClub.gameTotalCardList, GM.current.playerClub.GetNormalIdByCardId(rentCards[i].id));

                if (totalCards1 == null)
                {
                    TotalCards totalCards = new TotalCards();
                    totalCards.cardId = GM.current.playerClub.GetNormalIdByCardId(rentCards[i].id);
                    totalCards.state = TotalAllCardsGetDiamond.AlreadyGet;
                    totalCardList.Add(totalCards);
                }
            }
            return totalCardList.ToArray();
        }
        else
        {
            // With no rent cards, the shared array itself is returned rather than a copy.
            return GM.current.playerClub.gameTotalCardList;
        }


    }
    /// <summary>
    /// Linear search that returns the first entry with the given cardId, or null when none matches.
    /// </summary>
    public TotalCards GetRentTotalCardById(TotalCards[] totalCards, int cardId)
    {
        for (int i = 0; i < totalCards.Length; i++)
        {
            if (totalCards[i].cardId == cardId)
            {
                return totalCards[i];
            }
        }
        return null;
    }
}
