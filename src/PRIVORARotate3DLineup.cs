/*
 * Turns a horizontal swipe into a formation change. Ending a drag more than 50 px right of its
 * start calls goLeftButton_click, and more than 50 px left calls goRightButton_click. Shorter
 * swipes do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PRIVORARotate3DLineup : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public PRIVORAChangeFormationBoard change_;
    Vector2 pointStart_;

    public void OnBeginDrag(PointerEventData eventData)
    {
        pointStart_ = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.position.x - pointStart_.x > 50)
        {
            change_.goLeftButton_click();
        }
        if (eventData.position.x - pointStart_.x < -50)
        {
            change_.goRightButton_click();
        }
    }
}
