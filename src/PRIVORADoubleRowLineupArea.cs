/*
 * Keeps the lineup area of a two-player match in step with server pushes about the teammate and
 * the cards. Start subscribes to four push events, finds the enclosing PRIVORALineupBoard, loads
 * the voice controller's match data and joins team chat. OnInit and OnRelease let a caller repeat
 * that setup and teardown by hand. When cards are sold, the component checks whether any sold card
 * is one of the board's unlocked prep cards and either rebuilds the cards or only refreshes them.
 * A card-info push always rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 双排阵容区域
/// </summary>
public class PRIVORADoubleRowLineupArea : MonoBehaviour
{
    [SerializeField]
    protected GameObject operationTeamMateObj_;
    [SerializeField]
    protected Button openOperationButton_;
    [SerializeField]
    protected Text openOperationTxt_;
    [SerializeField]
    protected Button operationTeamMateButton_;
    [SerializeField]
    protected Text operationTeamMateTxt_;
    [SerializeField]
    protected GMEController gMEController;
    /// <summary>
    /// Found once in Start; all card handlers depend on it.
    /// </summary>
    private PRIVORALineupBoard lineupBoard_;
    /// <summary>
    /// Rebuilt on each sell push, mapping card id to each prep card whose lockClubId is 0.
    /// </summary>
    private Dictionary<int, PRIVORACard> dic = new Dictionary<int, PRIVORACard>();
    bool isClick;
    void Start()
    {
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowOperationTeamMate", onUpdateDoubleRowOperationTeamMate);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowBuyCardsInfo", onUpdateBuyCardsInfo);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowSellCardsInfo", onUpdateSellCardsInfo);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowCardInfo", onUpdateCardsInfoChange);
        lineupBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        loadData();
    }

    /// <summary>
    /// Calling Start again subscribes again and finds the board again, so pair it with OnRelease.
    /// </summary>
    public void OnInit()
    {
        Start();
    }
    public void OnRelease()
    {
        OnDestroy();
    }

    private void loadData()
    {
        gMEController.LoadMatchData();
        // Team chat is joined here and again on each teammate push, always with true.
        DFCGM.current.PRIVORAPlayerClub.joinTeamChat(true);
    }

    private void onUpdateDoubleRowOperationTeamMate()
    {
        DFCGM.current.PRIVORAPlayerClub.joinTeamChat(true);
    }

    private void onUpdateBuyCardsInfo()
    {

    }

    private void onUpdateSellCardsInfo()
    {
        var prepCards = lineupBoard_.getAllPrepCards();
        var sellCardIds = DFCGM.current.PRIVORAPlayerClub.sellCardIds;
        // Cleared first so cards from the previous push are not matched.
        dic.Clear();
        for (int i = 0; i < prepCards.Length; i++)
        {
            var card = prepCards[i];
            if (card.lockClubId == 0)
            {
                // Dictionary.Add throws if two prep cards share an id.
                dic.Add(card.id, card);
            }
        }

        bool isChangeCard = false;
        // If the unlocked prep ids are {5, 8} and the sold ids are {3, 8}, id 8 matches, so
        // changeCard runs once and the loop stops; with sold ids {3}, only refreshAllCards runs.
        for (int i = 0; i < sellCardIds.Length; i++)
        {
            var cardId = sellCardIds[i];
            if (dic.ContainsKey(cardId))
            {
                changeCard();
                isChangeCard = true;
                break;
            }
        }

        if (!isChangeCard)
        {
            refreshAllCards();
        }
    }

    private void changeCard()
    {
        // Cards are replaced first, then the area's item state is restored on top of them.
        lineupBoard_.changeCards(DFCGM.current.PRIVORAPlayerClub.cards);
        lineupBoard_.lineupArea.resumeCardItemState();
    }

    private void refreshAllCards()
    {
        lineupBoard_.refreshAllCards(DFCGM.current.PRIVORAPlayerClub.cards);
    }

    private void onUpdateCardsInfoChange()
    {
        changeCard();
    }

    private void OnDestroy()
    {
        // Listeners are removed only while the global manager and club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowOperationTeamMate");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowBuyCardsInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowSellCardsInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowCardInfo");
        }
    }
}
