using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A match item of the items board (armor, skill book or prop). The player drags it onto a card of
/// the pitch to wear it (PRIVORACardItemArmorInfo.OnDrop); a copy of its icon follows the pointer
/// on the board's item drag layer while it is dragged.
/// </summary>
public class PRIVORALineupItemsBoardCell : PRIVORALineupItemBase, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private PRIVORALineupItemsBoard itemsBoard_;
    private PRIVORALineupItem lineupItem_;
    private GameObject draggingIcon_;

    public void loadData(PRIVORALineupItemsBoard itemsBoard, PRIVORALineupItem lineupItem)
    {
        itemsBoard_ = itemsBoard;
        lineupItem_ = lineupItem;
        loadData(lineupItem);
    }

    public PRIVORALineupItem getLineupItem()
    {
        return lineupItem_;
    }

    public bool isExistDraggingIcon()
    {
        return draggingIcon_ != null;
    }

    /// <summary>
    /// Ends the drag of this item: the icon copy goes and the pitch cards stop waiting for it.
    /// </summary>
    public void setPRIVORADragDropManager()
    {
        draggingIcon_ = null;
        getLineunBoard().RemovePrivoraLineupItemClone();
        getLineunBoard().setDraggingLineupItem(null);
    }

    /// <summary>
    /// Refreshes the items board after an item was worn.
    /// </summary>
    public void updateDropdown()
    {
        itemsBoard_.updateData();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        PRIVORALineupBoard lineupBoard = getLineunBoard();
        draggingIcon_ = Instantiate(itemAvatar_.gameObject, lineupBoard.GetPRIVORALineupItemTransform());
        CanvasGroup group = draggingIcon_.AddComponent<CanvasGroup>();
        group.blocksRaycasts = false;
        lineupBoard.setDraggingLineupItem(lineupItem_);
        if (lineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
        {
            lineupBoard.lineupArea.tryGetArmorSuitablePos();
        }
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (draggingIcon_ == null)
        {
            return;
        }
        Vector3 worldPoint;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform)draggingIcon_.transform, eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            draggingIcon_.transform.position = worldPoint;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (draggingIcon_ != null)
        {
            setPRIVORADragDropManager();
        }
        getLineunBoard().lineupArea.resumeCardLineupItemState();
    }
}
