/*
 * Turns a horizontal drag on a ScrollRect into whole steps of 120 and drives a scrollbar to match.
 * At drag start the press point is recorded, and during the drag a slide sound plays for every 120
 * moved. At drag end the distance is rounded to a step count, which setCurrentSrollValue adds to a
 * stored item index. That method converts the index into a normalized scrollbar value from the
 * child count and a view width, then clamps the index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORANewScroll : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler
{
    public Scrollbar scrollbar;

    private ScrollRect rect;

    private Vector3 pressPos;   //按下
    private Vector3 releasePos; //松开
    private Vector3 soundPos;   //声音

    private float distance;

    float itemWidth = 120f;
    float f_scrollValue_; //滚动值

    private float currentIndex; //当前下标
    private void Awake()
    {
        rect = transform.GetComponent<ScrollRect>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        pressPos = eventData.position;//获取滑动起始坐标
        soundPos = eventData.position;
    }


    public void OnDrag(PointerEventData eventData)
    {
        
        // The sound position moves forward each time it plays, so a 400 drag plays it three times.
        if (Mathf.Abs(eventData.position.x - soundPos.x) > itemWidth)
        {
            soundPos = eventData.position;
            CMM.current.playSoundEffect("Audio/huadong");
        }


    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
        releasePos = eventData.position;  //获取滑动结束坐标

        distance = Mathf.Abs(releasePos.x - pressPos.x);

        // Steps round to the nearest item, with an exact half rounding down: 300 gives 2.5 and a
        // remainder of 60, which is not over 60, so the result is 2. 310 leaves a remainder of 70,
        // so it becomes 3.
        var steps = distance / itemWidth;
        if (distance % itemWidth > itemWidth / 2)
            steps++;

        steps = Mathf.Floor(steps);

        // Dragging right yields negative steps, which move the index back toward 0.
        if (releasePos.x - pressPos.x > 0)
            steps = -steps;

        var rectWdith = GetComponent<RectTransform>().rect.width;
        setCurrentSrollValue((int)steps, rectWdith);
    }

    /// <summary>
    /// tmpI is relative to currentIndex, and hight serves as the view width. It needs Awake to have
    /// cached the ScrollRect.
    /// </summary>
    public void setCurrentSrollValue(int tmpI, float hight)
    {
        

        float scrollValue = 0;

        float itemWidth = 120f;

        float corner = 0f;

        int count = rect.content.childCount;
        currentIndex += tmpI;

        float viewWidth = hight;    //显示的范围

        float contentLength = count * itemWidth + corner * (count - 1);//content的长度

        float distanceX = currentIndex * (itemWidth + corner);//content要移动的距离

        if (contentLength < viewWidth)
        {
            scrollValue = 1;
        }
        else
        {
            // Example: 10 children and a view width of 600 give a content length of 1200. An index
            // of 3 then gives 360 / 600 = 0.6.
            scrollValue = distanceX / (contentLength - viewWidth);
        }

        //设置滚动值
        f_scrollValue_ = scrollValue;
        scrollbar.value = f_scrollValue_;

        // For that example the maximum index is floor(600 / 120) = 5. When the content is shorter
        // than the view, the maximum is negative and the index ends at 0. The clamp runs after the
        // scrollbar is set, so it bounds the index carried into the next call.
        float maxCorner = Mathf.Floor((contentLength - hight) / itemWidth);
        if (currentIndex > maxCorner)
        {
            currentIndex = maxCorner;
        }
        if (currentIndex < 0)
        {
            currentIndex = 0;
        }
    }
}
