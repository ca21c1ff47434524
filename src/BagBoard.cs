/*
 * Shows a bag as a grid that rebuilds on each player-club change event once init has run, and
 * again whenever a data tab is clicked. With no tab data, reload collects club items and free
 * armors with positive counts, each list sorted by quality descending and then by id; with tab
 * data, the tab supplies the items. Layout runs as a coroutine that places four columns and spawns
 * one item per frame, and each reload stops the coroutine before it. A batch button, shown on tabs
 * 4 and 5, totals the releasable amounts and opens a release board.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BagBoard : CCTabs
{
    private int colCount = 4;              //一行4个物品

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected RectTransform showTrans_;
    [SerializeField]
    protected GameObject[] btnSelects_;
    private GameObject lastBtnSelect_;
    [SerializeField]
    protected Button btnBatchRelease_;

    /// <summary>
    /// Content height never drops below this value, however few items there are.
    /// </summary>
    private float minHeight = 470f;
    private float scrollBarLastValue = 1;
    private Vector2 topLeft;
    private Vector2 detalSize;

    /// <summary>
    /// topLeft is the first cell's anchored position and detalSize is the step between cells, so
    /// cell i sits at column i % 4 and row i / 4.
    /// </summary>
    public BagBoard()
    {
        topLeft = new Vector2(118.7f, -20f);
        detalSize = new Vector2(100f, 100f);
    }

    protected override void Awake()
    {
        btnBatchRelease_.onClick.AddListener(batchReleaseClick);
        base.Awake();
    }

    void batchReleaseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Tab 4 treats entries as card soul stones, and every other tab, including 5, treats them
        // as fetter debris.
        ClassType classType = selectedTab == 4 ? ClassType.CardSoulStone : ClassType.FetterLevelUpDebris;
        float money = 0;
        List<int> idList = new List<int>();
        List<int> numberList = new List<int>();
        for(int i = 0, length = currentItems.Length; i < length; ++i)
        {
            // Locked entries and id 99999 are left out of both the total and the release lists.
            if (currentItems[i].isLock == 1 || currentItems[i].id == 99999) continue;
            Item item = CCEntityFactory.create(classType, currentItems[i].id) as Item;
            float rate = 0;
            if(classType == ClassType.CardSoulStone)
            {
                rate = CCEntityFactory.create<CardSoulStoneConversionRate>(item.qualityId).conversionRate;
            }
            else
            {
                rate = CCEntityFactory.create<FetterCardConversionRate>(item.qualityId).conversionRate;
            }
            // With a rate below 1, odd counts are rounded down to even: 7 at rate 0.5 gives 6 and
            // adds 3 to money, while a rate of 2 keeps all 7 and adds 14.
            int number = rate < 1 && item.number % 2 != 0 ? item.number - 1 : item.number;
            money += number * rate;
            if(number > 0)
            {
                idList.Add(item.id);
                numberList.Add(number);
            }
        }
        string message = "没有可解约的" + ( selectedTab == 4 ? "合约!" : "默契卡!");
        // When nothing is releasable, no board opens and a message chosen by tab is shown instead.
        if (idList.Count <= 0)
        {
            CMM.current.ui.showSingletonMessage(message, 1.5f);
            return;
        }
        CMM.current.ui.show<CardBagReleaseInfoBoard>().loadData(idList, numberList, money, classType);
    }

    #region 用于更改当前的标签的背包

    /// <summary>
    /// 用于初始化
    /// </summary>
    protected void init(BagItemType bagItemType)
    {
        bagItemType_ = bagItemType;
        // OnDestroy removes this listener, and it checks first that the manager is alive and the
        // club exists.
        GM.current.playerClub.addEventListener(onDataChanged);
        reload();
    }

    void OnDestroy()
    {
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }
    }

    void onDataChanged()
    {
        reload();
    }

    int selectedTab;
    /// <summary>
    /// 用于重新载入
    /// </summary>
    public void reload()
    {
        // Tab index 0 is used when no tab data is set; selectedTab picks the selected highlight and the
        // layout.
        selectedTab = data_ == null ? 0 : data_.showSelect();

        // On the first reload the old and new highlights are the same object, so it is switched
        // off and then back on. Later reloads hide the previous highlight before showing the new
        // one.
        if (lastBtnSelect_ == null)
        {
            lastBtnSelect_ = btnSelects_[selectedTab];
        }
        lastBtnSelect_.SetActive(false);
        lastBtnSelect_ = btnSelects_[selectedTab];
        lastBtnSelect_.SetActive(true);

        // Tabs 4 and 5 use a view height of 346 and show the batch button; every other tab uses
        // 386.
        showTrans_.sizeDelta = selectedTab == 4 || selectedTab == 5 ? new Vector2(showTrans_.sizeDelta.x,346) : new Vector2(showTrans_.sizeDelta.x,386);
        btnBatchRelease_.gameObject.SetActive(selectedTab == 4 || selectedTab == 5);

        //隐藏掉未知
        List<Item> items = new List<Item>();
        if (data_ == null)
        {
            if (GM.current.playerClub.items != null)
            {
                items = GM.current.playerClub.items.Where(a => a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();
            }

            if (GM.current.playerClub.freeArmors != null)
            {
                List<FreeArmor> qq = GM.current.playerClub.freeArmors.Where(a => a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();
                if (qq != null && qq.Count > 0)
                {
                    for (int i = 0, length = qq.Count; i < length; ++i)
                    {
                        items.Add(qq[i]);
                    }
                }
            }
        }
        
        // batchReleaseClick scans currentItems, so releases always use the list from the last
        // reload.
        currentItems = data_ == null ? items.ToArray() : data_.getBagItems();
        
        // Items load only while the object is active, because Unity cannot start a coroutine on an
        // inactive object. The previous layout coroutine is stopped first so that two loops never
        // add children at the same time.
        if (gameObject.activeSelf)
        {
            if (reloadItemsIEnumerator_ != null)
            {
                StopCoroutine(reloadItemsIEnumerator_);
            }
            reloadItemsIEnumerator_ = reload(currentItems, bagItemType_);
            StartCoroutine(reloadItemsIEnumerator_);
        }
    }

    //现有背包显示
    protected IEnumerator reload(Item[] items, BagItemType bagItemType)
    {
        if (items == null) yield break;
        
        contentTrans_.CCRemoveAllChildren();

        // Integer division gives the last row index. For example, 9 items gives (9-1)/4 = 2, so
        // the height is 20 + 200 + 44 = 264, which the minimum then raises to 470.
        float height = Mathf.Abs(topLeft.y) + (items.Length - 1) / colCount * detalSize.y + 44;

        height = Mathf.Max(minHeight, height);

        contentTrans_.sizeDelta = new Vector2(contentTrans_.sizeDelta.x, height);

        yield return new WaitForEndOfFrame();

        // An empty list also destroys any item or debris detail panels found under this board.
        if(items.Length == 0)
        {
            ItemBagItemDetail itemBagItemDetail = GetComponentInChildren<ItemBagItemDetail>();
            DebrisBagItemDetail debrisBagItemDetail = GetComponentInChildren<DebrisBagItemDetail>();
            if (debrisBagItemDetail != null) Destroy(debrisBagItemDetail.gameObject);
            if (itemBagItemDetail != null) Destroy(itemBagItemDetail.gameObject);
        }

        for (int i = 0, length = items.Length; i < length; ++i)
        {
            Item item = items[i];
            BagItem bagItem = (CMM.current.ui.show(System.Type.GetType(bagItemType.ToString()), contentTrans_) as BagItem);
            bagItem.loadData(item);
            bagItem.boardParent = transform;
            if(i == 0)
            {
                bagItem.showFrist();
            }
            bagItem.GetComponent<RectTransform>().anchoredPosition = topLeft + new Vector2((i % colCount) * detalSize.x, -(i / colCount) * detalSize.y);
            yield return new WaitForEndOfFrame();
        }
    }

    private Item[] currentItems;
    private IEnumerator reloadItemsIEnumerator_;

    /// <summary>
    /// 用于重置数据源
    /// </summary>
    /// <param name="tabBtn"></param>
    protected override void OnTabClick(CCTabButton tabBtn)
    {
        // Only tab buttons that implement IItemBagData switch the source; any other tab leaves the
        // data and items unchanged.
        IItemBagData tabButton = tabBtn as IItemBagData;
        if (tabButton != null)
        {
            data_ = tabButton;
            reload();
        }
    }

    private IItemBagData data_;
    private BagItemType bagItemType_ = BagItemType.ItemBagItem;
    #endregion 用于更改当前的标签的背包
}
