using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A card of the lineup board, on the pitch (lineupArea, one child per formation slot in slot order)
/// or on the bench. The player drags a card onto another one to swap the two; a pitch card takes
/// the drop, a bench card does not (dragResponseEnable).
/// </summary>
public class PRIVORACardItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Image country_;
    [SerializeField]
    protected Image cardBgImg_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text position_;
    [SerializeField]
    protected Text ability_;
    [SerializeField]
    protected Transform cardFetterTransform;
    /// <summary>
    /// The card back shown in the bench slot while its card is dragged away.
    /// </summary>
    [SerializeField]
    protected GameObject dragCardBack_;
    /// <summary>
    /// Marks a bench card the team-mate of a double-row match is selling.
    /// </summary>
    [SerializeField]
    protected GameObject chatSell_;
    /// <summary>
    /// Shown on the pitch cards the dragged card may swap with.
    /// </summary>
    public GameObject canChangeFX_;

    public PRIVORALineupBoard lineupBoard;
    /// <summary>
    /// Whether a card dropped on this one swaps with it.
    /// </summary>
    public bool dragResponseEnable = true;
    /// <summary>
    /// The card's tier (DFCFIFAAbilityEnum) as shown on its frame.
    /// </summary>
    public int showFIFAAbility;
    /// <summary>
    /// How many tips this card has shown.
    /// </summary>
    public int TalkingTimes;

    protected PRIVORACard card_;
    protected bool isLineup_;
    protected bool isBench_;
    protected bool isDrag_;
    protected PRIVORAFormationPosInfo formationPosInfo_;
    private GameObject dragClone_;

    /// <summary>
    /// Shows the card; isLineup tells whether the card stands on the pitch.
    /// </summary>
    public void loadData(PRIVORACard card, bool isLineup)
    {
        card_ = card;
        isLineup_ = isLineup;
        avatar_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);
        country_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(card.countryId);
        showFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card);
        cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility);
        name_.text = card.name;
        position_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
        dragCardBack_.SetActive(false);
        resetAbilityValue();
        UpdateCardFetter();
    }

    public PRIVORACard getBagCard()
    {
        return card_;
    }

    public void onBenchCard(bool isBench)
    {
        isBench_ = isBench;
    }

    public void setIsDrag(bool isDrag)
    {
        isDrag_ = isDrag;
    }

    /// <summary>
    /// Places the card on a formation slot: its position text turns grey when none of the card's
    /// positions is the slot's.
    /// </summary>
    public void enableLineUp(PRIVORAFormationPosInfo formationPosInfo)
    {
        formationPosInfo_ = formationPosInfo;
        bool fits = card_.footballerPosition1 == formationPosInfo.cardPosition
            || card_.footballerPosition2 == formationPosInfo.cardPosition
            || card_.footballerPosition3 == formationPosInfo.cardPosition;
        position_.color = fits ? Color.white : Color.grey;
        resetAbilityValue();
    }

    /// <summary>
    /// The formation slot of a pitch card (its child index in the lineup area), -1 on the bench.
    /// </summary>
    public int getLineupFormationIndex()
    {
        if (isBench_ || !isLineup_)
        {
            return -1;
        }
        return transform.GetSiblingIndex();
    }

    /// <summary>
    /// The card's ability for its slot in the current formation.
    /// </summary>
    public int getAbilityValue()
    {
        return card_.getAbilityValueByFormation(lineupBoard.getLineupData().formation, getLineupFormationIndex());
    }

    public void resetAbilityValue()
    {
        ability_.text = getAbilityValue().ToString();
    }

    /// <summary>
    /// Rebuilds the card's bond icons when fetters are open.
    /// </summary>
    public void UpdateCardFetter()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            return;
        }
        cardFetterTransform.PRIVORARemoveAllChildren();
        if (card_.fetters == null)
        {
            return;
        }
        for (int index = 0; index < card_.fetters.Length; index++)
        {
            var cardFetter = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
            cardFetter.LoadData(card_.fetters[index], transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
        }
    }

    /// <summary>
    /// Shows a tip bubble of the given kind on parent.
    /// </summary>
    public void SayHello(Transform parent, PRIVORAGuideTipBgType bgType, PRIVORAGuideTipType tipType)
    {
        var tipBoard = CMM.current.ui.show<PRIVORAGuideTipBoard>("Prefabs/UI/Guide/", parent);
        tipBoard.loadData(new PRIVORAGuideTipObject { cardItem = this, tipType = tipType }, bgType);
    }

    /// <summary>
    /// Shows whether the team-mate is selling this card (PRIVORALineupBoard.getSellCardIds).
    /// </summary>
    public void loadChatSellCardData()
    {
        chatSell_.SetActive(lineupBoard.getSellCardIds().Contains(card_.id));
    }

    public void hideDragCardBack()
    {
        dragCardBack_.SetActive(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag_ = true;
        // A copy of the card follows the pointer on the board's drag layer; it lets the drop
        // through to the card under it.
        dragClone_ = Instantiate(gameObject, lineupBoard.GetPRIVORACardTransform());
        CanvasGroup group = dragClone_.AddComponent<CanvasGroup>();
        group.blocksRaycasts = false;
        lineupBoard.setDraggingCardItem(card_);
        lineupBoard.showExchangeArea();
        if (isBench_)
        {
            dragCardBack_.SetActive(true);
            lineupBoard.SetPRIVORACardItem(this);
        }
        lineupBoard.lineupArea.tryGetSuitablePos();
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform)dragClone_.transform, eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            dragClone_.transform.position = worldPoint;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag_ = false;
        dragClone_ = null;
        lineupBoard.RemovePrivoraCardClone();
        lineupBoard.setDraggingCardItem(null);
        lineupBoard.hideExchangeArea();
        lineupBoard.RemoveCardItem();
        lineupBoard.lineupArea.resumeCardItemState();
    }

    /// <summary>
    /// Swaps the dragged card with this one.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (!dragResponseEnable || eventData.pointerDrag == null)
        {
            return;
        }
        PRIVORACardItem source = eventData.pointerDrag.GetComponent<PRIVORACardItem>();
        if (source == null || source == this)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORACard card = card_;
        loadData(source.card_, isLineup_);
        source.loadData(card, source.isLineup_);
        if (formationPosInfo_ != null)
        {
            enableLineUp(formationPosInfo_);
        }
        if (source.formationPosInfo_ != null)
        {
            source.enableLineUp(source.formationPosInfo_);
        }
        lineupBoard.refreshCaptainSkill(true);
    }
}
