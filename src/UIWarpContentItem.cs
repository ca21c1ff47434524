/*
 * Each Index assignment moves the item to its cell and renames it with the index padded to two
 * digits (7 becomes 07). For an index of 0 or more it then asks the owning list to fill the item;
 * -1 frees it without a fill.
 */
using UnityEngine;

/// <summary>
/// One pooled row of a UIWarpContent; setting Index moves it and refills it.
/// </summary>
[DisallowMultipleComponent]
public class UIWarpContentItem : MonoBehaviour
{
    private int index;
    private UIWarpContent warpContent;
    public UIWarpContent WarpContent
    {
        set
        {
            warpContent = value;
        }
    }
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            this.transform.localPosition = warpContent.getLocalPositionByIndex(index);
            this.gameObject.name = (index < 10 ? "0" + index : "" + index);
            if (warpContent.onInitializeItem != null && index >= 0)
            {
                warpContent.onInitializeItem(this.gameObject, index);
            }
        }
    }

    void OnDestroy()
    {
        warpContent = null;
    }
}
