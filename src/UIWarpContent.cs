/*
 * Keeps a scroll list of dataCount entries with item objects for only about viewCount lines. Init
 * sizes the content and loads the first lines. Each scroll that moves the top line reloads the
 * window of data indices starting at that line. Items leaving the window are queued and reused for
 * entries entering it, and setting an item's Index positions it and calls onInitializeItem, which
 * is where callers fill rows.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/*
 *可滚动面板自定义(UI)
*/
[DisallowMultipleComponent]
public class UIWarpContent : MonoBehaviour
{
    /// <summary>
    /// Called with an item object and the data index it now shows, each time an item receives a
    /// non-negative index.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int dataIndex);
    public OnInitializeItem onInitializeItem;
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }
    public Arrangement arrangement = 0;
    /// <summary>
    /// Cells in each line across the scroll direction: a vertical list lays out this many per row,
    /// a horizontal one this many per column.
    /// </summary>
    [Range(1, 50)]
    public int maxPerLine = 1;
    public int left = 0;
    public int top = 0;
    [Range(0f, 50f)]
    public float cellWidthSpace = 0f;
    [Range(0f, 50f)]
    public float cellHeightSpace = 0f;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>
    /// Number of lines kept loaded from the current top line onward.
    /// </summary>
    [Range(0, 30)]
    public int viewCount = 5;
    public UnityEngine.UI.ScrollRect scrollRect;
    public RectTransform content;
    public GameObject goItemPrefab;
    private int dataCount = 0;
    /// <summary>
    /// Top line of the loaded window, or -1 before the first load.
    /// </summary>
    private int curScrollPerLineIndex = -1;
    private List<UIWarpContentItem> listItem;
    private Queue<UIWarpContentItem> unUseItem;
    private IEnumerator loadItemTemporary;
    private void Awake()
    {
        listItem = new List<UIWarpContentItem>();
        unUseItem = new Queue<UIWarpContentItem>();
    }
    public void Init(int dataCount)
    {
        if (scrollRect == null || content == null || goItemPrefab == null)
        {
            Debug.LogError("异常:请检测<" + this.gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...." + scrollRect + " _" + content + "_" + goItemPrefab);
            return;
        }

        if (dataCount <= 0)
        {
            return;
        }

        setDataCount(dataCount);
        // Listeners are replaced rather than added, so repeated Init calls register onValueChanged
        // only once.
        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);
        unUseItem.Clear();
        listItem.Clear();
        setUpdateRectItem(0);
    }
    private void setDataCount(int count)
    {
        if (dataCount == count)
        {
            return;
        }
        dataCount = count;
        setUpdateContentSize();
    }
    private void onValueChanged(Vector2 vt2)
    {
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                // Positions past either end (overscroll) trigger no reload.
                if (vt2.x < 0 || vt2.x > 1)
                {
                    return;
                }
                break;
            case Arrangement.Vertical:
                if (vt2.y > 1 || vt2.y < 0)
                {
                    return;
                }
                break;
        }
        // Reloads only when the top line index changes, not on every pixel of scrolling.
        int scrollPerLineIndex = getCurScrollPerLineIndex();
        if (scrollPerLineIndex == curScrollPerLineIndex)
        {
            return;
        }
        setUpdateRectItem(scrollPerLineIndex);
    }
    private void setUpdateRectItem(int scrollPerLineIndex)
    {
        if (scrollPerLineIndex < 0)
        {
            return;
        }
        // A load still running is stopped first, so two loads never fill items at the same time.
        if (loadItemTemporary != null)
        {
            StopCoroutine(loadItemTemporary);
        }
        loadItemTemporary = loadItem(scrollPerLineIndex);
        StartCoroutine(loadItemTemporary);
    }
    private IEnumerator loadItem(int scrollPerLineIndex)
    {
        curScrollPerLineIndex = scrollPerLineIndex;

        int minDataIndex = curScrollPerLineIndex * maxPerLine;
        int maxDataIndex = (curScrollPerLineIndex + viewCount) * maxPerLine;

        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            var item = listItem[i];
            int dataIndex = item.Index;
            if (dataIndex < minDataIndex || dataIndex >= maxDataIndex)
            {
                // Index -1 marks the item as free; the Index setter skips onInitializeItem for it.
                item.Index = -1;
                listItem.Remove(item);
                unUseItem.Enqueue(item);
                if (scrollPerLineIndex == 0)
                {
                    yield return new WaitForEndOfFrame();
                }

            }
        }
        for (int i = minDataIndex; i < maxDataIndex; i++)
        {
            // The last window can run past the data, so indices from dataCount onward get no item.
            if (i >= dataCount)
            {
                break;
            }
            if (isExistDataByDataIndex(i))
            {
                continue;
            }
            createItem(i);

            if (scrollPerLineIndex == 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public Vector3 getLocalPositionByIndex(int index)
    {
        float x = 0;
        float y = 0;
        float z = 0;

        switch (arrangement)
        {
            case Arrangement.Horizontal:
                // Horizontal example: maxPerLine 2, cells 200 wide and high, spacing 10, left 0.
                // Index 5 is column 2, row 1, at x 420 and y -210.
                x = index / maxPerLine * (cellWidth + cellWidthSpace) + left;
                y = -(index % maxPerLine) * (cellHeight + cellHeightSpace);
                break;
            case Arrangement.Vertical:
                x = (index % maxPerLine) * (cellWidth + cellWidthSpace);
                y = -(index / maxPerLine) * (cellHeight + cellHeightSpace) - top;
                break;
        }
        return new Vector3(x, y, z);
    }

    private void createItem(int dataIndex)
    {
        UIWarpContentItem item;
        if (unUseItem.Count > 0)
        {
            item = unUseItem.Dequeue();
        }
        else
        {
            item = addChild(goItemPrefab, content).AddComponent<UIWarpContentItem>();
        }
        // WarpContent must be set before Index, because the Index setter reads it for the position
        // and the callback.
        item.WarpContent = this;
        item.Index = dataIndex;
        listItem.Add(item);
    }
    private bool isExistDataByDataIndex(int dataIndex)
    {
        if (listItem == null || listItem.Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].Index == dataIndex)
            {
                return true;
            }
        }
        return false;
    }
    private int getCurScrollPerLineIndex()
    {
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.x) / (cellWidth + cellWidthSpace));
            case Arrangement.Vertical:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight + cellHeightSpace));
            default:
                return 0;
        }
    }
    private void setUpdateContentSize()
    {
        // Example: 7 entries with maxPerLine 3 make 3 lines, so a vertical content becomes 3 cells
        // plus 2 gaps plus top high. Only the size along the scroll direction changes.
        int totalPerLine = Mathf.CeilToInt(dataCount / (float)maxPerLine);
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                content.sizeDelta = new Vector2(cellWidth * totalPerLine + cellWidthSpace * (totalPerLine - 1) + left, content.sizeDelta.y);
                break;
            case Arrangement.Vertical:
                content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * totalPerLine + cellHeightSpace * (totalPerLine - 1) + top);
                break;
        }
    }

    private GameObject addChild(GameObject goPrefab, Transform parent)
    {
        if (goPrefab == null || parent == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild(goPrefab = null  || parent = null)");
            return null;
        }
        GameObject goItem = GameObject.Instantiate(goPrefab) as GameObject;
        // The copy takes the content's layer, and SetParent with false keeps its local layout
        // values rather than its world position.
        goItem.layer = parent.gameObject.layer;
        goItem.transform.SetParent(parent, false);
        return goItem;
    }
    void OnDestroy()
    {
        scrollRect = null;
        content = null;
        goItemPrefab = null;
        onInitializeItem = null;
        listItem.Clear();
        unUseItem.Clear();
        listItem = null;
        unUseItem = null;
    }
}
