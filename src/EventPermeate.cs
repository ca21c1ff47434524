using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets the pointer events a guide mask receives through to target, so the element under the
/// mask's hole can still be tapped.
/// </summary>
public class EventPermeate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public GameObject target;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (target != null)
        {
            ExecuteEvents.Execute(target, eventData, ExecuteEvents.pointerDownHandler);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (target != null)
        {
            ExecuteEvents.Execute(target, eventData, ExecuteEvents.pointerUpHandler);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (target != null)
        {
            ExecuteEvents.Execute(target, eventData, ExecuteEvents.pointerClickHandler);
        }
    }
}
