using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A card of the lineup board, on the pitch (lineupArea, one child per formation slot in slot order)
/// or on the bench. The player drags a card onto another one to swap the two; a pitch card takes
/// the drop, a bench card does not (dragResponseEnable).
/// </summary>
public class CardItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Image country_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text position_;
    [SerializeField]
    protected Text ability_;
    /// <summary>
    /// Shown on the pitch cards the dragged card may swap with.
    /// </summary>
    public GameObject canChangeFX_;

    public LineupBoard lineupBoard;
    /// <summary>
    /// Whether a card dropped on this one swaps with it.
    /// </summary>
    public bool dragResponseEnable = true;

    protected Card card_;
    protected bool isLineup_;
    protected bool isBench_;
    protected FormationPosInfo formationPosInfo_;
    private Vector3 dragStartPosition_;

    /// <summary>
    /// Shows the card; isLineup tells whether the card stands on the pitch.
    /// </summary>
    public void loadData(Card card, bool isLineup)
    {
        card_ = card;
        isLineup_ = isLineup;
        avatar_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        country_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        name_.text = card.name;
        position_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        resetAbilityValue();
    }

    public Card getBagCard()
    {
        return card_;
    }

    public void onBenchCard(bool isBench)
    {
        isBench_ = isBench;
    }

    /// <summary>
    /// Places the card on a formation slot: its position text turns grey when none of the card's
    /// positions is the slot's.
    /// </summary>
    public void enableLineUp(FormationPosInfo formationPosInfo)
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
    /// Shows the card's ability for its slot in the current formation.
    /// </summary>
    public void resetAbilityValue()
    {
        ability_.text = card_.getAbilityValueByFormation(lineupBoard.getLineupData().formation, getLineupFormationIndex()).ToString();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragStartPosition_ = transform.position;
        lineupBoard.setDraggingCardItem(card_);
        lineupBoard.showExchangeArea();
        lineupBoard.lineupArea.disableBubble();
        lineupBoard.lineupArea.tryGetSuitablePos();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform)transform, eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            transform.position = worldPoint;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = dragStartPosition_;
        lineupBoard.setDraggingCardItem(null);
        lineupBoard.hideExchangeArea();
        lineupBoard.lineupArea.resumeCardItemState();
        lineupBoard.lineupArea.enableBubble();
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
        CardItem source = eventData.pointerDrag.GetComponent<CardItem>();
        if (source == null || source == this)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        Card card = card_;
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
