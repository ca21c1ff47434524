/*
 * Decides whether a pointer drag position should stop auto scrolling of the card content. Start
 * waits frame by frame until the club data exists, then caches its own and its parent's
 * RectTransform, so tryAutoScroll must not run before that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class PRIVORAPrepCardConent : MonoBehaviour
{
    public RectTransform rectTrans_;
    private float rightLimit_ = 240;
    private float leftLimit_ = -240;
    private float topLimit_ = 70;
    RectTransform rectTransParent_;
    const float MoveDeltaOrigin = 0.005f;
    const float MoveDeltaDistance = 40f;

    IEnumerator Start()
    {
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        rectTrans_ = transform as RectTransform;
        rectTransParent_ = rectTrans_.parent as RectTransform;
    }
    
    /// <summary>
    /// 停止自动滚动
    /// </summary>
    public void stopAutoScroll()
    {

    }

    /// <summary>
    /// 尝试开始自动滚动
    /// </summary>
    public void tryAutoScroll(PointerEventData data)
    {
        Vector2 pos;
        // stopAutoScroll is called when the conversion to parent space fails, when y is 70 or
        // more, or when y is below 70 with x within -240..240; for example (0, 10) stops, while
        // (300, 10) does nothing.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransParent_, data.position, data.pressEventCamera, out pos))
        {
            if (pos.y < topLimit_)
            {
                if ((pos.x <= rightLimit_) && (pos.x >= leftLimit_))
                {
                    stopAutoScroll();
                    return;
                }
            }else{
                stopAutoScroll();
                return;
            }
        }else{
            stopAutoScroll();
        }
    }
}
