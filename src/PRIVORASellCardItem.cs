/*
 * Shows one row of the sell panel for a single card and keeps the owning PRIVORASellCardItemBoard
 * informed of whether it is selected. loadData must run first: it stores the board and the card,
 * computes the row's sale value into index_, and fills the visuals through setCardInfo and
 * UpdateCardFetter. Start wires the select, card and star buttons. selectClick and changeTogState
 * both report the row's id and value to the board's countNumber. The board's push-event handler
 * calls OnSellCardsInfo to drop rows whose card has been sold or is now starting.
 */
using System;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASellCardItem : PRIVORABuyCardItem
{
    /// <summary>
    /// Owning board, set by loadData; every click handler reads it for selection counting, the sale
    /// lock and the lineup board.
    /// </summary>
    private PRIVORASellCardItemBoard PRIVORASellCardItemBoard_;

    private PRIVORACard privoRaCard_;

    [SerializeField]
    protected Text lineupTxt;

    private void Start()
    {
        selectBtn_.onClick.AddListener(selectClick);
        cardBtn_.onClick.AddListener(cardClick);
        starCardButton_.onClick.AddListener(starCardButton_click);
    }

    public void loadData(PRIVORASellCardItemBoard PRIVORASellCardItemBoard, PRIVORACard privoRaCard)
    {
        // Resets the row to unselected before new data is shown.
        isSelect = false;
        selectImg_.gameObject.SetActive(false);
        selectBgImg_.gameObject.SetActive(false);
        PRIVORASellCardItemBoard_ = PRIVORASellCardItemBoard;
        privoRaCard_ = privoRaCard;
        DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition1);

        // Sale value is the card price times the club's sell discount. For example, a price of
        // 1000 with a discount of 0.8 gives 800. The board adds or removes this same value from
        // its total.
        index_ = Convert.ToInt32(privoRaCard.cardPrice * DFCGM.current.PRIVORAPlayerClub.sellMatchCardDiscount);
        number_.text = index_.ToString();
        setCardInfo(privoRaCard);
        UpdateCardFetter( privoRaCard.fetters);
    }

    void setCardInfo(PRIVORACard privoRaCard)
    {
        avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(privoRaCard.resId);
        name_.text = privoRaCard.name;
        string str = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition1);
        // Second and third positions are appended only when they are non-zero, so a card with two
        // positions shows the form "A/B".
        if (privoRaCard.footballerPosition2 != 0)
        {
            str += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition2);
        }
        if (privoRaCard.footballerPosition3 != 0)
        {
            str += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition3);
        }

        position_.text = str;
        countryImage_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(privoRaCard.countryId);
        int ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard, true);
        // One ability value selects three sprites, at offsets 0, 100 and 200 from it.
        cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(ability);
        cardItemImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(ability + 100);
        stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(ability + 200);


        // Cards among the lineup's starting ids get no select button and show the lineup label
        // instead, so they cannot be picked for sale.
        if (Array.IndexOf(PRIVORASellCardItemBoard_.privoRaLineupBoard.generateCardStartingIds(),privoRaCard.id) != -1)
        {
            selectBtn_.gameObject.SetActive(false);
            lineupTxt.gameObject.SetActive(true);
        }
        else
        {
            selectBtn_.gameObject.SetActive(true);
            lineupTxt.gameObject.SetActive(false);
        }
        
        PRIVORACardSkill privoRaCardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(privoRaCard.skillId1);
        skillTxt_.text = privoRaCardSkill.name;

        starState_.gameObject.SetActive(privoRaCard.state > 0);
        if (privoRaCard.state > 0)
        {
            // state counts from 1, so state 1 uses stateIcons_[0].
            starState_.sprite = stateIcons_[privoRaCard.state - 1];
        }
    }

    public void UpdateCardFetter(PRIVORACardFetter[] fetters)
    {
        // When fetters are closed, the method returns before clearing, so any existing fetter
        // children stay.
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            return;
        }
        UIDFCExtend.PRIVORARemoveAllChildren(cardFetterTransform);
        if (fetters == null || fetters.Length == 0)
        {
            return;
        }
        int len2 = fetters.Length;
        for (int j = 0; j < len2; j++)
        {
            CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform).LoadData(fetters[j], transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
        }
    }

    public void selectClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Ignored while the board has a sale request running.
        if (PRIVORASellCardItemBoard_.getClick)
        {
            return;
        }
        // Deselecting is always allowed; only a new selection is checked against the board's
        // minimum-count rule.
        if (isSelect)
        {
            isSelect = false;
        }
        else
        {
            if (PRIVORASellCardItemBoard_.isNumber())
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("剩余人数不得低于11人"), 1.5f);
                return;
            }
            isSelect = true;
        }

        selectImg_.gameObject.SetActive(isSelect);
        selectBgImg_.gameObject.SetActive(isSelect);
        // The board's id check keeps a repeated report for the same card from being counted twice.
        PRIVORASellCardItemBoard_.countNumber(isSelect, index_, privoRaCard_.id);
    }

    public void changeTogState(bool isSelect_)
    {
        // Sets the state without the sale-lock or count checks that selectClick makes; the board's
        // select-all uses this.
        isSelect = isSelect_;
        selectImg_.gameObject.SetActive(isSelect);
        selectBgImg_.gameObject.SetActive(isSelect);
        PRIVORASellCardItemBoard_.countNumber(isSelect, index_, privoRaCard_.id);
    }


    public override void cardClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORALineupCardTip privoRaLineupCardTip = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", PRIVORASellCardItemBoard_.privoRaLineupBoard.transform);
        privoRaLineupCardTip.privoRaLineupBoard = PRIVORASellCardItemBoard_.privoRaLineupBoard;
        // The tip gets the card's ability value for the lineup's current formation.
        privoRaLineupCardTip.loadData(privoRaCard_, getAbilityValue(),DFCGM.current.PRIVORAPlayerClub.fetterOpen,true);
    }

    private int getAbilityValue()
    {
        return privoRaCard_.getAbilityValueByFormation(PRIVORASellCardItemBoard_.privoRaLineupBoard.getLineupData().formation, -1);
    }

    public void OnSellCardsInfo()
    {
        // The row is removed when its card is among the club's sold ids or the teammate lineup's
        // starting ids.
        if (Array.IndexOf(DFCGM.current.PRIVORAPlayerClub.sellCardIds, privoRaCard_.id) != -1|| Array.IndexOf(DFCGM.current.PRIVORAPlayerClub.teamMateLineup.cardStartingIds, privoRaCard_.id) != -1)
        {

            // Deselects through the board first, so its total and id list no longer include this
            // card before the row closes.
            if (isSelect)
            {
                PRIVORASellCardItemBoard_.countNumber(false, index_, privoRaCard_.id);
            }
            //删除卡片
            transform.PRIVORAClose(false);
        }
    }
}
