/*
 * Shows the details of one bag item in a panel and runs the actions the player can take on it.
 * loadData fills in the texts and sprites, then picks which action buttons to show from the item's
 * type and goodsType. It also looks up the live copy of the item in
 * DFCGM.current.PRIVORAPlayerClub. Start subscribes onDataChanged to the club, so reload refreshes
 * the owned count whenever club data changes, and closes the panel once the item is gone or its
 * count drops to zero. Click handlers either open other panels or run coroutines that call sync on
 * a request wrapper and then syncToMemory, with bool flags blocking re-entry. loadData must run
 * before any handler, because they all read item_, and OnDetail and OnSell also read boardParent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
public class PRIVORAItemBagItemDetail : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text SellNumberText_;
    [SerializeField]
    protected Text userHaveNumberText_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text menoText_;
    [SerializeField]
    protected Text attributeText_;
    [SerializeField]
    protected Button sellButton_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Image propCardImage_;
    [SerializeField]
    protected Button Button_;
    [SerializeField]
    protected Text buttonText_;
    [SerializeField]
    protected Button sellBtn_;
    [SerializeField]
    protected RectTransform sellInfo_;
    [SerializeField]
    protected Text sellButtonText_;
    [SerializeField]
    protected Button singleUseButton_;
    [SerializeField]
    protected Button btnLock_;
    [SerializeField]
    protected Image lockImg_;
    /// <summary>
    /// Indexed directly by item_.isLock, so it needs a sprite at index 0 (unlocked) and at index 1
    /// (locked).
    /// </summary>
    [SerializeField]
    protected Sprite[] lockSprite_;
    [SerializeField]
    Button compoundBtn_;
    [SerializeField]
    Button decomposeBtn_;
    /// <summary>
    /// Quality pips for free armor; loadData shows the first extra.quality of them and hides the
    /// rest.
    /// </summary>
    [SerializeField]
    protected Image[] qualitys_;
    [SerializeField]
    protected Button levelUpButton_;
    /// <summary>
    /// 物品旧数量用与现在的来做变化比对
    /// </summary>
    public int oldItemNumber = -99;
    /// <summary>
    /// Copy of item.isUse taken in loadData; OnClick uses it to choose between useClick and
    /// detailClick.
    /// </summary>
    bool isUse_;
    /// <summary>
    /// The item passed to loadData; every click handler and coroutine works on it.
    /// </summary>
    protected PRIVORAItem item_;
    public Transform boardParent;
    /// <summary>
    /// When set, it is told to refresh its lock icon after a successful lock change, so the list
    /// entry matches this panel.
    /// </summary>
    public PRIVORADebrisBagItem selectItem;
    private void Start()
    {
        // Both sellButton_ (wired here) and sellBtn_ (wired in Awake) lead to sellClick; which one
        // is visible depends on the branch taken in loadData.
        sellButton_.onClick.AddListener(sellClick);
        // From here on, every club change calls reload, which reads item_; loadData must therefore
        // have run before the first event fires.
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
        UIDFCExtend.PRIVORAPlayRightAnimator(transform);
    }
    private void Awake()
    {
        // Button_ and singleUseButton_ share OnClick, so both follow the isUse_ choice between use
        // and detail.
        Button_.onClick.AddListener(OnClick);
        sellBtn_.onClick.AddListener(sellClick);
        singleUseButton_.onClick.AddListener(OnClick);
        btnLock_.onClick.AddListener(OnLockClick);
        compoundBtn_.onClick.AddListener(compoundClick);
        decomposeBtn_.onClick.AddListener(decomposeClick);
        levelUpButton_.onClick.AddListener(levelUpCLick);
    }
    private void OnDestroy()
    {
        // The IsAlive and null checks skip removing the listener when the game manager or club has
        // already been torn down, for example on scene unload.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
    }
    private void onDataChanged()
    {
        reload();
    }
    public void loadData(PRIVORAItem item)
    {
        // Every action button starts hidden and the sell label is reset, so the type checks below
        // only switch on what applies, and a repeated loadData call leaves no buttons from the
        // previous item.
        sellButtonText_.text = DFCI.DFClocalize("出售");
        Button_.gameObject.SetActive(false);
        sellButton_.gameObject.SetActive(false);
        sellBtn_.gameObject.SetActive(false);
        sellInfo_.gameObject.SetActive(false);
        singleUseButton_.gameObject.SetActive(false);
        compoundBtn_.gameObject.SetActive(false);
        decomposeBtn_.gameObject.SetActive(false);
        levelUpButton_.gameObject.SetActive(false);
        PRIVORAItem allData = new PRIVORAItem();
        item_ = item;
        propCardImage_.gameObject.SetActive(false);
        SellNumberText_.text = item.price.ToString();
        // A negative count is shown as owning zero; the club lookup further down may replace this
        // text with the live count.
        if (item.number >= 0)
        {
            userHaveNumberText_.text = DFCI.DFClocalize("拥有 ") + item.number.ToString() + " 件";
        }
        else
        {
            userHaveNumberText_.text = DFCI.DFClocalize("拥有 0 件");
        }
        itemNameText_.text = item.name;
        if (item.type == PRIVORAClassType.PRIVORAArmor)
        {
            // Armor shows the attribute text of a factory-built armor entity, with the item memo
            // below it; other types put the memo in the attribute field and leave the memo field
            // empty.
            PRIVORAArmor itemArmor = PRIVORAEntityFactory.create(item.type, item.id) as PRIVORAArmor;
            attributeText_.text = itemArmor.getFriendlyAttributeText();
            menoText_.text = item.memo;
        } 
        else if (item.type == PRIVORAClassType.PRIVORAConsumeItem) //如果是贵重物品类型
        {
            PRIVORAConsumeItem itemArmor = PRIVORAEntityFactory.create(item.type, item.id) as PRIVORAConsumeItem;
            attributeText_.text = item.memo;
            menoText_.text = "";
        }
        else
        {
            attributeText_.text = item.memo;
            menoText_.text = "";
        }
        // Requires a PRIVORADebrisBagBoard ancestor, or this line throws. OnDetail and OnSell look for
        // existing panels under this board's parent.
        boardParent = boardParent = GetComponentInParent<PRIVORADebrisBagBoard>().transform;
        // The frame and debris-overlay sprites are both keyed by qualityId; the avatar is keyed by
        // the item's own type and resId.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();
        // The debris overlay only appears for the fragment-like types listed, except a soul stone
        // with id 99999, which is treated separately throughout this method.
        switch (item.type)
        {
            case PRIVORAClassType.PRIVORAArmorDebris:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORADesignScrollDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORAFreeArmorDebris:
                debirsAvatar_.gameObject.SetActive(true);
                if (item.type == PRIVORAClassType.PRIVORACardSoulStone && item.id==99999) {
                    debirsAvatar_.gameObject.SetActive(false);
                }
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                break;
        }
        if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
        {
            // The cast requires an item of type PRIVORACoreGameProp to be a PRIVORACoreGameProp instance.
            PRIVORACoreGameProp itemArmor = (PRIVORACoreGameProp)item;
            // For goodsType 10 the avatar is replaced by the art of the card built from
            // transferCard, and the card overlay image is shown.
            if (itemArmor.goodsType == 10)
            {
                PRIVORACard itemCard = PRIVORAEntityFactory.create<PRIVORACard>(itemArmor.transferCard);
                itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, itemCard.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
        // Free armor is kept in freeArmors and everything else in items; the match needs both id
        // and type to agree, because ids alone can repeat across types.
        if (item_.type == PRIVORAClassType.PRIVORAFreeArmor)
        {
            allData = DFCGM.current.PRIVORAPlayerClub.freeArmors.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        }
        else
        {
            allData = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        }
        if (allData != null)
        {
            // A count of zero or less closes the panel, but the rest of loadData still runs after
            // the close call.
            if (allData.number <= 0)
            {
                UIDFCExtend.PRIVORAClose(this.transform, true);
            }
            else
            {
                userHaveNumberText_.text = DFCI.DFClocalize("拥有 ") + allData.number.ToString() + " 件";
            }
        }
        // Debris types add a progress line after the memo, showing the owned count over
        // consumeNumber. Example: owning 5 fragments with consumeNumber 10 shows "5/10".
        int a1 = 0;
        switch (item.type)
        {
            case PRIVORAClassType.PRIVORAArmorDebris:
                a1 = ((PRIVORAArmorDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt; 
                }
                break;
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
                a1 = ((PRIVORAConsumeItemDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt;
                }
                break;
            case PRIVORAClassType.PRIVORADesignScrollDebris:
                a1 = ((PRIVORADesignScrollDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt;
                }
                break;
        }
        // Recorded as the baseline count that later changes are compared against; reload updates
        // it as well.
        oldItemNumber = allData.number;
        isUse_ = item.isUse;
        lockImg_.sprite = lockSprite_[item_.isLock];
        // The lock toggle is offered only for soul stones and fetter level-up debris, and never
        // for id 99999.
        btnLock_.gameObject.SetActive((item.type== PRIVORAClassType.PRIVORACardSoulStone || item.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris) && item.id!=99999);
        // Free armor always gets sell, decompose and sell info; the isUse and other type rules
        // below are skipped for it.
        if (item.type == PRIVORAClassType.PRIVORAFreeArmor)
        {
            PRIVORAFreeArmor itemArmor = (PRIVORAFreeArmor)item;
            for (int i = 0; i < qualitys_.Length; i++)
            {
                //精细品质
                qualitys_[i].gameObject.SetActive(i < itemArmor.extra.quality);
            }
            sellButton_.gameObject.SetActive(true);
            decomposeBtn_.gameObject.SetActive(true);
            sellInfo_.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < qualitys_.Length; i++)
            {
                qualitys_[i].gameObject.SetActive(false);
            }
            // isUse is only expected on PRIVORAConsumeItem instances; the cast below throws for any
            // other class.
            if (item.isUse)
            {
                buttonText_.text = DFCI.DFClocalize("使用");
                PRIVORAConsumeItem consumeItem = (PRIVORAConsumeItem)(item);
                // The goodsType of a usable item decides the buttons: 2 and 1000 show none, 100
                // and 200 show only the single-use button, 15 shows only sellBtn_, and any other
                // value shows Button_ (labelled for use) plus sellButton_.
                switch (consumeItem.goodsType)
                {
                    case 2://固定奖励
                    case 1000://固定消耗
                        Button_.gameObject.SetActive(false);
                        sellButton_.gameObject.SetActive(false);
                        sellBtn_.gameObject.SetActive(false);
                        singleUseButton_.gameObject.SetActive(false);
                        break;
                    case 100://未开启礼包
                    case 200://已开启礼包
                        Button_.gameObject.SetActive(false);
                        sellButton_.gameObject.SetActive(false);
                        sellBtn_.gameObject.SetActive(false);
                        singleUseButton_.gameObject.SetActive(true);
                        break;
                    case 15://附加经验
                        Button_.gameObject.SetActive(false);
                        sellButton_.gameObject.SetActive(false);
                        sellBtn_.gameObject.SetActive(true);
                        singleUseButton_.gameObject.SetActive(false);
                        break;
                    default://其他都需要出售
                        Button_.gameObject.SetActive(true);
                        sellButton_.gameObject.SetActive(true);
                        sellBtn_.gameObject.SetActive(false);
                        singleUseButton_.gameObject.SetActive(false);
                        break;
                }
                // goodsType 102 falls into the default case above, so it keeps Button_ and
                // sellButton_ and also shows the sell info.
                if (consumeItem.goodsType == 102) 
                {
                    sellInfo_.gameObject.SetActive(true); //抽奖加成物品展示出售
                }
            }
            else
            {
                // A non-usable item gets a details button, and OnClick sends it to detailClick;
                // goodsType 16 on a consume item then hides details, sell and sell info again.
                buttonText_.text = DFCI.DFClocalize("详情");
                Button_.gameObject.SetActive(true);
                sellButton_.gameObject.SetActive(true);
                sellBtn_.gameObject.SetActive(false);
                sellInfo_.gameObject.SetActive(true);
                singleUseButton_.gameObject.SetActive(false);
                if (item.type == PRIVORAClassType.PRIVORAConsumeItem && ((PRIVORAConsumeItem)(item)).goodsType == 16)
                {
                    sellInfo_.gameObject.SetActive(false);
                    Button_.gameObject.SetActive(false);
                    sellButton_.gameObject.SetActive(false);
                }
            }
            //战术卡，纹章解除契约
            if (item.type == PRIVORAClassType.PRIVORACardSoulStone|| item.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
            {
                singleUseButton_.gameObject.SetActive(false);
                sellInfo_.gameObject.SetActive(false);
                if (item.id == 99999)
                {
                    Button_.gameObject.SetActive(false);
                    sellButton_.gameObject.SetActive(false);
                }
                else
                {
                    sellButtonText_.text = DFCI.DFClocalize("解约");
                    sellButton_.gameObject.SetActive(true);
                }
            }
            //碎片出售和合成
            if (item.type == PRIVORAClassType.PRIVORAConsumeItemDebris || item.type == PRIVORAClassType.PRIVORAArmorDebris)
            {
                sellButton_.gameObject.SetActive(true);
                compoundBtn_.gameObject.SetActive(true);
            }
            //本地化道具
            if(item.type == PRIVORAClassType.PRIVORACoreGameArmor || item.type == PRIVORAClassType.PRIVORACoreGameProp || item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
            {
                sellInfo_.gameObject.SetActive(false);
                Button_.gameObject.SetActive(false);
                sellButtonText_.text = DFCI.DFClocalize("分解");
                if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
                {
                    var propItem = (PRIVORACoreGameProp)item;
                    sellButton_.gameObject.SetActive(propItem.ispPobabilitye);
                    levelUpButton_.gameObject.SetActive(propItem.isUpGrage);
                }
                else if (item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
                {
                    var skillItem = (PRIVORACoreGameSkillBook)item;
                    sellButton_.gameObject.SetActive(skillItem.ispPobabilitye);
                    levelUpButton_.gameObject.SetActive(skillItem.isUpGrage);
                }
            }
        }
    }
    void OnLockClick()
    {

        CMM.current.playSoundEffect("Audio/hitButton");
        // Requests the opposite of the current state: an isLock of 1 asks for 0, and any other
        // value asks for 1.
        int lockStation = item_.isLock == 0 ? 1 : 0;
        StartCoroutine(IEChangeLockState(lockStation));
    }
    //加载后刷新内容
    protected void reload()
    {
        // Uses the same lookup as loadData. It runs on every club change event, so a sale,
        // decompose or use elsewhere updates the count shown here or closes the panel.
        PRIVORAItem allData = new PRIVORAItem();
        if (item_.type == PRIVORAClassType.PRIVORAFreeArmor)
        {
            allData = DFCGM.current.PRIVORAPlayerClub.freeArmors.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        }
        else
        {
            allData = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.id == item_.id && a.type == item_.type);
        }
        if (allData != null)
        {
            if (allData.number <= 0)
            {
                UIDFCExtend.PRIVORAClose(this.transform, true);
            }
            else
            {
                userHaveNumberText_.text = DFCI.DFClocalize("拥有 ") + allData.number.ToString() + " 件";
            }
        }
        // With no match the item is gone from the club, so the panel closes.
        if (allData == null)
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
            return;
        }
        int a1 = 0;
        // allData matched item_ on type, so the casts on item_ below agree with the case being
        // handled.
        switch (allData.type)
        {
            case PRIVORAClassType.PRIVORAArmorDebris:
                a1 = ((PRIVORAArmorDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt;
                }
                break;
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
                a1 = ((PRIVORAConsumeItemDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt;
                }
                break;
            case PRIVORAClassType.PRIVORADesignScrollDebris:
                a1 = ((PRIVORADesignScrollDebris)item_).consumeNumber;
                if (attributeText_ != null)
                {
                    string txt = allData.memo + DFCI.DFClocalize("\n\n合成需要碎片: ") + allData.number + "/" + a1.ToString();
                    attributeText_.text = txt;
                }
                break;
        }
        // Moves the baseline forward to the current count, so the next change is compared against
        // it.
        oldItemNumber = allData.number;
    }
    /// <summary>
    /// 切换道具锁定状态
    /// </summary>
    /// <param name="isLock">0:未锁定 1:已锁定</param>
    /// <returns></returns>
    IEnumerator IEChangeLockState(int isLock) {
        if (item_.type == PRIVORAClassType.PRIVORACardSoulStone)
        {
            PRIVORAChangeSoulStoneLockStateWrapper request = new PRIVORAChangeSoulStoneLockStateWrapper();
            request.cardId = item_.id;
            request.isLock = isLock;
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
        }
        else {
            PRIVORAChangeFetterLockStateWrapper request = new PRIVORAChangeFetterLockStateWrapper();
            request.cardId = item_.id;
            request.isLock = isLock;
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();
        }
        // Local state changes only after syncToMemory, so the icon never shows a state the server
        // rejected.
        item_.isLock = isLock;
        lockImg_.sprite = lockSprite_[item_.isLock];
        string tipStr = isLock == 1 ? DFCI.DFClocalize("锁定成功！") : DFCI.DFClocalize("解锁成功！");
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(tipStr), 1.5f);
        if (selectItem != null)
        {
            selectItem.RefreshLockState();
        }
    }
    //合成
    private void compoundClick() 
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The composite panel receives item_ itself and handles the fragment combining from there.
        var showSet = CMM.current.ui.show<PRIVORADebrisBagComposite>("Prefabs/UI/Bag/");
        showSet.loadData(item_);
    }
    //分解
    private void decomposeClick() 
    {
        // Decomposing happens only after the player confirms; the confirm callback starts the
        // coroutine on this component and passes the board so it can be closed later.
        string info = string.Format(DFCI.DFClocalize("您确定要拆解{0}？"), item_.name);
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/",DFCI.DFClocalize(info),"");
        board.OnConfirm = () =>
        {
            StartCoroutine(IEDecomposeClick(board));
        };
    }
    /// <summary>
    /// Set while a decompose request is running, so repeated confirms are ignored; it is cleared on
    /// a server error and at the end.
    /// </summary>
    bool ieDecomposeClick=false;
    IEnumerator IEDecomposeClick(PRIVORAControllableConfirmBoard board) {
        if (ieDecomposeClick)
        {
            yield break;
        }
        ieDecomposeClick = true;
        PRIVORASplitFreeArmorWrapper request = new PRIVORASplitFreeArmorWrapper();
        request.freeArmorId = item_.id;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            ieDecomposeClick = false;
            yield break;
        }
        request.syncToMemory();
        // After a successful split, the confirm board closes and a result board shows
        // request.itemGroup.
        UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
        PRIVORACommonConfirmBoard ccb = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        ccb.setIsPlay(false);
        StartCoroutine(ccb.loadData(request.itemGroup));
        // Waits one frame before calling invokeEventListeners. That call triggers onDataChanged,
        // and so reload, which closes this panel once the armor is no longer found.
        yield return new WaitForEndOfFrame();
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
        ieDecomposeClick = false;
    }

    /// <summary>
    /// Plays the click sound, then dispatches on the isUse_ value stored by loadData.
    /// </summary>
    void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isUse_)
        {
            useClick();
        }
        else
        {
            detailClick();
        }
    }
    /// <summary>
    /// Casts item_ to PRIVORAConsumeItem and acts on its goodsType: 14, 16, 100 and 104 open other
    /// panels; 2, 103, 102 and 101 start coroutines (102 only after a confirm board); any other
    /// value does nothing.
    /// </summary>
    protected void useClick()
    {
        PRIVORAConsumeItem consumeItem = ((PRIVORAConsumeItem)(item_));
        switch (consumeItem.goodsType)
        {
            case 2:
                StartCoroutine(OnUse());//固定奖励
                break;
            case 14:
                {
                    var ieCompileTemp = CMM.current.ui.show<PRIVORAJerseyBoard>("Prefabs/UI/Bag/");
                    ieCompileTemp.loadData(consumeItem);
                }
                break;
            case 16:
                CMM.current.ui.show<PRIVORAGengYiShi>("Prefabs/UI/DressRoom/");
                break;
            case 100://多类型开包,开礼包
            case 104://涨价卡
                CMM.current.ui.showPRIVORAScale<PRIVORAPackageOpenNumConfirm>("Prefabs/UI/Bag/").loadData(item_);
                break;
            case 103:
                StartCoroutine(OnOpenBox());
                break;
            case 102:
                {
                    // This text goes through DFCI.DFClocalize before display, and it includes
                    // rich-text color and size tags.
                    string tipStr = "是否要使用该物品？\n<color=red><size=16>（提示：若有正在使用的相同加成物品，会覆盖其加成效果与时间）</size></color>";
                    PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/",DFCI.DFClocalize(tipStr),"");
                    board.OnConfirm = () =>
                    {
                        StartCoroutine(IEUseDrawLotsClick(board));
                    };
                }
                break;
            case 101:
                StartCoroutine(OnCoachCompose());
                break;
        }
    }
    /// <summary>
    /// Fetches the box contents for item_.id from the server, then opens the choice panel with the
    /// returned group items and the box id; on a server error nothing opens.
    /// </summary>
    private IEnumerator OnOpenBox() {
        PRIVORAGetBoxInfoWrapper request = new PRIVORAGetBoxInfoWrapper();
        request.boxId = item_.id;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
            yield break;
        request.syncToMemory();

        var showSet = CMM.current.ui.show<PRIVORAOptionalBoxChoseConfirm>("Prefabs/UI/Bag/");
        var tempItem = request.itemGroup.groupItems;
        showSet.loadData(tempItem, item_.id);
    }
    protected void detailClick()
    {
        StartCoroutine(OnDetail());
    }
    protected IEnumerator OnUse()
    {
        // 物品使用
        PRIVORAConsumeItem consumeItem = ((PRIVORAConsumeItem)(item_));
        switch (consumeItem.goodsType)
        {
            case 2:
                break;
        }
        yield break;
    }
    /// <summary>
    /// Soul stones open no detail panel. Otherwise it reuses a PRIVORAItemBagOutCome already found
    /// under boardParent's parent, or shows a new one linked back to this panel's transform.
    /// </summary>
    protected IEnumerator OnDetail()
    {
        if (item_ == null)
            yield break;

        if (item_.type != PRIVORAClassType.PRIVORACardSoulStone)
        {
            var iBag = boardParent.parent.GetComponentInChildren<PRIVORAItemBagOutCome>();
            if (iBag != null)
            {
                iBag.loadData(item_);
            }
            else
            {
                iBag = CMM.current.ui.show<PRIVORAItemBagOutCome>("Prefabs/UI/Bag/");
                iBag.boardParent = this.transform;
                iBag.loadData(item_);
            }
        }
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Guards IEUseDrawLotsClick against a second run while a request is pending.
    /// </summary>
    bool isExe1 = false;
    protected IEnumerator IEUseDrawLotsClick(PRIVORAControllableConfirmBoard board)
    {
        if (isExe1)
        {
            yield break;
        }
        isExe1 = true;
        PRIVORAUseLotsWrapper request = new PRIVORAUseLotsWrapper();
        request.itemId = item_.id;
        yield return StartCoroutine(request.sync());
        // On a server error the confirm board closes as well, so the player is not left on a board
        // that does nothing.
        if (request.hasServerError)
        {
            isExe1 = false;
            UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
            yield break;
        }
        request.syncToMemory();
        //添加抽奖加成信息友情提示
        isExe1 = false;
        // After a successful use, it shows the meno of the draw lots property built from
        // effectId1, if the item is a consume item and the factory returns a property.
        PRIVORAConsumeItem consumeItem = item_ as PRIVORAConsumeItem;
        if (consumeItem != null) 
        {
            PRIVORADrawLotsProperty drawLotsItem = PRIVORAEntityFactory.create<PRIVORADrawLotsProperty>(consumeItem.effectId1);
            if (drawLotsItem != null)
            {
                CMM.current.ui.showSingletonMessage(drawLotsItem.meno, 1.5f);
            }
        }
        UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
    }

    //叫练卡组合
    private bool isClicked = false;
    protected IEnumerator OnCoachCompose()
    {
        if (item_ == null)
            yield break;
        if(isClicked)
            yield break;
        isClicked = true;
        var request = new PRIVORACoachComposeWrapper();
        request.itemId = item_.id;
        yield return StartCoroutine(request.sync());
        if(request.hasServerError)
        {
            isClicked = false;
            yield break;
        }
        request.syncToMemory();
        // Shows the itemGroup returned by the compose request on a common confirm board, with
        // setIsPlay(false) as in the decompose flow.
        var tmpConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        tmpConfirmBoard.setIsPlay(false);
        StartCoroutine(tmpConfirmBoard.loadData(request.itemGroup));
        isClicked = false;
        yield break;       
    }
    //卖物品
    protected void sellClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // A locked item (isLock 1) cannot be sold from either sell button; only a message is
        // shown.
        if(item_.isLock==1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该物品已锁定，不能解约！"), 1.5f);
            return;
        }
        StartCoroutine(OnSell());
    }
    protected IEnumerator OnSell()
    {
        if (item_ == null)
            yield break;

        // Uses the same reuse pattern as OnDetail: an existing confirm panel under boardParent's
        // parent is reloaded with item_, otherwise a new scaled one is shown and linked back to
        // this transform.
        var iBag = boardParent.parent.GetComponentInChildren<PRIVORAItemBagItemConfirm>();
        if (iBag != null)
        {
            iBag.loadData(item_);
        }
        else
        {
            iBag = CMM.current.ui.showPRIVORAScale<PRIVORAItemBagItemConfirm>("Prefabs/UI/Bag/");
            iBag.boardParent = this.transform;
            iBag.loadData(item_);
        }
        yield return new WaitForEndOfFrame();
    }
    private void levelUpCLick() 
    {
        //先判定升级宝石是否足够
        if (DFCGM.current.PRIVORAPlayerClub.getUpGrageItem() <= 0) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有升级宝石，请前往分解"), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        var showSet = CMM.current.ui.show<PRIVORAItemUpGrageBoard>("Prefabs/UI/Bag/");
        showSet.loadData(item_);
    }
}
