/*
 * Limits clicks on an image to the shape of a 2D collider found at Start. Without one, it keeps
 * the normal rectangle test.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonImage : Image
{
    Collider2D collider;

    protected override void Start()
    {
        Collider2D col = GetComponent<Collider2D>();
        if (col != null)
        {
            collider = col;
        }
        base.Start();
    }

    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (collider != null)
        {
            Vector3 point = Vector3.zero;
            // Projects the screen point onto the rect's plane in world space. If that fails the
            // hit is rejected; otherwise the collider decides.
            bool isValid = RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, sp, eventCamera, out point);
            if (isValid)
            {
                isValid = collider.OverlapPoint(point);
            }
            return isValid;
        }
        return base.IsRaycastLocationValid(sp, eventCamera);
    }
}
