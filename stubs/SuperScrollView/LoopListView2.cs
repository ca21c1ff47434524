// Stand-in for SuperScrollView's LoopListView2 and LoopListViewItem2: a top-to-bottom list over a ScrollRect that asks the caller's callback for the items in view and pools them by prefab name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    /// <summary>One shown item of a LoopListView2; pooled and given back by NewListViewItem.</summary>
    public class LoopListViewItem2 : MonoBehaviour
    {
        /// <summary>The list index the item shows, -1 while it is in the pool.</summary>
        public int ItemIndex { get; set; } = -1;

        /// <summary>The prefab it was made from: the pool it goes back to.</summary>
        public string ItemPrefabName { get; set; }

        /// <summary>Set by the caller once it has set the item up, so that a reused item is not set up twice.</summary>
        public bool IsInitHandlerCalled { get; set; }
    }

    /// <summary>
    /// A vertical list of ItemTotalCount entries of which only those in the viewport exist as items. The items
    /// come from the callback given to InitListView, which makes them with NewListViewItem(prefab name). The
    /// scroll position maps linearly onto the first index shown: 1 (top) is the first item, 0 (bottom) the last.
    /// </summary>
    public class LoopListView2 : MonoBehaviour
    {
        /// <summary>The item prefabs, found by their names; a name not here is loaded with Resources.Load.</summary>
        [SerializeField]
        private List<GameObject> mItemPrefabList = new List<GameObject>();

        private readonly Dictionary<string, Stack<LoopListViewItem2>> pool_ = new Dictionary<string, Stack<LoopListViewItem2>>();
        private readonly List<LoopListViewItem2> shown_ = new List<LoopListViewItem2>();
        private Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex_;
        private ScrollRect scrollRect_;
        private int itemTotalCount_;
        private int firstIndex_;
        private float lastNormalizedPosition_ = 1f;

        public ScrollRect ScrollRect
        {
            get
            {
                if (scrollRect_ == null)
                {
                    scrollRect_ = GetComponent<ScrollRect>();
                    if (scrollRect_ == null)
                    {
                        scrollRect_ = gameObject.AddComponent<ScrollRect>();
                    }
                }
                return scrollRect_;
            }
        }

        /// <summary>Sets the list up with its length and the callback that gives the item for an index (null ends the list there), and shows it from the top.</summary>
        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            onGetItemByIndex_ = onGetItemByIndex;
            itemTotalCount_ = Math.Max(0, itemTotalCount);
            SetFirstIndex(0);
            RefreshAllShownItem();
        }

        /// <summary>Changes the length of the list; with resetPos it shows the list from the top again, else from the same place.</summary>
        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            itemTotalCount_ = Math.Max(0, itemCount);
            SetFirstIndex(resetPos ? 0 : firstIndex_);
            RefreshAllShownItem();
        }

        /// <summary>Scrolls so that the item at itemIndex is shown at the top, or as far up as the end of the list allows.</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            SetFirstIndex(itemIndex);
            RefreshAllShownItem();
        }

        /// <summary>An item made from the named prefab, taken from the pool when one is free.</summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            Stack<LoopListViewItem2> free;
            if (pool_.TryGetValue(itemPrefabName, out free) && free.Count > 0)
            {
                LoopListViewItem2 reused = free.Pop();
                reused.gameObject.SetActive(true);
                return reused;
            }
            GameObject prefab = mItemPrefabList.Find(p => p != null && p.name == itemPrefabName);
            if (prefab == null)
            {
                prefab = Resources.Load<GameObject>(itemPrefabName);
            }
            GameObject go = prefab != null ? Instantiate(prefab) : new GameObject(itemPrefabName);
            go.name = itemPrefabName;
            go.transform.SetParent(Content, false);
            go.SetActive(true);
            LoopListViewItem2 item = go.GetComponent<LoopListViewItem2>();
            if (item == null)
            {
                item = go.AddComponent<LoopListViewItem2>();
            }
            item.ItemPrefabName = itemPrefabName;
            return item;
        }

        /// <summary>Gives every shown item back to the pool and asks the callback again for the items in view.</summary>
        public void RefreshAllShownItem()
        {
            foreach (LoopListViewItem2 item in shown_)
            {
                Recycle(item);
            }
            shown_.Clear();
            if (onGetItemByIndex_ == null || itemTotalCount_ == 0)
            {
                return;
            }
            float viewHeight = Height(ScrollRect.viewport != null ? ScrollRect.viewport : GetComponent<RectTransform>());
            float filled = 0f;
            for (int i = firstIndex_; i < itemTotalCount_; i++)
            {
                LoopListViewItem2 item = onGetItemByIndex_(this, i);
                if (item == null)
                {
                    break;
                }
                item.ItemIndex = i;
                shown_.Add(item);
                filled += Height(item.GetComponent<RectTransform>());
                if (viewHeight > 0f && filled >= viewHeight)
                {
                    break;
                }
            }
            // At the end of the list the view is filled upwards, as a scroll view stops at its bottom.
            for (int i = firstIndex_ - 1; i >= 0 && viewHeight > 0f && filled < viewHeight; i--)
            {
                LoopListViewItem2 item = onGetItemByIndex_(this, i);
                if (item == null)
                {
                    break;
                }
                item.ItemIndex = i;
                shown_.Insert(0, item);
                filled += Height(item.GetComponent<RectTransform>());
            }
            float y = 0f;
            foreach (LoopListViewItem2 item in shown_)
            {
                RectTransform rt = item.GetComponent<RectTransform>();
                if (rt != null)
                {
                    rt.anchoredPosition = new Vector2(0f, -y);
                }
                y += Height(rt);
            }
        }

        /// <summary>Follows the scroll position when it was moved from outside (a drag).</summary>
        private void Update()
        {
            if (onGetItemByIndex_ == null || itemTotalCount_ == 0)
            {
                return;
            }
            float position = ScrollRect.verticalNormalizedPosition;
            if (Mathf.Approximately(position, lastNormalizedPosition_))
            {
                return;
            }
            int index = itemTotalCount_ <= 1 ? 0 : Mathf.RoundToInt((1f - Mathf.Clamp01(position)) * (itemTotalCount_ - 1));
            firstIndex_ = index;
            lastNormalizedPosition_ = position;
            RefreshAllShownItem();
        }

        private Transform Content
        {
            get { return ScrollRect.content != null ? (Transform)ScrollRect.content : transform; }
        }

        private void SetFirstIndex(int index)
        {
            firstIndex_ = Mathf.Clamp(index, 0, Math.Max(0, itemTotalCount_ - 1));
            lastNormalizedPosition_ = itemTotalCount_ <= 1 ? 1f : 1f - (float)firstIndex_ / (itemTotalCount_ - 1);
            ScrollRect.verticalNormalizedPosition = lastNormalizedPosition_;
        }

        private void Recycle(LoopListViewItem2 item)
        {
            if (item == null)
            {
                return;
            }
            item.ItemIndex = -1;
            item.gameObject.SetActive(false);
            Stack<LoopListViewItem2> free;
            if (!pool_.TryGetValue(item.ItemPrefabName, out free))
            {
                free = new Stack<LoopListViewItem2>();
                pool_[item.ItemPrefabName] = free;
            }
            free.Push(item);
        }

        private static float Height(RectTransform rt)
        {
            return rt != null ? rt.rect.height : 0f;
        }
    }
}
