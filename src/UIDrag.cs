/*
 * Lets a UI element be dragged: the begin, drag and end events all move its RectTransform to the
 * pointer's world point, clamped 20 pixels inside the screen. Any Button on the object is disabled
 * while the drag lasts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [Header("是否精准拖拽")]
    public bool m_isPrecision = false;

    private Vector3 m_offset;//偏差
    private RectTransform m_rt;//要拖动的区域

    void Start()
    {
        m_rt = this.gameObject.GetComponent<RectTransform>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        //拖拽时改变button的状态
        ChangeButtonState(false);

        if (m_isPrecision)
        {
            Vector3 localPoint;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out localPoint);
            // Stores the offset from the grab point to the pivot for the whole drag. For example,
            // a pivot at (100,50) grabbed at (110,60) gives (-10,-10), so the element does not
            // jump to the pointer.
            m_offset = transform.position - localPoint;
        }
        else
        {
            m_offset = Vector3.zero;
        }
        SetDraggedPosition(eventData);
    }

    //拖拽中
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    //拖拽结束改变button的状态
    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        ChangeButtonState(true);
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector3 localPoint;
        // If the clamped point does not hit the rectangle's plane, the position is left unchanged
        // for this event.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, DragRangeLimit(eventData.position), eventData.pressEventCamera, out localPoint))
        {
            m_rt.position = localPoint + m_offset;
        }

    }

    /// <summary>
    /// 拖拽范围限制
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    private Vector2 DragRangeLimit(Vector2 screenPos)
    {
        // On a 1080-wide screen, for example, x is kept within 20..1060. The offset is added after
        // clamping, so the element itself can still extend past the edge.
        screenPos.x = Mathf.Clamp(screenPos.x, 20, Screen.width - 20);
        screenPos.y = Mathf.Clamp(screenPos.y, 20, Screen.height - 20);

        return screenPos;
    }

    /// <summary>
    /// 改变button的状态
    /// </summary>
    /// <param name="state"></param>
    private void ChangeButtonState(bool state)
    {
        var button = transform.GetComponent<Button>();
        if (button != null)
        {
            button.enabled = state;
        }
    }
}
