/*
 * Drives a tabbed shop window: each tab button maps to a shop type, and picking one runs a
 * coroutine that sets up the header and currency widgets, syncs that shop from the server and then
 * rebuilds the item grid from the player club's item list for that type. Rebuilds also run
 * whenever the player club raises its change event, which is registered in Awake and removed in
 * OnDestroy. Two coroutine handles are kept so a newer load or rebuild stops the older one instead
 * of running beside it. The refresh button asks for confirmation in diamonds or money, checks the
 * balance on confirm and then runs a server refresh for the current shop type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAShopBoard : PRIVORAMaskBehaviour
{
    #region 界面控件
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected RectTransform contentBg_;
    [SerializeField]
    protected GridLayoutGroup gridLayoutGroup_;//Item 规范格式控件
    [SerializeField]
    protected Text refreshNextTimeText;
    [SerializeField]
    protected Button refreshBtn_;
    [SerializeField]
    protected Button[] selectButton_;
    [SerializeField]
    protected GameObject[] btnSelects_;
    [SerializeField]
    protected Text VIPText_;
    [SerializeField]
    protected GameObject vipLimit_;
    [SerializeField]
    protected RectTransform board_;
    [SerializeField]
    protected PRIVORASocietyShopUpgrade upgrade_;
    [SerializeField]
    protected GameObject tipForQQHall_;
    #endregion

    #region 规范控件
    [SerializeField]
    protected GameObject leftImageButtons_;
    [SerializeField]
    protected GameObject rightBoard_;
    [SerializeField]
    protected GameObject midBoard_;
    #endregion

    #region 数据成员
    /// <summary>
    /// Item list for the type being shown, read again from the player club at the start of each
    /// rebuild; null means that type has no list.
    /// </summary>
    protected PRIVORAItemsContext[] shopItemsContext;//PRIVORAItemsContext

    /// <summary>
    /// Set only after a server sync succeeds, so it is the last type loaded, not the last tab
    /// clicked; it starts at the enum's default value, so the first OnClick(0) is never skipped as
    /// a repeat.
    /// </summary>
    protected PRIVORAShopBoardType shopBoardType_;//进入商店的商店类型
    #endregion

    #region 实现
    /// <summary>
    /// Handle of the running grid rebuild, kept so onDataChanged can stop it before starting
    /// another.
    /// </summary>
    public IEnumerator reloadItemsIEnumerator_;//reload关闭协程
    public PRIVORAShopConfirmBoard selectShopItem_;//ShopItem的选择
    /// <summary>
    /// Handle of the running shop load; loadData and RefreshData stop it before starting a new one,
    /// so two syncs never race to set shopBoardType_.
    /// </summary>
    public IEnumerator reloadShopIEnumerator_;
    public GameObject PRIVORAMoneyController_;
    public GameObject PRIVORADiamondController_;
    public GameObject PRIVORASocietyCountController_;
    /// <summary>
    /// Marker object of the selected tab; its parent's LayoutElement height is changed when it is
    /// selected or cleared.
    /// </summary>
    protected GameObject lastSelectedButton_;
    protected GameObject lastselLayout;

    /// <summary>
    /// Item drawn as selected in the grid; set by reload to the first item and swapped by
    /// selectItem.
    /// </summary>
    private PRIVORAShopItem currentItem_;

    private void Awake()
    {
        refreshBtn_.onClick.AddListener(OnRefresh);
        for (int i = 0, amount = selectButton_.Length; i < amount; i++)
        {
            // Copies the loop variable so each listener passes its own button index.
            int index = i;
            selectButton_[i].onClick.AddListener(() =>
            {
                OnClick(index);
            });
        }
        for(int i = 0,amount = btnSelects_.Length; i < amount; i++)
        {
            // All tab markers start hidden so that OnChangeButton only has to manage the one it
            // last turned on.
            btnSelects_[i].SetActive(false);
        }
        // Loads the first tab at startup; button index 0 becomes shop type value 1.
        OnClick(0);
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
    }

    void Start()
    {
        UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimator(rightBoard_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimator(midBoard_.transform);
    }

    void OnDestroy()
    {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            // The IsAlive check avoids touching the game manager when it is already gone at
            // shutdown.
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
    }
    public void OnClick(int index)
    {
        // Button index i maps to enum value i + 1; IEloadData turns it back with (int)type - 1 to
        // pick the tab marker, so the button, marker and enum order must match.
        loadData((PRIVORAShopBoardType)(index + 1));
    }
    //打开加载商店
    public void loadData(PRIVORAShopBoardType shopBoardType)
    {
        // Society shop needs a society id of 0 or more; otherwise a message is shown and nothing
        // loads.
        if (shopBoardType == PRIVORAShopBoardType.ShopSocietyBoard && DFCGM.current.PRIVORAPlayerClub.societyId < 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您还没有加入公会！"), 1.5f);
            return;
        }
        // Clicking the tab already loaded does nothing; while a load is still running,
        // shopBoardType_ still holds the old type, so clicking the same tab again restarts that
        // load.
        if (shopBoardType_ == shopBoardType)
        {
            return;
        }
        if (reloadShopIEnumerator_ != null)
        {
            StopCoroutine(reloadShopIEnumerator_);
        }
        reloadShopIEnumerator_ = IEloadData(shopBoardType);
        StartCoroutine(reloadShopIEnumerator_);
    }

    /// <summary>
    /// Same as loadData but without the repeat and society checks, so it always syncs again, even
    /// for the type already shown.
    /// </summary>
    public void RefreshData(PRIVORAShopBoardType shopBoardType)
    {
        if (reloadShopIEnumerator_ != null)
        {
            StopCoroutine(reloadShopIEnumerator_);
        }
        reloadShopIEnumerator_ = IEloadData(shopBoardType);
        StartCoroutine(reloadShopIEnumerator_);
    }
    /// <summary>
    /// 切换选中的标签按钮
    /// </summary>
    /// <param name="curbtn"></param>
    private void OnChangeButton(GameObject curbtn)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (lastSelectedButton_ != null)
        {
            lastSelectedButton_.gameObject.SetActive(false);
            // Shrinks the old tab back by clearing its parent's minimum height; the parent must
            // have a LayoutElement.
            lastSelectedButton_.transform.parent.GetComponent<LayoutElement>().minHeight = 0;
        }
        lastSelectedButton_ = curbtn;
        lastSelectedButton_.gameObject.SetActive(true);
        UnityEngine.UI.LayoutElement lastlayout = lastSelectedButton_.transform.parent.GetComponent<LayoutElement>();
        // Grows the selected tab by fixing its minimum height at the preferred height.
        lastlayout.minHeight = lastlayout.preferredHeight;
    }
    /// <summary>
    /// 加载商店数据
    /// </summary>
    /// <param name="shopBoardType"></param>
    private IEnumerator IEloadData(PRIVORAShopBoardType shopBoardType)
    {
        
        // Society content starts 150 units below the top edge, others 80, leaving room for the
        // society upgrade panel shown by ShowUpgrade.
        contentTrans_.offsetMax = shopBoardType == PRIVORAShopBoardType.ShopSocietyBoard ? new Vector2(board_.offsetMax.x, -150) : new Vector2(board_.offsetMax.x, -80);
        showMoney(shopBoardType);
        ShowVipLimit(shopBoardType);
        titleText_.text = setTitle(shopBoardType);
        refreshBtn_.gameObject.SetActive(setRushButton(shopBoardType));
        // Header, currency bar, VIP label, refresh button and tab marker change right away, before
        // the server answers.
        OnChangeButton(btnSelects_[(int)shopBoardType - 1]);

        // Waits a frame at a time until the player club exists, since the sync and the item lists
        // depend on it.
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        PRIVORAShopWrapper shopWrapper = new PRIVORAShopWrapper();
        shopWrapper.shopType = toStringShop(shopBoardType);
        yield return StartCoroutine(shopWrapper.sync());
        if (shopWrapper.hasServerError)
        {
            // On a server error the whole board closes and shopBoardType_ keeps its old value.
            UIDFCExtend.PRIVORAClose(transform);
            yield break;
        }
        shopWrapper.syncToMemory();
        shopBoardType_ = shopBoardType;
        refreshNextTimeText.text = calculateNextRefreshTime();
        ShowUpgrade(shopBoardType_);
        tipForQQHall_.SetActive(false);
        // Runs the grid rebuild straight away instead of waiting for the club's change event.
        onDataChanged();
    }

    /// <summary>
    /// Gives the shop type name sent to the server; any type not listed falls back to "normal".
    /// </summary>
    private string toStringShop(PRIVORAShopBoardType shopBoardType)
    {
        string bigClassStr = "";
        switch (shopBoardType)
        {
            case (PRIVORAShopBoardType.ShopNormalBoard):
                bigClassStr = "normal";
                break;
            case (PRIVORAShopBoardType.ShopMysticBoard):
                bigClassStr = "mystic";
                break;
            case (PRIVORAShopBoardType.ShopRichBoard):
                bigClassStr = "rich";
                break;
            case (PRIVORAShopBoardType.ShopSocietyBoard):
                bigClassStr = "society";
                break;
            default:
                bigClassStr = "normal";
                break;
        }
        return bigClassStr;
    }

    private void showMoney(PRIVORAShopBoardType shopBoardType)
    {
        switch (shopBoardType)
        {
            case (PRIVORAShopBoardType.ShopNormalBoard):
            case (PRIVORAShopBoardType.ShopMysticBoard):
            case (PRIVORAShopBoardType.ShopRichBoard):
                // Normal, mystic and rich shops show money and diamonds; society shows diamonds
                // and the society count; any other value hides all three.
                PRIVORAMoneyController_.gameObject.SetActive(true);
                PRIVORADiamondController_.gameObject.SetActive(true);
                PRIVORASocietyCountController_.gameObject.SetActive(false);
                break;
            case (PRIVORAShopBoardType.ShopSocietyBoard):
                PRIVORAMoneyController_.gameObject.SetActive(false);
                PRIVORADiamondController_.gameObject.SetActive(true);
                PRIVORASocietyCountController_.gameObject.SetActive(true);
                break;
            default:
                PRIVORAMoneyController_.gameObject.SetActive(false);
                PRIVORADiamondController_.gameObject.SetActive(false);
                PRIVORASocietyCountController_.gameObject.SetActive(false);
                break;
        }
    }

    private void ShowVipLimit(PRIVORAShopBoardType shopBoardType)
    {
        // The mystic and rich VIP levels shown come from the shared constant data entity.
        PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(ENT.CONST_DATA);
        switch (shopBoardType)
        {
            case (PRIVORAShopBoardType.ShopNormalBoard):
            case (PRIVORAShopBoardType.ShopSocietyBoard):
                // Types not listed in this switch leave the VIP label as it was.
                vipLimit_.SetActive(false);
                break;
            case (PRIVORAShopBoardType.ShopMysticBoard):
                vipLimit_.SetActive(true);
                VIPText_.text = "VIP."+ constData.shopMysticVipLv;
                break;
            case (PRIVORAShopBoardType.ShopRichBoard):
                vipLimit_.SetActive(true);
                VIPText_.text = "VIP."+constData.shopRichOpenVipLv;
                break;
        }
    }

    private void ShowUpgrade(PRIVORAShopBoardType shopBoardType)
    {
        // The upgrade panel shows only in the society shop, and it loads its data only when shown.
        upgrade_.gameObject.SetActive(shopBoardType == PRIVORAShopBoardType.ShopSocietyBoard);
        if (shopBoardType == PRIVORAShopBoardType.ShopSocietyBoard)
        {
            upgrade_.LoadData();
        }
    }

    /// <summary>
    /// 根据不同的标签设置不同的标题
    /// </summary>
    /// <param name="shopBoardType"></param>
    private string setTitle(PRIVORAShopBoardType shopBoardType)
    {
        string title = "";
        switch (shopBoardType)
        {
            case PRIVORAShopBoardType.ShopNormalBoard:
                title = string.Format(DFCI.DFClocalize("普通商店"));
                break;
            case PRIVORAShopBoardType.ShopMysticBoard:
                title = string.Format(DFCI.DFClocalize("会员商店"));
                break;
            case PRIVORAShopBoardType.ShopRichBoard:
                title = string.Format(DFCI.DFClocalize("豪门商店"));
                break;
            case PRIVORAShopBoardType.ShopSocietyBoard:
                title = string.Format(DFCI.DFClocalize("公会商店"));
                break;
            default:
                title = string.Format(DFCI.DFClocalize("普通商店"));
                break;
        }
        return title;
    }
    /// <summary>
    /// 根据不同的标签设置是否显示刷新按钮
    /// </summary>
    /// <param name="shopBoardType"></param>
    private bool setRushButton(PRIVORAShopBoardType shopBoardType)
    {
        bool isActive = true;
        switch (shopBoardType)
        {
            case PRIVORAShopBoardType.ShopNormalBoard:
            case PRIVORAShopBoardType.ShopSocietyBoard:
                // The refresh button shows for normal and society shops only.
                isActive = true;
                break;
            case PRIVORAShopBoardType.ShopMysticBoard:
            case PRIVORAShopBoardType.ShopRichBoard:
                isActive = false;
                break;
            default:
                isActive = false;
                break;
        }
        return isActive;
    }

    /// <summary>
    /// 数据发生变化
    /// </summary>
    private void onDataChanged()
    {
        // Skips the rebuild when the board is inactive, since a coroutine can't be started on an
        // inactive object.
        if (!gameObject.activeSelf)
            return;
        if (reloadItemsIEnumerator_ != null)
        {
            StopCoroutine(reloadItemsIEnumerator_);
        }
        reloadItemsIEnumerator_ = reload();
        StartCoroutine(reloadItemsIEnumerator_);
    }
    /// <summary>
    /// 重新载入数据
    /// </summary>
    protected virtual IEnumerator reload()
    {
        getShopItemsContext(shopBoardType_);
        // A type with no list ends the rebuild before the old items are removed, so the grid keeps
        // what it showed before.
        if (shopItemsContext == null )
        {
            yield break;
        }
        //清除原先item
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);

        //修改Item大小
        Rect boardRect = contentBg_.rect;
        float width = boardRect.width;
        // Cells share the background width evenly across the column count, e.g. 900 wide with 3
        // columns gives cells 300 wide; cell height is kept.
        gridLayoutGroup_.cellSize = new Vector2(width / gridLayoutGroup_.constraintCount, gridLayoutGroup_.cellSize.y);

        //因为无论是否解锁时限Item都是第一个，需要显示出来告诉玩家什么时候刷新。
        loadShopItem(shopItemsContext[0], shopBoardType_);

        // One shop item prefab is made per frame, so a long list fills in over several frames and
        // a new rebuild can stop it midway.
        for (int i = 0, amount = shopItemsContext.Length; i < amount; i++)
        {
            PRIVORAItemsContext context = shopItemsContext[i];
            PRIVORAShopItem item = CMM.current.ui.show<PRIVORAShopItem>("Prefabs/UI/Shop/", contentTrans_);
            item.loadData(context,shopBoardType_);
            if (i == 0)
            {
                // The first item is marked selected, matching the confirm panel filled with the
                // first item just before the loop.
                currentItem_ = item;
            }
            item.loadData(i == 0);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 该Item赋值
    /// </summary>
    public void loadShopItem(PRIVORAItemsContext itemsContext, PRIVORAShopBoardType type)
    {

        // Fills the confirm panel with the chosen item's data and shop type.
        selectShopItem_.loadData(itemsContext, type);
    }
    /// <summary>
    /// 该Item的选择
    /// </summary>
    public void selectItem(PRIVORAShopItem curItem )
    {
        // Needs currentItem_ from an earlier rebuild; it turns off the old highlight, then turns
        // on the new one.
        currentItem_.loadData(false);
        currentItem_ = curItem;
        currentItem_.loadData(true);
    }

    private void getShopItemsContext(PRIVORAShopBoardType shopBoardType)
    {
        switch (shopBoardType)
        {
            case (PRIVORAShopBoardType.ShopNormalBoard):
                // Each type reads its own list from the player club; a type not listed clears the
                // list so reload stops.
                shopItemsContext = DFCGM.current.PRIVORAPlayerClub.shopNormalItemsContext;
                break;
            case (PRIVORAShopBoardType.ShopMysticBoard):
                shopItemsContext = DFCGM.current.PRIVORAPlayerClub.shopMysticItemsContext;
                break;
            case (PRIVORAShopBoardType.ShopRichBoard):
                shopItemsContext = DFCGM.current.PRIVORAPlayerClub.shopRichItemsContext;
                break;
            case (PRIVORAShopBoardType.ShopSocietyBoard):
                shopItemsContext = DFCGM.current.PRIVORAPlayerClub.shopSocietyItemsContext;
                break;
            default:
                shopItemsContext = null;
                break;
        }
    }
    /// <summary>
    /// 计算刷新读条
    /// </summary>
    /// <returns></returns>
    protected virtual string calculateNextRefreshTime()
    {
        // Builds the label from the localized prefix, a day word, the hour text "0" and the
        // localized hour suffix; the day word is "today" unless the hour check is true.
        DateTime time = DateTime.Now;
        string today = "0";
        string day = DFCI.DFClocalize("今日");
        if (time.Hour >= 24)
        {
            day = DFCI.DFClocalize("明晚");
        }
        string datetime = DFCI.DFClocalize("下次自动刷新时间：") + day + today + DFCI.DFClocalize("点");
        return datetime;
    }

    #region 刷新相关
    /// <summary>
    /// 刷新按钮事件
    /// </summary>
    private void OnRefresh()
    {
        //需要弹出对话框
        if (DFCGM.current.PRIVORAPlayerClub.refreshCostType == PRIVORAClassType.Diamond)
        {
            // Diamond cost: the confirm dialog shows the club's refresh price, and the balance is
            // checked only when the player confirms.
            PRIVORAConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你要花费{0}钻石刷新商店吗?"), DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop), "");
            board.OnConfirm = () =>
            {
                if (!DFCGM.current.PRIVORAPlayerClub.canPay(PRIVORAClassType.Diamond, DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop))
                {
                    // Too few diamonds opens the not-enough-currency panel with a warning sound,
                    // and no refresh is run.
                    PRIVORACurrencyNotEnough value = CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/");
                    value.loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
                    CMM.current.playSoundEffect("Audio/waringEffect");
                    return;
                }
                else
                {
                    CMM.current.playSoundEffect("Audio/hitButton");
                    StartCoroutine(OnRefreshShopArena());

                }

            };
        }
        else if (DFCGM.current.PRIVORAPlayerClub.refreshCostType == PRIVORAClassType.Money)
        {
            PRIVORAConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你要花费{0}金币刷新商店吗?"), DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop), "");
            board.OnConfirm = () =>
            {
                if (!DFCGM.current.PRIVORAPlayerClub.canPay(PRIVORAClassType.Money, DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop))
                {
                    PRIVORACurrencyNotEnough value = CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/");
                    value.loadData(PRIVORAClassType.Money, string.Format(DFCI.DFClocalize("金币不足！使用点金手？")));
                    CMM.current.playSoundEffect("Audio/waringEffect");
                    return;
                }
                else
                {
                    CMM.current.playSoundEffect("Audio/hitButton");
                    StartCoroutine(OnRefreshShopArena());

                }

            };
        }
    }
    /// <summary>
    /// 刷新TL商店
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnRefreshShopArena()
    {
        PRIVORARefreshShopWrapper shopWrapper = new PRIVORARefreshShopWrapper();
        // Refreshes the last shop type that loaded, not the tab that may still be loading.
        shopWrapper.shopType = toStringShop(shopBoardType_);
        yield return StartCoroutine(shopWrapper.sync());
        if (shopWrapper.hasServerError)
        {
            // On a server error the refresh stops quietly, with no message or close.
            yield break;
        }
        else
        {
            shopWrapper.syncToMemory();
            // Saves the refreshed list from the wrapper; the grid itself is rebuilt only by
            // reload, which reads the list again from the player club.
            shopItemsContext = shopWrapper.itemsContext;
        }
    }
    #endregion

    #endregion
}
