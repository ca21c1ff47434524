/*
 * Abstract base for pointer-aware UI components whose subclasses supply the tip sprite and tip
 * data. offsetPos gives a default offset of (50, 50) that subclasses may override.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class ItemTipBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    protected CommonTip tip_;
    protected abstract Sprite getTipSprite();
    protected abstract TipData getTipData();

    protected virtual Vector2 offsetPos()
    {
        return new Vector2(50, 50);
    }

    public void OnPointerDown(PointerEventData eventData) { }
    public void OnPointerUp(PointerEventData eventData)
    {
     
    }
}
