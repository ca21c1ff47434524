using UnityEngine;

namespace ImageLineExtend
{
    /// <summary>
    /// Extension helpers on RectTransform; the z value is kept from the current position so only x
    /// and y move.
    /// </summary>
    public static class Extend
    {
        /// <summary>
        /// 在世界空间中 设置控件的左边位置 
        /// 使用左边为锚点 中心位置 不移动锚点位置
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="worldPos"></param>
        public static void setWorldPosLeft(this RectTransform rt, Vector2 worldPos, out Vector2 screenPos)
        {
            //设置位置
            rt.position = new Vector3(worldPos.x, worldPos.y, rt.position.z);
            // Captures anchoredPosition right after placing by world position, before the width
            // shift, so the caller gets the unshifted point.
            screenPos = rt.anchoredPosition;
            // Shifts right by one full width so the given world point becomes the left edge; e.g.
            // width 200 at x 50 ends at x 250.
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + rt.rect.width, rt.anchoredPosition.y);
        }
        /// <summary>
        /// 在世界空间中 设置控件的右边位置  右边为锚点 中心位置 
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="worldPos"></param>
        public static void setWorldPosRight(this RectTransform rt, Vector2 worldPos)
        {
            //设置位置
            rt.position = new Vector3(worldPos.x, worldPos.y, rt.position.z);
        }
        /// <summary>
        /// 调整宽度
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="width"></param>
        public static void setWidth(this RectTransform rt, float width)
        {
            //设置位置
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
        }
    }
}
