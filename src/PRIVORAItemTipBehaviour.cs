/*
 * Abstract base for pointer-aware items with a tip: subclasses supply the tip sprite and tip data
 * and may override the default (50, 50) offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class PRIVORAItemTipBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    protected PRIVORACommonTip tip_;

    protected abstract Sprite getTipSprite();

    protected abstract PRIVORATipData getTipData();

    protected virtual Vector2 offsetPos()
    {
        return new Vector2(50, 50);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
