using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A horizontal carousel: the items in scrollViewItems sit side by side around a centre item, which
/// is drawn in front and at full size; the left and right buttons move the centre by one item, in a
/// ring. GetInstance returns the view of the board that is open.
/// </summary>
public class EnhanceScrollView : MonoBehaviour
{
    private static EnhanceScrollView instance_;

    public static EnhanceScrollView GetInstance()
    {
        return instance_;
    }

    public List<EnhanceItem> scrollViewItems = new List<EnhanceItem>();
    /// <summary>
    /// Distance between two neighbouring items.
    /// </summary>
    public float cellWidth = 240f;
    /// <summary>
    /// Size of an item next to the centre; each further step shrinks it by the same factor.
    /// </summary>
    public float sideScale = 0.8f;

    private int centerIndex_;

    void Awake()
    {
        instance_ = this;
    }

    void OnDestroy()
    {
        if (instance_ == this)
        {
            instance_ = null;
        }
    }

    /// <summary>
    /// Starts the carousel for the board that filled scrollViewItems.
    /// </summary>
    public void Init(MonoBehaviour owner)
    {
        centerIndex_ = 0;
        updateItems();
    }

    public void SetHorizontalTargetItemIndex(int index)
    {
        if (scrollViewItems.Count == 0)
        {
            return;
        }
        centerIndex_ = (index % scrollViewItems.Count + scrollViewItems.Count) % scrollViewItems.Count;
        updateItems();
    }

    public void OnBtnLeftClick()
    {
        SetHorizontalTargetItemIndex(centerIndex_ - 1);
    }

    public void OnBtnRightClick()
    {
        SetHorizontalTargetItemIndex(centerIndex_ + 1);
    }

    /// <summary>
    /// Index in scrollViewItems of the centre item.
    /// </summary>
    public int getCurrentCenterItem()
    {
        return centerIndex_;
    }

    private void updateItems()
    {
        int count = scrollViewItems.Count;
        for (int i = 0; i < count; i++)
        {
            // Signed distance to the centre around the ring, e.g. with 5 items and centre 0, item 4
            // sits one step to the left.
            int offset = i - centerIndex_;
            if (offset > count / 2) offset -= count;
            if (offset < -(count - 1) / 2) offset += count;
            float scale = Mathf.Pow(sideScale, Mathf.Abs(offset));
            scrollViewItems[i].UpdateScrollViewItems(offset * cellWidth, 0f, scale, offset == 0);
        }
        // Nearer items are drawn over farther ones, the centre last.
        for (int distance = count; distance >= 0; distance--)
        {
            for (int i = 0; i < count; i++)
            {
                int offset = Mathf.Abs(i - centerIndex_);
                offset = Mathf.Min(offset, count - offset);
                if (offset == distance)
                {
                    scrollViewItems[i].transform.SetAsLastSibling();
                }
            }
        }
    }
}
