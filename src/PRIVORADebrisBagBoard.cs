/*
 * Shows the player's bag as a four-column grid of item cells, with one category tab selected at a
 * time. Start waits frame by frame for the player club, plays the enter animations, syncs items
 * from the server, then registers change listeners and builds the view. Each reload picks the tab,
 * updates the header and the decompose button, gathers items and restarts a coroutine that lays
 * out one cell per frame. After a data change, onDataChanged records the selected item and scroll
 * position so the rebuilt grid can restore them. Decompose opens an upgrade board as a child
 * placed below later siblings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORADebrisBagBoard : PRIVORATabs
{
    /// <summary>
    /// decomPoseClick subtracts this from the new upgrade board's sibling index, moving it that
    /// many places earlier among this board's children.
    /// </summary>
    public static int showSiblingIndex = 2;//BoardCanvas下，当前board在该挂载board的第一个子节点触发激活的弹窗下面
    int colCount = 4;

    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected RectTransform showTrans_;
    [SerializeField]
    protected GameObject[] btnSelects_;
    private GameObject lastBtnSelect_;

    [SerializeField]
    protected GameObject leftImageButtons_;

    [SerializeField]
    protected GameObject rightBoard_;
    [SerializeField]
    protected RectTransform board_;

    [SerializeField]
    protected Button decomPoseBtn;

    [SerializeField]
    protected Button backBtn_;

    public Text type_;

    [SerializeField]
    protected Scrollbar scrollBar_;
    /// <summary>
    /// Saved in onDataChanged and written back to the scrollbar after the rebuild if the selected
    /// item survives.
    /// </summary>
    float lastScrollBarValue = 1f;
    /// <summary>
    /// Lower bound for the content height, so short lists still fill the scroll view.
    /// </summary>
    float minHeight = 470f;
    float scrollBarLastValue = 1f;
    private DFCIItemBagData data_;

    /// <summary>
    /// Anchored position of the first cell; detalSize is the step to the next column and the next
    /// row.
    /// </summary>
    Vector2 topLeft = new Vector2(118.7f, -20);

    Vector2 detalSize = new Vector2(100, 100);


    PRIVORABagItemType bagPRIVORAItemType_ = PRIVORABagItemType.PRIVORAItemBagItem;

    /// <summary>
    /// Kept so that a new reload can stop a layout pass that is still running before starting
    /// another.
    /// </summary>
    private IEnumerator reloadPRIVORAItemsIEnumerator_;
    private PRIVORAItem[] currentPRIVORAItems;

    protected override void Awake()
    {
        base.Awake();
        decomPoseBtn.onClick.AddListener(decomPoseClick);

    }
    IEnumerator Start()
    {
        // Polls every frame until the player club exists; the body below runs once and then ends
        // the coroutine.
        while (true)
        {
            if (DFCGM.current.PRIVORAPlayerClub == null)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }else
            {
                UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_.transform);
                UIDFCExtend.PRIVORAPlayRightAnimator(rightBoard_.transform);
                PRIVORAItemWrapper wrapper = new PRIVORAItemWrapper();
                yield return StartCoroutine(wrapper.sync());

                // On a server error the coroutine ends before init, so no listeners are
                // registered, no items are laid out and the back button gets no handler.
                if (wrapper.hasServerError)
                    yield break;
                wrapper.syncToMemory();
                init(PRIVORABagItemType.PRIVORADebrisBagItem);
                backBtn_.onClick.AddListener(rushRedPoint);
                yield break;
            }
        }
    }
    protected void init(PRIVORABagItemType bagPRIVORAItemType)
    {
        bagPRIVORAItemType_ = bagPRIVORAItemType;
        // Listeners for both local changes and the "updateBag" push both route to onDataChanged;
        // OnDestroy removes them.
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateBag", onDataChanged);
        reload();
    }

    void OnDestroy()
    {
        // Unregistering is skipped when the manager is gone or the club is null, avoiding calls on
        // missing objects.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateBag");
        }
    }

    private bool showLastSelect = false;

    private PRIVORAItem lastSelectItem;

    private PRIVORADebrisBagItem PRIVORAItem_;
    /// <summary>
    /// Sets showLastSelect for the next layout pass and remembers the selected cell's item, so the
    /// same id and type are reselected after rebuilding.
    /// </summary>
    private void onDataChanged()
    {
        showLastSelect = true;
        if (PRIVORAItem_ != null)
        {
            lastSelectItem = PRIVORAItem_.item_;
        }
        lastScrollBarValue = scrollBar_.value;
        reload();
    }

    public void reload()
    {
        // With no tab data the first tab is used; otherwise the tab data chooses the index.
        selectedTab = data_ == null ? 0 : data_.showSelect();
        // On the first call there is no previous highlight, so it is seeded with the current one
        // and then simply switched off and on again.
        if (lastBtnSelect_ == null)
        {
            lastBtnSelect_ = btnSelects_[selectedTab];
        }
        lastBtnSelect_.SetActive(false);
        lastBtnSelect_ = btnSelects_[selectedTab];
        lastBtnSelect_.SetActive(true);
		Text type = lastBtnSelect_.GetComponentInChildren<Text>();
		if (type != null)
        {
            type_.text = type.text;
        }

        // Decompose is offered only on tabs 1 and 4, and tabs 4 and 5 use a shorter view height
        // (346 instead of 386).
        decomPoseBtn.gameObject.SetActive( selectedTab == 4 || selectedTab == 1);

        showTrans_.sizeDelta = selectedTab == 4 || selectedTab == 5 ? new Vector2(showTrans_.sizeDelta.x, 346f) : new Vector2(showTrans_.sizeDelta.x, 386f);

        List<PRIVORAItem> allMaterialsList = new List<PRIVORAItem>();
        // Without tab data, the list holds the club's items with number above zero, sorted by
        // quality descending and then by id ascending, followed by the free armors sorted the same
        // way.
        if (data_ == null)
        {
            if (DFCGM.current.PRIVORAPlayerClub.items != null)
            {
                allMaterialsList = DFCGM.current.PRIVORAPlayerClub.items.Where(a => a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();
            }
            if (DFCGM.current.PRIVORAPlayerClub.freeArmors != null)
            {
                var allArmorsList = DFCGM.current.PRIVORAPlayerClub.freeArmors.Where(a => a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();
                if (allArmorsList != null && allArmorsList.Count > 0)
                {
                    for (int i = 0, maxi = allArmorsList.Count; i < maxi; i++)
                    {
                        allMaterialsList.Add(allArmorsList[i]);
                    }
                }
            }
        }

        currentPRIVORAItems = data_ == null ? allMaterialsList.ToArray() : data_.getBagItems();

        // Unity cannot start a coroutine on an inactive object, so the layout pass is started only
        // while the board is active.
        if (gameObject.activeSelf)
        {
            if (reloadPRIVORAItemsIEnumerator_ != null)
            {
                StopCoroutine(reloadPRIVORAItemsIEnumerator_);
            }

            reloadPRIVORAItemsIEnumerator_ = reload(currentPRIVORAItems, bagPRIVORAItemType_);
            StartCoroutine(reloadPRIVORAItemsIEnumerator_);
        }
    }

    protected IEnumerator reload(PRIVORAItem[] PRIVORAItems, PRIVORABagItemType bagPRIVORAItemType)
    {
        if (PRIVORAItems == null)
        {
            yield break;
        }
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);

        // Integer division counts the extra rows: 9 items give (8/4)=2, so 20+200+44=264, which is
        // raised to 470; 21 items give 5 rows, so 20+500+44=564.
        float contentHeight = Mathf.Abs(topLeft.y) + ((PRIVORAItems.Length - 1) / colCount) * detalSize.y + 44;
        contentHeight = Mathf.Max(minHeight, contentHeight);
        contentTrans_.sizeDelta = new Vector2(contentTrans_.sizeDelta.x, contentHeight);

        // With nothing to list, any open detail panel under this board is destroyed.
        if (PRIVORAItems.Length == 0)
        {
            var destoryDetailItem = GetComponentInChildren<PRIVORAItemBagItemDetail>();
            if (destoryDetailItem != null)
            {
                Destroy(destoryDetailItem.gameObject);
            }
        }

        for (int i = 0, maxi = PRIVORAItems.Length; i < maxi; i++)
        {
            PRIVORAItem PRIVORAItem = PRIVORAItems[i];
            // A fresh cell per item; the local name shadows the field, and this.PRIVORAItem_ is set
            // only for the selected cell.
            PRIVORADebrisBagItem PRIVORAItem_ = CMM.current.ui.show<PRIVORADebrisBagItem>("Prefabs/UI/Bag/", contentTrans_);
            PRIVORAItem_.loadData(PRIVORAItem);
            PRIVORAItem_.boardParent = transform;
            // When restoring, the cell whose item matches the remembered id and type is selected
            // if that item still has number above zero; in every other case the first cell is
            // selected.
            if (showLastSelect && lastSelectItem != null && lastSelectItem.number > 0)
            {
                if (lastSelectItem.id == PRIVORAItem.id && lastSelectItem.type == PRIVORAItem.type)//类型和id相同
                {
                    PRIVORAItem_.showFrist();
                    this.PRIVORAItem_ = PRIVORAItem_;
                }
            }else if (i == 0)
            {
                PRIVORAItem_.showFrist();
                this.PRIVORAItem_ = PRIVORAItem_;
            }

            // Example: i=5 gives column 1 and row 1, so the cell sits at (218.7, -120).
            PRIVORAItem_.GetComponent<RectTransform>().anchoredPosition = topLeft + new Vector2((i % colCount) * detalSize.x, -((i / colCount) * detalSize.y));
            // Waiting a frame after each cell spreads the creation of a long list over several
            // frames.
            yield return new WaitForEndOfFrame();
        }

        // The scroll position is restored only when the remembered item still exists; otherwise it
        // resets to 1 (the top).
        if (showLastSelect)
        {
            if (lastSelectItem != null && lastSelectItem.number > 0)
            {
                scrollBar_.value = lastScrollBarValue;
            }else
            {
                scrollBar_.value = 1f;
            }

        }
        else
        {
            scrollBar_.value = 1f;
        }
        showLastSelect = false;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Relies on PRIVORAItem_ having been set by a layout pass, since the old selection is cleared
    /// first.
    /// </summary>
    public void chooseItem(PRIVORADebrisBagItem item)
    {
        PRIVORAItem_.showSelect(false);
        PRIVORAItem_ = item;
        PRIVORAItem_.showSelect(true);
    }
    protected override void OnTabClick(PRIVORATabButton tabBtn)
    {
        // Only tab buttons that carry bag data switch the list; after the reload, any open upgrade
        // board is closed.
        var Data = tabBtn as DFCIItemBagData;
        if (Data != null)
        {
            data_ = Data;
            reload();
            if (privoRaUpGrageBoard != null)
            {
                UIDFCExtend.PRIVORAClose(privoRaUpGrageBoard.transform);
            }
        }
    }

    private void decomPoseClick()
    {
        // An empty list shows a localized message for 1.5 seconds and leaves the button visible.
        if (data_.getBagItems().Length == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可分解的物品"), 1.5f);
            return;
        }
        // The button stays hidden while the upgrade board is open; SetDecomPoseBtnAvtive brings it
        // back using the same tab rule as reload.
        decomPoseBtn.gameObject.SetActive(false);
        privoRaUpGrageBoard = CMM.current.ui.show<PRIVORAUpGrageBoard>("Prefabs/UI/Bag/",transform);
        privoRaUpGrageBoard.transform.SetSiblingIndex(privoRaUpGrageBoard.transform.GetSiblingIndex() - showSiblingIndex);
        privoRaUpGrageBoard.loadData(this,data_.getBagItems());
    }

    public void SetDecomPoseBtnAvtive()
    {
        decomPoseBtn.gameObject.SetActive(selectedTab == 4 || selectedTab == 1);
    }
    PRIVORAUpGrageBoard privoRaUpGrageBoard;

    int selectedTab = 0;
    /// <summary>
    /// The back button closes the board and then updates the NEW_CLUB_ITEM red point state.
    /// </summary>
    private void rushRedPoint()
    {
        UIDFCExtend.PRIVORAClose(transform);
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.NEW_CLUB_ITEM);
    }
}
