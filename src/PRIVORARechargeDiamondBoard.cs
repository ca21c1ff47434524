/*
 * Drives a two-panel VIP screen: a recharge panel with recharge buttons and a progress bar toward
 * the next VIP level, and a privilege panel where the player picks a level, sees its package and
 * buys it. Start runs the Load coroutine, which syncs payment data before filling buttons,
 * progress and the first board, then subscribes to club data changes so reload refreshes buttons
 * and progress later. The state field and ChangeBoard switch panels. Picking a level goes through
 * OnChangeButton into LoadPrivilege, which sets vipLevel_ and hasReceive; buyClick and buyVip then
 * read both.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARechargeDiamondBoard : PRIVORAMaskBehaviour, IDFCRedPoint
{
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected GameObject leftPart_;
    [SerializeField]
    protected Image[] redPoints_;
    [SerializeField]
    protected GameObject[] BtnSelects_;
    [SerializeField]
    protected RectTransform board_;
    [SerializeField]
    protected Text topRightExpsText_;
    [SerializeField]
    protected Text VIPText_;
    [SerializeField]
    protected Slider vipExpBar_;

    [SerializeField]
    protected Button boardButton_;
    [SerializeField]
    protected Image boardRedImage_;
    [SerializeField]
    protected RectTransform boardPrivilege_;
    [SerializeField]
    protected Text boardPrivilegeText_;
    [SerializeField]
    protected Text boardPrivilegeVIPLevel_;
    [SerializeField]
    protected Text packageTitle_;
    [SerializeField]
    protected Text originalPrice;
    [SerializeField]
    protected Text presentPrice;
    [SerializeField]
    protected RectTransform packageContentTrans_;
    [SerializeField]
    protected Button buyBtn_;
    [SerializeField]
    protected Image buyRedImage_;

    [SerializeField]
    protected RectTransform boardRecharge_;
    [SerializeField]
    protected RectTransform boardQQGameRecharge_;

    [SerializeField]
    protected RectTransform topSlider_;
    [SerializeField]
    protected GameObject FX_;
    [SerializeField]
    protected GameObject firstObject_;
    [SerializeField]
    protected GameObject NoFirstObject_;
    [SerializeField]
    protected Button itemBtn_;
    [SerializeField]
    protected Image sourceImg;
    [SerializeField]
    protected Image shenheImg;

    /// <summary>
    /// The highlight object currently shown, so the next selection can hide it and shrink its row
    /// again.
    /// </summary>
    protected GameObject lastSelectedButton_;
    /// <summary>
    /// Level whose privilege page is on display; buyClick and buyVip use it as the level being
    /// bought, not the player's own level.
    /// </summary>
    private int vipLevel_;
    private DFCVIPReward[] vipReward;

    /// <summary>
    /// Set the first time the privilege panel is shown, so the left and right entry animations play
    /// only once.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// True when the displayed level's reward slot is already claimed; buyClick then only shows a
    /// message.
    /// </summary>
    private bool hasReceive = false;
    private bool isVipLevel0 = false;

    void Awake()
    {
        // In debug state the normal image is swapped for the alternate one.
        if (CMM.current.getDebugState())
        {
            sourceImg.gameObject.SetActive(false);
            shenheImg.gameObject.SetActive(true);
        }

        boardButton_.onClick.AddListener(BoardVipPrivilegeClick);
        buyBtn_.onClick.AddListener(buyClick);
        itemBtn_.onClick.AddListener(itemClick);
        // All panels and highlights start hidden; they stay hidden if Load stops early on a null
        // club or a server error.
        boardPrivilege_.gameObject.SetActive(false);
        boardRecharge_.gameObject.SetActive(false);
        boardQQGameRecharge_.gameObject.SetActive(false);
        for (int i = 0, len = BtnSelects_.Length; i < len; i++)
        {
            BtnSelects_[i].SetActive(false);
        }
    }

    void Start()
    {
        LoadData();
        // Subscribed after LoadData starts, but Load waits a frame first; OnDestroy removes this
        // listener.
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
    }

    public void LoadData()
    {
        StartCoroutine(Load());
    }


    /// <summary>
    /// Sets which board the next ChangeBoard shows, so it must be called before Load finishes to
    /// choose the opening board.
    /// </summary>
    public void loadBoard(int boardIndex)
    {
        state = boardIndex;
    }

    public void SetActiveFx()
    {
        FX_.SetActive(true);
    }

    IEnumerator Load()
    {
        yield return new WaitForEndOfFrame();
        if (DFCGM.current.PRIVORAPlayerClub == null) yield break;
        vipLevel_ = DFCGM.current.PRIVORAPlayerClub.vipLevel;
        vipReward = PRIVORAEntityFactory.createBySource<DFCVIPReward>();
        var paymentSync = new PRIVORAPaymentWrapper();
        yield return StartCoroutine(paymentSync.sync());
        // On a server error nothing below runs, so buttons, progress and board remain unfilled.
        if (paymentSync.hasServerError) yield break;
        paymentSync.syncToMemory();

        StartCoroutine(reloadBtn());
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.vipLevel, DFCGM.current.PRIVORAPlayerClub.rechargeDiamond));
        // With the default state of 1 this shows the recharge panel first.
        ChangeBoard();
        first648Active();
    }

    /// <summary>
    /// Shows the first-purchase object and its effect unless the first-largess list holds an entry
    /// equal to 7; an empty list keeps them shown.
    /// </summary>
    void first648Active()
    {
        bool activeFlag = true;
        var items = DFCGM.current.PRIVORAPlayerClub.getiFirstLargess();
        if (items.Length != 0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (Convert.ToInt32(items[i]) == 7)
                {
                    activeFlag = false;
                    break;
                }
            }
        }
        firstObject_.SetActive(activeFlag);
        FX_.SetActive(activeFlag);
        NoFirstObject_.SetActive(!activeFlag);
    }

    void OnDestroy()
    {
        // Guards against the manager or club being gone during teardown.
        if (DFCGM.IsAlive && null != DFCGM.current.PRIVORAPlayerClub)
        {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
    }

    void onDataChanged()
    {
        // Refreshes buttons and progress only; the visible board and privilege page are not
        // rebuilt.
        reload();
    }

    protected IEnumerator reloadBtn()
    {
        // Only recharge entries with typeId 1 get buttons; they are matched by index to the child
        // button items, so there must be at least as many items as entries. The items are found
        // while the recharge panel is still hidden (Load fills them before ChangeBoard shows it).
        var rechargeDiamond = UniLinq.Enumerable.ToArray(PRIVORAEntityFactory.createBySource<PRIVORARecharge>().Where(a => a.typeId == 1));
        if (null == rechargeDiamond) yield break;
        PRIVORARechargeDiamondBtnItem[] items = boardRecharge_.GetComponentsInChildren<PRIVORARechargeDiamondBtnItem>(true);
        // Items beyond the number of entries are left untouched.
        for (int i = 0; i < rechargeDiamond.Length; i++)
            items[i].loadData(rechargeDiamond[i]);

    }
    [IFix.Core.IDTagAttribute(1)]
    protected void reload()
    {
        StartCoroutine(reloadBtn());
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.vipLevel, DFCGM.current.PRIVORAPlayerClub.rechargeDiamond));
    }

    [IFix.Core.IDTagAttribute(0)]
    protected IEnumerator reload(int vipLevel, int diamondExp)
    {
        // The label reads the club's level directly rather than the vipLevel argument.
        VIPText_.text = "VIP" + DFCGM.current.PRIVORAPlayerClub.vipLevel;

        for (int i = 0, len = vipReward.Length; i < len; i++)
        {
            if (vipReward[i].id == vipLevel)
            {
                if (i <= 9)
                {
                    // Example: diamondExp 300 and a next requirement of 1000 give a bar of 0.3,
                    // with 70 (integer division by 10) and 700 shown and vipLevel + 1 as the
                    // target level.
                    vipExpBar_.value = (float)diamondExp / vipReward[i + 1].requirement;
                    topRightExpsText_.text = string.Format(DFCI.DFClocalize("再充值<b><size=22> {0} </size></b>元，可获得<b><size=22> {1} </size></b>经验,即可成为 <b> <size=22>VIP.{2}</size></b>"), ((vipReward[i + 1].requirement - diamondExp) / 10), (vipReward[i + 1].requirement - diamondExp), vipLevel + 1);
                }
                else
                {
                    // For indexes above 9 the bar is filled completely and the hint text is
                    // hidden.
                    vipExpBar_.value = (float)vipReward[i].requirement / vipReward[i].requirement;
                    topRightExpsText_.gameObject.SetActive(false);
                }
            }
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Holds the board the next ChangeBoard shows: 1 is recharge, 0 is privilege; ChangeBoard flips
    /// it after each call.
    /// </summary>
    int state = 1;

    void ChangeBoard()
    {
        leftPart_.SetActive(state == 0);
        // The left animation checks isExe before the privilege branch sets it, so both animations
        // run on the first showing.
        if (leftPart_.gameObject.activeSelf && !isExe)
        {
            UIDFCExtend.PRIVORAPlayLeftAnimator(leftPart_.transform);
        }
        boardRecharge_.gameObject.SetActive(state == 1);
        boardPrivilege_.gameObject.SetActive(state == 0);
        if (boardPrivilege_.gameObject.activeSelf && !isExe)
        {
            isExe = true;
            UIDFCExtend.PRIVORAPlayRightAnimator(boardPrivilege_.transform);
        }
        title_.text = state == 0 ? "VIP" : "充值";
        // The toggle button is labelled with the other board's name.
        boardButton_.gameObject.GetComponentInChildren<Text>().text = state == 0 ? DFCI.DFClocalize("充值") : DFCI.DFClocalize("特权");
        // Leaving state at 0 here means the next click shows the privilege panel; the red dot
        // mirrors the club's VipBuyReward state.
        if (state == 1)
        {
            boardRedImage_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.VipBuyReward));
            state = 0;
        }
        else
        {
            boardRedImage_.gameObject.SetActive(false);
            state = 1;
            // Opening the privilege panel selects vipLevel_, which BoardVipPrivilegeClick has just
            // reset to the player's level.
            OnChangeButton(vipLevel_);
        }
    }

    void BoardVipPrivilegeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        vipLevel_ = DFCGM.current.PRIVORAPlayerClub.vipLevel;
        ChangeBoard();
    }

    public void OnVipClick(int vip)
    {
        OnChangeButton(vip);
    }

    void OnChangeButton(int vip)
    {
        // Level 0 has no highlight slot, so it shows level 1; BtnSelects_ is indexed by level
        // minus one.
        if (vip == 0) vip = 1;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (null != lastSelectedButton_)
        {
            lastSelectedButton_.gameObject.SetActive(false);
            // Resetting the old row's minHeight collapses it, while the new row is held at its
            // preferred height to stay expanded.
            lastSelectedButton_.transform.parent.GetComponent<LayoutElement>().minHeight = 0;
        }

        lastSelectedButton_ = BtnSelects_[vip - 1];
        lastSelectedButton_.gameObject.SetActive(true);
        LayoutElement b = lastSelectedButton_.transform.parent.GetComponent<LayoutElement>();
        b.minHeight = b.preferredHeight;

        LoadPrivilege(vip);
    }

    void buyClick()
    {
        if (hasReceive)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已购买"), 1.5f);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.vipLevel > 0)
        {
            // Buying needs a player level above 0 and at least the displayed level; the prompt
            // shows that level's price and package name.
            if (DFCGM.current.PRIVORAPlayerClub.vipLevel >= vipLevel_)
            {
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你要花费{0}钻石购买{1}?"), vipReward[vipLevel_].presentPrice, vipReward[vipLevel_].parcel), "").OnConfirm = () =>
                {
                    StartCoroutine(buyVip());
                };
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("VIP等级未到达"), 1.5f);
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("VIP等级未到达"), 1.5f);
        }
    }

    IEnumerator buyVip()
    {
        var sync = new PRIVORABuyVIPRewardWrapper();
        // The server is asked for the reward of the displayed level, not necessarily the player's
        // level.
        sync.vipRewardId = vipLevel_;
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError) yield break;
        sync.syncToMemory();
        PRIVORAItemGroup itemgroup = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sync.nItemGroupId);
        PRIVORACommonConfirmBoard tip = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/", this.transform);
        StartCoroutine(tip.loadData(itemgroup));
        // Called after syncToMemory so the claim shows up in hasReceive, the buy button and the
        // red dots.
        LoadPrivilege(vipLevel_);
        yield return null;
    }

    /// <summary>
    /// Redraws the privilege page for one level and works out whether its reward is already
    /// claimed; reward table entries are indexed by level directly, while the club's vipReward
    /// slots use level minus one.
    /// </summary>
    void LoadPrivilege(int vipLevel)
    {
        ShowRedPoint();
        // A request for level 0 shows level 1 and marks isVipLevel0, which keeps the buy button
        // black; nothing in this class sets it back to false.
        if (vipLevel == 0)
        {
            vipLevel = 1;
            isVipLevel0 = true;
        }
        vipLevel_ = vipLevel;
        boardPrivilegeVIPLevel_.text = "VIP" + vipLevel.ToString() + "等级特权";
        boardPrivilegeText_.text = vipReward[vipLevel].memo;
        packageTitle_.text = string.Format(DFCI.DFClocalize("{0}包含以下内容："), vipReward[vipLevel].parcel);
        originalPrice.text = vipReward[vipLevel].originalPrice.ToString();
        presentPrice.text = vipReward[vipLevel].presentPrice.ToString();
        // Old package entries are cleared first so repeated selections do not pile up display
        // items.
        UIDFCExtend.PRIVORARemoveAllChildren(packageContentTrans_);

        for (int i = 0; i < vipReward[vipLevel].itemGroup.groupItems.Length; i++)
        {
            PRIVORADisplayItem displayitem = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", packageContentTrans_);
            displayitem.loadData(vipReward[vipLevel].itemGroup.groupItems[i], true, false);
            displayitem.ChangeSize(70, 70);
        }

        int currentVipReward = 0;                       //当前vip等级领取与未开通等级领取状态的矛盾化解
        if (vipLevel > 0)
        {
            currentVipReward = DFCGM.current.PRIVORAPlayerClub.vipReward[vipLevel - 1];
        }
        else
        {
            currentVipReward = DFCGM.current.PRIVORAPlayerClub.vipReward[vipLevel];
        }

        // Any positive slot value counts as claimed.
        if (currentVipReward > 0)
        {
            hasReceive = true;
        }
        else
        {
            hasReceive = false;
        }

        if (hasReceive)
        {
            buyBtn_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已购买");
            buyBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            // Unclaimed: white only when the player has reached this level and isVipLevel0 is not
            // set, otherwise black.
            if (DFCGM.current.PRIVORAPlayerClub.vipLevel >= vipLevel)
            {
                buyBtn_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("购买");
                buyBtn_.GetComponent<Image>().color = Color.white;
                if (isVipLevel0)
                {
                    buyBtn_.GetComponent<Image>().color = Color.black;
                }
            }
            else
            {
                buyBtn_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("购买");
                buyBtn_.GetComponent<Image>().color = Color.black;
            }

        }
        // The buy button's red dot shows when the level is reached and its slot is still 0.
        buyRedImage_.gameObject.SetActive(vipLevel <= DFCGM.current.PRIVORAPlayerClub.vipLevel && 0 == DFCGM.current.PRIVORAPlayerClub.vipReward[vipLevel - 1] ? true : false);
    }

    public void itemClick()
    {
        PRIVORACommonTip tip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
        // Opens the common tip for consume item 7001.
        tip.loadData(PRIVORAClassType.PRIVORAConsumeItem, 7001);
    }

    /// <summary>
    /// Lights red point i when club slot i is 0 and i is below the player's level, meaning level
    /// i+1 is reached but unclaimed. Example: level 3 with slots [1,0,0,0] lights points 1 and 2.
    /// </summary>
    public void ShowRedPoint(bool fromServer = false)
    {
        bool anyReward = false;
        for (int i = 0, len = redPoints_.Length; i < len; i++)
        {
            redPoints_[i].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.vipReward[i] == 0 && i < DFCGM.current.PRIVORAPlayerClub.vipLevel);
            if (DFCGM.current.PRIVORAPlayerClub.vipReward[i] == 0 && i < DFCGM.current.PRIVORAPlayerClub.vipLevel)
            {
                anyReward = true;
            }
        }
        // When no reached level is left unclaimed, the VipBuyReward red point state is changed on
        // the club.
        if (!anyReward)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.VipBuyReward);
        }
    }
}
