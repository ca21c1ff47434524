/*
 * Displays one purchasable card in the tactician shop and handles viewing and buying it. loadData
 * fills the row from a TacticianBuyCard; the card button opens a detail tip, and the buy button
 * checks the player's currency, asks for confirmation, then runs IEBuy. IEBuy sends the purchase
 * to the server, applies the result to memory, refreshes the main board if one was given, and
 * closes the confirmation board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TacticianBuyCardItem:MonoBehaviour
{

    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Image avatarImage_;
    [SerializeField]
    protected Button cardBtn_;
    [SerializeField]
    protected Text costText_;
    [SerializeField]
    protected GameObject isBuy_;
    [SerializeField]
    protected Button buyBtn_;

    private TacticianBuyCard tacticianBuyCard_;
    private TacticianMainBoard tacticianMainBoard_;

    /// <summary>
    /// The listeners read tacticianBuyCard_, so loadData must run before either button is clicked.
    /// </summary>
    void Awake()
    {
        cardBtn_.onClick.AddListener(cardClick);
        buyBtn_.onClick.AddListener(buyClick);
    }

    public void loadData(TacticianMainBoard tacticianMainBoard,TacticianBuyCard tacticianBuyCard ,bool showBuyBtn = true)
    {
        tacticianBuyCard_ = tacticianBuyCard;
        tacticianMainBoard_ = tacticianMainBoard;
        
        nameText_.text = tacticianBuyCard_.card.name;
        costText_.text = tacticianBuyCard_.costTacticianCurrency.ToString();
        avatarImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, tacticianBuyCard_.card.resId);
        // The ability value chosen for the card selects which ItemColor sprite frames the avatar.
        int quality = GM.current.playerClub.getCardFIFAAbility(tacticianBuyCard_.card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, quality);
        isBuy_.SetActive(tacticianBuyCard.isBuy == 1);
        // The buy button appears only when isBuy is 0 and showBuyBtn is true; a row with isBuy 1
        // shows the bought marker instead.
        buyBtn_.gameObject.SetActive(tacticianBuyCard.isBuy == 0 & showBuyBtn);
    }

    private void cardClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        showBallerInfo();
    }


    public void showBallerInfo()
    {
        tacticianBuyCard_.card.calArmor();
        tacticianBuyCard_.card.isOnTacticianFetterAll(GM.current.playerClub.gameTotalCardList);
        var board = CMM.current.ui.show<LineupCardTip>();
        board.loadData(tacticianBuyCard_.card, tacticianBuyCard_.card.abilityValueZhanShu,LineupMatchType.Tactics);
      
    }

    /// <summary>
    /// Stays false while a purchase request is in flight, so a second confirm cannot start an
    /// overlapping purchase.
    /// </summary>
    bool canClick = true;

    private void buyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        int price = tacticianBuyCard_.costTacticianCurrency;
        // A price equal to the current balance passes this check.
        if (price > GM.current.playerClub.myTacticianCurrency)
        {
            CMM.current.ui.showSingletonMessage("战术币不足，请参与比赛获得战术币。", 1.5F);
            return;
        }
        string tips = string.Format("是否花费{0}战术币购买球员？", price);
        var board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(tips));
        board.OnConfirm = delegate
        {
            StartCoroutine(IEBuy(board));
        };
    }






    private IEnumerator IEBuy(ControllableConfirmBoard board)
    {
        if (!canClick)
        {
            yield break;
        }

        canClick = false;
        BuyTacticianCardWrapper wrappers = new BuyTacticianCardWrapper();
        wrappers.cardId = tacticianBuyCard_.card.id;
        wrappers.cupMatch = GM.current.playerClub.tacticianCupMatch;
        yield return StartCoroutine(wrappers.sync());
        // On a server error the flag is reset and the confirmation board stays open, so the player
        // can try again.
        if (wrappers.hasServerError)
        {
            canClick = true;
            yield break;
        }
        wrappers.syncToMemory();


        // The main board may be null, in which case only the purchase itself is applied.
        if (tacticianMainBoard_ != null)
        {
            tacticianMainBoard_.needToGetLineUpData = true;
            tacticianMainBoard_.hideLineUpButton();
            tacticianMainBoard_.ToRefreshData();
            tacticianMainBoard_.showRedPoint(true);
        }


        UIExtend.CCClose(board.gameObject.transform);

        canClick = true;
    }


}
