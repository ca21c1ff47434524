using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns a horizontal swipe over this element into DragCallBack(Left) or DragCallBack(Right).
/// </summary>
public class CDragOnCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action<DragPosition> DragCallBack;

    /// <summary>
    /// Shorter swipes are ignored.
    /// </summary>
    public float minDistance = 30f;

    private Vector2 beginPosition_;

    public void OnBeginDrag(PointerEventData eventData)
    {
        beginPosition_ = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float dx = eventData.position.x - beginPosition_.x;
        if (DragCallBack == null || Mathf.Abs(dx) < minDistance)
        {
            return;
        }
        DragCallBack(dx < 0 ? DragPosition.Left : DragPosition.Right);
    }
}
