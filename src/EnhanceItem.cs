using UnityEngine;

/// <summary>
/// An item of an EnhanceScrollView carousel; the view places it each time the centre moves.
/// </summary>
public class EnhanceItem : MonoBehaviour
{
    /// <summary>
    /// Resets the item to the carousel's neutral look before it is placed.
    /// </summary>
    public void Init()
    {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Places the item at (xValue, yValue) in the view with the given scale; isSeleted is true for
    /// the centre item.
    /// </summary>
    public virtual void UpdateScrollViewItems(float xValue, float yValue, float scaleValue, bool isSeleted)
    {
        transform.localPosition = new Vector3(xValue, yValue, 0f);
        transform.localScale = new Vector3(scaleValue, scaleValue, 1f);
        SetSelectColor(isSeleted);
    }

    public virtual void SetSelectColor(bool isCenter)
    {
    }
}
