/*
 * Drives a catalogue panel that lists players, armour, props, skill books, coach skills or bond
 * (fetter) groups, picked by the club's cardAllChannel. A tab click, fetter tab click, search or
 * IESetBtnActive stops the running loadAllItems coroutine and starts a new one. That coroutine
 * shows or hides the left-side controls, has a selectTab method build the filtered array, then
 * runs an init coroutine that clears conten_ and adds one list entry per frame. The first entry is
 * shown through the matching loadData overload. Each loadData overload moves the highlight through
 * cardAllItem_ and fills either the player detail block or the item detail block.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using IFix;
using IFix.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 球员图鉴面板
/// </summary>
public class PRIVORACardAllBoard : PRIVORATabs
{
    #region SerializeField
    /// <summary>
    /// Background, cell and star-background sprites all come from the same colour set, chosen by
    /// the card's displayed ability in loadData.
    /// </summary>
    [SerializeField] protected Image cardBgImg_; //卡片背景图
    [SerializeField] protected Image cardBgCellImg_; //卡片背景__图
    [SerializeField] protected Text ballerName_; //名称
    [SerializeField] protected Image avatarImg_; //头像
    [SerializeField] protected Image positionImg_; //位置图
    [SerializeField] protected Text position1Name_; //位置1名字
    [SerializeField] protected Image FIFAAbility_; //多语言能力图 （FIFAAbility）
    [SerializeField] protected Image countryImg_; //国家logo
    [SerializeField] protected Text countryName_; //国家名称
    [SerializeField] protected Text clubName_; //俱乐部名称
    [SerializeField] protected Text levelValue_; //等级值
    [SerializeField] protected Text abilityValue_; //能力值
    [SerializeField] protected Image starState_; //星级状态
    /// <summary>
    /// Indexed by card state minus one, so it needs at least as many sprites as the highest state
    /// value.
    /// </summary>
    [SerializeField] protected Sprite[] stateIcons_; //7阶球员状态组
    [SerializeField] protected Button starCardButton_; //星卡兑换
    [SerializeField] protected Text costValue_; //消耗值
    [SerializeField] protected RectTransform conten_; //底板
    [SerializeField] protected Scrollbar scrollbar_; //滚动条位置
    [SerializeField] protected Text playerInfo_; //球员信息
    [SerializeField] protected Image composeBallerImage_; //合体球员特有
    [SerializeField] protected Image composeYear_; //合体球员特有
    [SerializeField] protected RectTransform skillItemContent_; //球员技能对象
    [SerializeField] protected RectTransform attributeObj_; //球员属性长对象
    [SerializeField] protected GameObject sreenPanle_; //筛选面板
    [SerializeField] protected GameObject togglesBG_; //toggles父物体
    /// <summary>
    /// Its toggle index is cast to PRIVORACardScreeType, both to pick the search field and to set
    /// the placeholder text.
    /// </summary>
    [SerializeField] protected PRIVORAToggleGroupController toggles_; //选中筛选的单位
    [SerializeField] protected Button selectToggleBtn_; //点击按钮 开关筛选单位菜单
    [SerializeField] protected Text selectToggleText_; //选项名称
    [SerializeField] protected GameObject selectToggleBG_; //选项BG
    [SerializeField] protected Button searchButton_; //筛选按钮
    [SerializeField] protected Button starButton_; //星卡按钮
    [SerializeField] protected InputField searchInput_; //筛选对象
    [SerializeField] protected Text placeTxt_; //搜索对象提示
    //-----------------通用数据-----
    [SerializeField] protected GameObject leftImageButtons_; //需要隐藏的按钮对象
    [SerializeField] protected GameObject rightBoard_; //右边面板
    [SerializeField] protected GameObject midBoard_; //中间面板
    [SerializeField] protected GameObject searchBoard_; //搜索面板
    [SerializeField] protected Text skillTxt_; //技能1显示
    /// <summary>
    /// Only one of these is active at a time, the one indexed by the current tab's showSelect
    /// value; lastBtnSelect_ tracks it.
    /// </summary>
    [SerializeField] protected GameObject[] btnSelects_; //标签分类
    //---------------道具-----------
    [SerializeField] protected Text itemNameText_; //道具名称
    [SerializeField] protected Text itemMenoText_; //道具备注
    [SerializeField] protected Text itemAttributeText_; //道具属性
    [SerializeField] protected Image itemQualityAvatar_; //道具品质图片
    [SerializeField] protected Image itemAvatar_; //道具图片
    [SerializeField] protected Image propCardImage_; //选择的是合体道具 有些道具会显示服装选择卡片
    [SerializeField] protected GameObject cardInfo_; //选择球员信息
    [SerializeField] protected GameObject itemInfo_; //选择球员信息
    [SerializeField] protected Image qualityBadge_; // 品质角标
    [SerializeField] protected Text typeTxt_; //筛选类型
    //--------------羁绊-----------------
    [SerializeField] protected RectTransform fetterTransform; //羁绊对象
    [SerializeField] protected GameObject left_; //左边可选择的对象
    [SerializeField] protected GameObject leftFetter_; //左边选择羁绊字段
    [SerializeField] protected RectTransform leftFetterContent_; //存放所选择的羁绊的按钮
    [SerializeField] protected Text fetterMeno_; //选择羁绊后的该羁绊信息
    /// <summary>
    /// In fetter mode its bottom offset is raised to 140 to leave room for the bond description;
    /// other modes reset it to 0.
    /// </summary>
    [SerializeField] protected RectTransform contentParent_; //内容的父类（需要改变左边界）
    [SerializeField] protected Image stateBuffImage_; //星数背景图
    #endregion

    #region Properties
    //通用数据-----
    private PRIVORACard[] allCards_; //球员库
    /// <summary>
    /// Built once, on the first visit to the fetter channel, with one button per bond record in the
    /// same order as allFetters_.
    /// </summary>
    private PRIVORACardAllTabFetter[] tabFetterButtons_; //羁绊数据按钮
    /// <summary>
    /// Selected bond tab; its cards fill the list in fetter mode, and its memo text goes into
    /// fetterMeno_.
    /// </summary>
    private PRIVORACardAllTabFetter lastBtnFetterSelect_; //上一个选中的类型
    private PRIVORACardFetter[] allFetters_; //羁绊数据
    /// <summary>
    /// Cards of the selected bond, refreshed from lastBtnFetterSelect_ each time the fetter channel
    /// reloads.
    /// </summary>
    private PRIVORACard[] fetterCardsWithoutLimit;

    //tab选择数据
    private GameObject lastBtnSelect_; //上一个选择的按钮
    private PRIVORACard card_; //卡牌
    private PRIVORAItem item_; //道具
    private PRIVORACardSkill coachSkill_; //教练技能
    /// <summary>
    /// The tab last chosen in OnTabClick; when it is null, each selectTab method builds its list
    /// from the full source data, filtered and sorted, instead of asking the tab for it.
    /// </summary>
    private DFCICardAllData data_; //展示数组
    /// <summary>
    /// Handle to the running loadAllItems coroutine, kept so every new reload can stop the old one
    /// first.
    /// </summary>
    IEnumerator reloadAllItems_; //重加载
    PRIVORAAttributePolygonBoard privoRaAttributePolygonBoard_;
    int allCardsWithoutLimitCount_;

    private string[] unShowTeamCardIds;
    private string[] unShowCardIds;
    private DFCUIWarpContent warpContent;
    /// <summary>
    /// Player list for the card channel after the visibility filter or the tab's data, and after
    /// any search filter.
    /// </summary>
    private PRIVORACard[] allCardsWithoutLimit; //展示的球员
    private PRIVORAItem[] allAromors_; //装备库
    private PRIVORAItem[] allSkillBooks_; //技能书库
    private PRIVORAItem[] allProps_; //道具库
    private PRIVORAItem[] allAromorWithoutLimit; //展示的装备
    private PRIVORAItem[] allSkillBookWithoutLimit; //展示的技能书
    private PRIVORAItem[] allPropWithoutLimit; //展示的道具
    private PRIVORACardSkill[] allCoachSkill_; //教练技能库
    private PRIVORACardSkill[] allCoachSkillWithoutLimit; //展示的教练技能
    /// <summary>
    /// Kept apart from reloadAllItems_ because a coroutine started with yield return StartCoroutine
    /// keeps running when the outer coroutine is stopped, so each reload stops it by this handle.
    /// </summary>
    private IEnumerator loadPRIVORACardIEnumerator_; //球员加载
    private IEnumerator loadDDFCItemIEnumerator_; //道具加载
    /// <summary>
    /// The list entry now highlighted; each loadData overload turns its highlight off before moving
    /// to the new entry.
    /// </summary>
    private PRIVORACardAllItem cardAllItem_; //当前选中的单元
    private int selectedTab; //选中的标签序号
    #endregion

    #region private method
    #region Ctor
    /// <summary>
    /// Hooks up the search, menu and star card buttons, resets the filter toggles, closes the
    /// filter menu and leaves only the first category object visible. btnSelects_ must have at
    /// least one element.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        searchButton_.onClick.AddListener(this.SearchClick);
        selectToggleBtn_.onClick.AddListener(selectToggleClick);
        starCardButton_.onClick.AddListener(starCardButton_click);
        toggles_.reFresh(0, 0);
        selectToggle(false);
        for (int i = 0; i < btnSelects_.Length; i++)
        {
            btnSelects_[i].SetActive(false);
        }
        btnSelects_[0].SetActive(true);
        lastBtnSelect_ = btnSelects_[0];
        
    }
    #endregion

    /// <summary>
    /// Shows the bond guide only while guide step 10303 is not passed and bonds are open. It then
    /// caches the club's card list, so a later selectTabCard uses it without loading from source.
    /// </summary>
    private void Start()
    {
        //第一次打开球员图鉴
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10303) && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            CMM.current.ui.show<PRIVORAGuideClickFettetBtn>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }

        allCards_ = DFCGM.current.PRIVORAPlayerClub.allCards;
        UIDFCExtend.PRIVORAPlayRightAnimator(rightBoard_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimator(midBoard_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimator(searchBoard_.transform);
    }

    /// <summary>
    /// 提升为公共函数，支持外部调用
    /// </summary>
    public void IESetBtnActive()
    {
        // Stopping first keeps two reloads from filling conten_ at once.
        if (reloadAllItems_ != null)
        {
            StopCoroutine(reloadAllItems_);
        }

        reloadAllItems_ = loadAllItems();
        StartCoroutine(reloadAllItems_);
    }
    #region selectTabCard/Items
    /// <summary>
    /// Fills allCardsWithoutLimit for the card channel: the tab's cards when data_ is set,
    /// otherwise every card whose displayLevelLimit is 1, highest FIFAAbility first.
    /// </summary>
    void selectTabCard()
    {
        // Fallback when Start has not yet cached the club's cards.
        if (allCards_ == null)
        {
            allCards_ = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        }

        allCardsWithoutLimitCount_ = allCards_.Where(a => { return a.displayLevelLimit == 1; }).ToArray().Length;
        allCardsWithoutLimit = data_ == null? allCards_.Where(a => { return a.displayLevelLimit == 1; })
            .OrderByDescending(a => { return a.FIFAAbility; }).ToArray() : data_.getCards();
        // The search text is read now, at reload time, and string.Contains is an ordinal,
        // case-sensitive match, so under Country "Bra" keeps "Brazil" but not "brazil". The filter
        // stays on until OnTabClick clears isSearch_.
        if (isSearch_)
        {
            string search = searchInput_.text;
            switch (type_)
            {
                case PRIVORACardScreeType.Name:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => { return a.name.Contains(search); }).ToArray();;
                    break;
                case PRIVORACardScreeType.Country:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => { return a.country.country.Contains(search); }).ToArray();;
                    break;
                case PRIVORACardScreeType.Club:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => { return a.club.footballerClub.Contains(search); }).ToArray();;
                    break;
                case PRIVORACardScreeType.Postion:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => { return a.allPostionName.Contains(search); }).ToArray();;
                    break;
            }
        }
    }

    /// <summary>
    /// Armour, prop and skill book lists load their source once, then keep only entries with isShow
    /// equal to 1, highest qualityId first, unless the current tab supplies its own items.
    /// </summary>
    void selectTabArmor()
    {
        if (allAromors_ == null)
        {
            allAromors_ = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>();
        }
        allAromorWithoutLimit = data_ == null? allAromors_.Where(a => { return a.isShow == 1; })
            .OrderByDescending(a => { return a.qualityId; }).ToArray() : data_.getItems();
    }

    void selectTabProp()
    {
        if (allProps_ == null)
        {
            allProps_ = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>();
        }
        allPropWithoutLimit = data_ == null? allProps_.Where(a => { return a.isShow == 1; })
            .OrderByDescending(a => { return a.qualityId; }).ToArray() : data_.getItems();
    }

    void selectTabSkillBook()
    {
        if (allSkillBooks_ == null)
        {
            allSkillBooks_ = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>();
        }

        allSkillBookWithoutLimit = data_ == null? allSkillBooks_.Where(a => { return a.isShow == 1; })
            .OrderByDescending(a => { return a.qualityId; }).ToArray() : data_.getItems();
    }

    /// <summary>
    /// Coach skills with a qualityId of 0 or less are dropped once, when the source is first
    /// loaded, so a tab-free list never holds them.
    /// </summary>
    void selectTabCoachSkill()
    {
        if (allCoachSkill_ == null)
        {
            allCoachSkill_ = PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => { return a.qualityId > 0; })
                .ToArray();
        }

        allCoachSkillWithoutLimit = data_ == null? allCoachSkill_.OrderByDescending(a => { return a.qualityId; })
            .ToArray() : data_.getCoachSkills();
    }

    /// <summary>
    /// On first use, builds the bond tab buttons and selects the first one. Later calls only
    /// refresh fetterCardsWithoutLimit from the selected tab. At least one bond record must exist,
    /// since index 0 is used.
    /// </summary>
    void selectTabFetter()
    {
        if (allFetters_ == null)
        {
            allFetters_ = PRIVORAEntityFactory.createBySource<PRIVORACardFetter>();
            int length = allFetters_.Length;
            tabFetterButtons_ = new PRIVORACardAllTabFetter[length];
            // Clears old children so the buttons match allFetters_ one to one.
            UIDFCExtend.PRIVORARemoveAllChildren(leftFetterContent_);
            for (int i = 0; i < length; i++)
            {
                PRIVORACardAllTabFetter tabFetter = CMM.current.ui
                    .show<PRIVORACardAllTabFetter>("Prefabs/UI/CardAll/", leftFetterContent_);
                tabFetter.SetFetter(allFetters_[i]);
                tabFetterButtons_[i] = tabFetter;
                // tabFetter is declared inside the loop, so each listener captures its own button
                // rather than the last one.
                tabFetterButtons_[i].button.onClick.AddListener(() => { OnFetterTabClick(tabFetter); });
            }

            tabFetterButtons_[0].isSelect(true);
            lastBtnFetterSelect_ = tabFetterButtons_[0];
        }

        fetterCardsWithoutLimit = lastBtnFetterSelect_.getCards();
    }

    /// <summary>
    /// Ignores null and the already selected tab. Otherwise it updates the label and both
    /// highlights, then restarts the reload, which reads the new selection's cards.
    /// </summary>
    protected void OnFetterTabClick(PRIVORACardAllTabFetter tabBtn)
    {
        //当前标签为选中状态时点击无响应
        if (tabBtn != null && tabBtn != lastBtnFetterSelect_)
        {
            typeTxt_.text = tabBtn.showSelectName();
            //调用被点击标签的事件
            tabBtn.isSelect(true);
            //设置上一次选中的标签为未选中的状态
            if (lastBtnFetterSelect_ != null)
            {
                lastBtnFetterSelect_.isSelect(false);
            }

            //设置当前的标签为最新打开的标签
            lastBtnFetterSelect_ = tabBtn;
            if (reloadAllItems_ != null)
            {
                StopCoroutine(reloadAllItems_);
            }

            reloadAllItems_ = loadAllItems();
            StartCoroutine(reloadAllItems_);
        }
    }

    #endregion
    #region initPRIVORAItems/Cards

    /// <summary>
    /// Clears the list, waits one frame, then adds one entry per card, one per frame. The first
    /// card becomes the selection and fills the detail view. An empty array leaves the list empty
    /// and the detail view unchanged.
    /// </summary>
    IEnumerator initPRIVORACard(PRIVORACard[] privoraCards)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(conten_);
        // Lets the removal of old entries finish before new ones are added under conten_.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < privoraCards.Length; i++)
        {
            PRIVORACard privoraCard = privoraCards[i];
            PRIVORACardAllItem privoraItem = CMM.current.ui
                .show<PRIVORACardAllItem>("Prefabs/UI/CardAll/", conten_);
            privoraItem.loadData(privoraCard);
            privoraItem.parentBoard_ = this.gameObject;
            if (i == 0)
            {
                cardAllItem_ = privoraItem;
                loadData(privoraCard, cardAllItem_);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Works like initPRIVORACard, but with items, so the first entry goes to the item overload of
    /// loadData.
    /// </summary>
    IEnumerator initPRIVORAItem(PRIVORAItem[] privoraItems)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(conten_);
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < privoraItems.Length; i++)
        {
            PRIVORAItem privoraItem = privoraItems[i];
            PRIVORACardAllItem privoraCardItem = CMM.current.ui
                .show<PRIVORACardAllItem>("Prefabs/UI/CardAll/", conten_);
            privoraCardItem.loadData(privoraItem);
            privoraCardItem.parentBoard_ = this.gameObject;
            if (i == 0)
            {
                cardAllItem_ = privoraCardItem;
                loadData(privoraItem, cardAllItem_);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Works like initPRIVORACard, but with coach skills, so the first entry fills the item detail
    /// block through the coach skill overload.
    /// </summary>
    IEnumerator initPRIVORACoachSkill(PRIVORACardSkill[] privoraCoachSkills)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(conten_);
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < privoraCoachSkills.Length; i++)
        {
            PRIVORACardSkill privoraCoachSkill = privoraCoachSkills[i];
            PRIVORACardAllItem privoraItem = CMM.current.ui
                .show<PRIVORACardAllItem>("Prefabs/UI/CardAll/", conten_);
            privoraItem.loadData(privoraCoachSkill);
            privoraItem.parentBoard_ = this.gameObject;
            if (i == 0)
            {
                cardAllItem_ = privoraItem;
                loadData(privoraCoachSkill, cardAllItem_);
            }

            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
    #region All Items
    /// <summary>
    /// 流程步骤
    /// 1.初始化类型
    ///2.更新rightboard状态
    /// </summary>
    /// <returns></returns>
    IEnumerator loadAllItems()
    {
        // The normal left list and the bond tab column are never both shown; which one appears
        // depends only on whether the channel is ToggleFetter.
        left_.SetActive(DFCGM.current.PRIVORAPlayerClub.cardAllChannel != PRIVORACardAllChannel.ToggleFetter);
        leftFetter_.SetActive(DFCGM.current.PRIVORAPlayerClub.cardAllChannel == PRIVORACardAllChannel.ToggleFetter);
        fetterMeno_.text = "";

        contentParent_.offsetMin = DFCGM.current.PRIVORAPlayerClub.cardAllChannel == PRIVORACardAllChannel.ToggleFetter
            ? new Vector2(contentParent_.offsetMin.x, 140.0f)
            : new Vector2(contentParent_.offsetMin.x, 0.0f);
        // Only the card channel shows search controls. The star button is hidden for cards, shown
        // for item channels and left untouched for bonds. Each case then builds its array.
        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleCard:
                searchButton_.gameObject.SetActive(true);
                searchInput_.gameObject.SetActive(true);
                selectToggleBtn_.gameObject.SetActive(true);
                starButton_.gameObject.SetActive(false);
                selectTabCard();
                break;
            case PRIVORACardAllChannel.ToggleArmor:
                searchButton_.gameObject.SetActive(false);
                searchInput_.gameObject.SetActive(false);
                selectToggleBtn_.gameObject.SetActive(false);
                starButton_.gameObject.SetActive(true);
                selectTabArmor();
                break;

            case PRIVORACardAllChannel.ToggleProp:
                searchButton_.gameObject.SetActive(false);
                searchInput_.gameObject.SetActive(false);
                selectToggleBtn_.gameObject.SetActive(false);
                starButton_.gameObject.SetActive(true);
                selectTabProp();
                break;

            case PRIVORACardAllChannel.ToggleSkillBook:
                searchButton_.gameObject.SetActive(false);
                searchInput_.gameObject.SetActive(false);
                selectToggleBtn_.gameObject.SetActive(false);
                starButton_.gameObject.SetActive(true);
                selectTabSkillBook();
                break;

            case PRIVORACardAllChannel.ToggleCoachSkill:
                searchButton_.gameObject.SetActive(false);
                searchInput_.gameObject.SetActive(false);
                selectToggleBtn_.gameObject.SetActive(false);
                starButton_.gameObject.SetActive(true);
                selectTabCoachSkill();
                break;
            case PRIVORACardAllChannel.ToggleFetter:
                searchButton_.gameObject.SetActive(false);
                searchInput_.gameObject.SetActive(false);
                selectToggleBtn_.gameObject.SetActive(false);
                selectTabFetter();
                break;
        }

        // If a tab is selected but reports no cards, the coroutine ends before conten_ is cleared,
        // so the old entries and detail view stay on screen. The fetter channel is excluded
        // because it does not take its list from data_.
        if (data_ != null && data_.allCardsLength() == 0 && DFCGM.current.PRIVORAPlayerClub.cardAllChannel != PRIVORACardAllChannel.ToggleFetter)
        {
            yield break;
        }
        // Both fill coroutines are stopped whichever channel is next, since the previous reload
        // may have started either one.
        if (loadPRIVORACardIEnumerator_ != null)
        {
            StopCoroutine(loadPRIVORACardIEnumerator_);
        }

        if (loadDDFCItemIEnumerator_ != null)
        {
            StopCoroutine(loadDDFCItemIEnumerator_);
        }

        // Waits on the fill coroutine, so this reload coroutine ends only after every entry has
        // been added.
        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleArmor:
                //装备初始化
                loadDDFCItemIEnumerator_ = initPRIVORAItem(allAromorWithoutLimit);
                yield return StartCoroutine(loadDDFCItemIEnumerator_);
                break;
            case PRIVORACardAllChannel.ToggleProp:
                //道具初始化
                loadDDFCItemIEnumerator_ = initPRIVORAItem(allPropWithoutLimit);
                yield return StartCoroutine(loadDDFCItemIEnumerator_);
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                //技能书初始化
                loadDDFCItemIEnumerator_ = initPRIVORAItem(allSkillBookWithoutLimit);
                yield return StartCoroutine(loadDDFCItemIEnumerator_);
                break;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                //教练技能初始化
                loadDDFCItemIEnumerator_ = initPRIVORACoachSkill(allCoachSkillWithoutLimit);
                yield return StartCoroutine(loadDDFCItemIEnumerator_);
                break;
            case PRIVORACardAllChannel.ToggleFetter:
                // Shows the selected bond's memo before its players start loading.
                fetterMeno_.text = lastBtnFetterSelect_.showSelectMemo();
                //球员初始化
                loadPRIVORACardIEnumerator_ = initPRIVORACard(fetterCardsWithoutLimit);
                yield return StartCoroutine(loadPRIVORACardIEnumerator_);
                break;
            case PRIVORACardAllChannel.ToggleCard:
                //球员初始化
                loadPRIVORACardIEnumerator_ = initPRIVORACard(allCardsWithoutLimit);
                yield return StartCoroutine(loadPRIVORACardIEnumerator_);
                break;
            default:
                yield break;
        }
    }

    #endregion

    #region loadData(DFCIOutCome2 target)

    /// <summary>
    /// Shows an item in the item detail block. The text fields depend on the item type, and a prop
    /// whose goodsType is 10 shows its transfer card's avatar in place of its own.
    /// </summary>
    [IDTag(1)]
    public void loadData(PRIVORAItem item,PRIVORACardAllItem cardAllItem)
    {
        item_ = item;
        // cardAllItem_ must already point at an entry here, because its highlight is turned off
        // before the new one is stored.
        cardAllItem_.selectItem(false);
        cardAllItem_ = cardAllItem;
        cardAllItem_.selectItem(true);
        cardInfo_.SetActive(false);
        itemInfo_.SetActive(true);
        propCardImage_.gameObject.SetActive(false);
        // The quality badge is only for coach skills, so it is hidden for items.
        qualityBadge_.transform.parent.gameObject.SetActive(false);
        itemNameText_.text = item.name; //道具名称
        //先判断item类型
        if (item.type == PRIVORAClassType.PRIVORAArmor)
        {
            PRIVORAArmor armor = PRIVORAEntityFactory.create(item.type, item.id) as PRIVORAArmor;
            itemAttributeText_.text = armor.getFriendlyAttributeText();
            itemMenoText_.text = item.memo;
        }
        else if (item.type == PRIVORAClassType.PRIVORAConsumeItem)
        {
            PRIVORAEntityFactory.create(item.type, item.id);
            itemAttributeText_.text = item.memo;
            itemMenoText_.text = "";
        }
        else
        {
            itemAttributeText_.text = item.memo;
            itemMenoText_.text = "";
        }

        itemQualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        // Overrides the avatar set just above, and shows the card image, only for props with
        // goodsType 10.
        if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
        {
            PRIVORACoreGameProp prop = (PRIVORACoreGameProp) item;
            if (prop.goodsType == 10)
            {
                PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(prop.transferCard);
                itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region loadData(DFCIOutcome target)
    /// <summary>
    /// Displayed ability for the current card, taken from the club; it picks the colour and text
    /// sprites.
    /// </summary>
    private int showFIFAAbility;
    /// <summary>
    /// Shows a player in the card detail block: sprites, positions, country, star state, cost,
    /// skills, attribute polygon and bonds.
    /// </summary>
    [IDTag(0)]
    public void loadData(PRIVORACard card, PRIVORACardAllItem item)
    {
        DFCGM.current.PRIVORAPlayerClub.SetRentCoach();
        card_ = card;
        cardAllItem_.selectItem(false);
        cardAllItem_ = item;
        cardAllItem_.selectItem(true);
        cardInfo_.SetActive(true);
        itemInfo_.SetActive(false);
        propCardImage_.gameObject.SetActive(false);
        qualityBadge_.transform.parent.gameObject.SetActive(false);

        ballerName_.text = card_.name; //名字
        avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId); //用卡片id创建图片
        showFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card_, false);
        cardBgImg_.sprite =
            CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility); //背景图片用卡片颜色资源加卡片等级创建
        cardBgCellImg_.sprite =
            CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility + 100); //背景图片用卡片颜色资源加卡片等级创建
        stateBuffImage_.sprite =
            CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility + 200); //星数背景图片用卡片颜色资源加卡片等级创建
        composeBallerImage_.gameObject.SetActive(false);
        composeYear_.gameObject.SetActive(false);
        //位置考虑可能 有2个3个位置的情况
        PRIVORACardSkill privoraCardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1); //技能id对应读的卡片技能必定会有技能id1
        skillTxt_.text = privoraCardSkill.name; //技能名称

        positionImg_.sprite =
            CMM.current.ui.createSprite<PRIVORACardPostion>((int)card_.footballerPosition1.mini()); //位置图片根据位置ID创建图片
        string positionName = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card_.footballerPosition1);
        // A position value of 0 means no second or third position. Names are joined with two
        // spaces, for example "ST  LW".
        if (card_.footballerPosition2 != 0)
        {
            positionName += "  " + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card_.footballerPosition2);
        }

        if (card_.footballerPosition3 != 0)
        {
            positionName += "  " + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card_.footballerPosition3);
        }

        position1Name_.text = positionName;

        // English uses its own ability text sprite set; every other language uses the default set.
        if (CMM.current.useSystemLanguage == SystemLanguage.English)
        {
            FIFAAbility_.sprite =
                CMM.current.ui.createSprite<PRIVORANewDrawCardTextImageEn>(showFIFAAbility); //位置图片根据位置ID创建图片
        }
        else
        {
            FIFAAbility_.sprite =
                CMM.current.ui.createSprite<PRIVORANewDrawCardTextImage>(showFIFAAbility); //位置图片根据位置ID创建图片
        }

        countryImg_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(card_.country.resId); //国家图片根据国家id创建
        countryName_.text = card_.country.country; //国家文字

        // A state of 0 hides the star icon; state 1 uses stateIcons_[0].
        starState_.gameObject.SetActive(card_.state > 0);
        if (card_.state > 0)
        {
            starState_.sprite = stateIcons_[card_.state - 1];
        }
        // Shows newAbilityValue times 7; a value of 12 displays 84.
        abilityValue_.text = (card_.newAbilityValue * 7).ToString(); //能力值
        QualifyAddCard[] linqCard = PRIVORAEntityFactory.createBySource<QualifyAddCard>()
            .Where(a => a.cardId == card_.id).ToArray();
        // Only the first matching price is used. If none matches, costValue_ keeps whatever text
        // it already had.
        if (linqCard.Length != 0)
        {
            costValue_.text = linqCard[0].cardPrice.ToString();
        }

        // The number of child slots in skillItemContent_ sets how many skills are read. Slot i
        // reads the card field named "skillId" plus i+1, so three children read skillId1 to
        // skillId3.
        int length = skillItemContent_.childCount;
        for (int i = 0; i < length; i++)
        {
            int skillIndex = i + 1;
            int skillId = card.getValue<int>("skillId" + skillIndex);
            int remark = 10;
            var skillItem = skillItemContent_.GetChild(i).GetComponent<PRIVORASkillItem>();
            skillItem.loadData(card, skillId, remark, skillIndex, false);
            skillItem.loadMome(skillId);
        }

        // The previous polygon board is closed before a new one is created, so attributeObj_ holds
        // only one at a time.
        if (privoRaAttributePolygonBoard_ != null)
        {
            privoRaAttributePolygonBoard_.transform.PRIVORAClose(true);
        }

        privoRaAttributePolygonBoard_ = CMM.current.ui.show<PRIVORAAttributePolygonBoard>("Prefabs/UI/Lineup/", attributeObj_.transform);
        privoRaAttributePolygonBoard_.loadData(card, null, -1); //传入null时 会显示默认的 6边形右边的数值
        privoRaAttributePolygonBoard_.setBtnDetailPos();
        playerInfo_.text = card.memo;
        UpdateCardFetter(card.fetters);
    }
    #endregion

    #region loadData(DFCICoachSkill privoraCoachSkill)

    /// <summary>
    /// Shows a coach skill in the item detail block, with the quality badge visible. The badge
    /// sprite is the quality sprite id plus 100, for example quality 2 uses 2 and 102.
    /// </summary>
    [IDTag(2)]
    public void loadData(PRIVORACardSkill coachSkill,PRIVORACardAllItem cardAllItem)
    {
        coachSkill_ = coachSkill;
        cardAllItem_.selectItem(false);
        cardAllItem_ = cardAllItem;
        cardAllItem_.selectItem(true);
        cardInfo_.SetActive(false);
        itemInfo_.SetActive(true);
        propCardImage_.gameObject.SetActive(false);
        qualityBadge_.transform.parent.gameObject.SetActive(true);
        itemQualityAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", coachSkill.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", coachSkill.coachResId);
        qualityBadge_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", coachSkill.qualityId + 100);
        itemNameText_.text = coachSkill.name;
        //道具说明
        itemAttributeText_.text = coachSkill.memo;
        itemMenoText_.text = "";
    }
    #endregion

    /// <summary>
    /// Does nothing while bonds are closed, not even clearing old entries. Otherwise it closes any
    /// open tip, clears fetterTransform and adds one 250 by 30 entry per bond. Null or empty input
    /// just leaves the area empty.
    /// </summary>
    public void UpdateCardFetter(PRIVORACardFetter[] fetters)
    {
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            return;
        }

        CloseSmallTipBoard();
        UIDFCExtend.PRIVORARemoveAllChildren(fetterTransform);
        if (fetters == null || fetters.Length == 0)
        {
            return;
        }

        int length = fetters.Length;


        for (int i = 0; i < length; i++)
        {
            CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", fetterTransform)
                .LoadData(fetters[i], transform, new Vector2(250f, 30f),
                    DFCGM.current.PRIVORAPlayerClub.fetterOpen, true); // 新建对象
        }
    }


    /// <summary>
    /// Closes the first PRIVORASmallTipBoard found under this panel, if there is one, so a tip from
    /// the previous card does not stay on screen.
    /// </summary>
    private void CloseSmallTipBoard()
    {
        PRIVORASmallTipBoard privoRaSmallTipBoard = transform.GetComponentInChildren<PRIVORASmallTipBoard>();
        if (privoRaSmallTipBoard != null)
        {
            privoRaSmallTipBoard.transform.PRIVORAClose(true);
        }
    }

    #region timer 方法
    private bool b_isItemClick_;
    public void setIsItemButtonClick(bool isClick)
    {
        b_isItemClick_ = isClick;
    }

    //当tab发生变化，timercancel
    protected override void OnTabClick(PRIVORATabButton tabBtn)
    {
        isSearch_ = false;
        DFCICardAllData data = tabBtn as DFCICardAllData;
        //当前标签为选中状态时点击无响应
        if (data != null && data != data_)
        {
            data_ = data;
            // data_ was just assigned a non-null value, so selectedTab always comes from showSelect here.
            // It indexes btnSelects_ and must be within its length.
            selectedTab = data_ == null? 0 : data_.showSelect();
            typeTxt_.text = data_.showSelectName();

            // Awake normally sets lastBtnSelect_; this fallback makes the deactivate step below
            // safe even if it is still null.
            if (lastBtnSelect_ == null)
            {
                lastBtnSelect_ = btnSelects_[selectedTab];
            }

            lastBtnSelect_.SetActive(false);
            lastBtnSelect_ = btnSelects_[selectedTab];
            lastBtnSelect_.SetActive(true);
            if (reloadAllItems_ != null)
            {
                StopCoroutine(reloadAllItems_);
            }
            reloadAllItems_ = loadAllItems();
            StartCoroutine(reloadAllItems_);
            b_isItemClick_ = true;
        }
    }
    #endregion

    #region 筛选方法

    private void selectToggleClick()
    {
        selectToggle(true);
    }

    /// <summary>
    /// The toggle menu and its background are always shown or hidden together.
    /// </summary>
    void selectToggle(bool show)
    {
        togglesBG_.gameObject.SetActive(show);
        selectToggleBG_.SetActive(show);
    }

    private bool isSearch_;
    private PRIVORACardScreeType type_;

    /// <summary>
    /// Rejects empty input with a 1.5-second message. Otherwise it turns on the search filter with
    /// the selected field and reloads. The filter only affects the card channel.
    /// </summary>
    private void SearchClick()
    {
        if (searchInput_.text == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未输入筛选关键词！"), 1.5f); //not input
            return;
        }

        isSearch_ = true;
        // The toggle index is cast straight to PRIVORACardScreeType, so the toggle order must match
        // the enum order.
        type_ = (PRIVORACardScreeType) toggles_.GetToggleIndex();
        if (reloadAllItems_ != null)
        {
            StopCoroutine(reloadAllItems_);
        }

        reloadAllItems_ = loadAllItems();
        StartCoroutine(reloadAllItems_);
        b_isItemClick_ = true;
    }

    /// <summary>
    /// Closes the filter menu and sets the input placeholder and menu label to match the selected
    /// search field; the search itself runs only on the next SearchClick.
    /// </summary>
    public void SetPlaceTxt()
    {
        selectToggle(false);
        switch ((PRIVORACardScreeType) toggles_.GetToggleIndex())
        {
            case PRIVORACardScreeType.Name:
                placeTxt_.text = DFCI.DFClocalize("名字关键词输入...");
                selectToggleText_.text = DFCI.DFClocalize("名字");
                break;
            case PRIVORACardScreeType.Country:
                placeTxt_.text = DFCI.DFClocalize("国家关键词输入...");
                selectToggleText_.text = DFCI.DFClocalize("国家");
                break;
            case PRIVORACardScreeType.Club:
                placeTxt_.text = DFCI.DFClocalize("俱乐部关键词输入...");
                selectToggleText_.text = DFCI.DFClocalize("俱乐部");
                break;
            case PRIVORACardScreeType.Postion:
                placeTxt_.text = DFCI.DFClocalize("位置关键词输入...");
                selectToggleText_.text = DFCI.DFClocalize("位置");
                break;
        }
    }

    #endregion

    /// <summary>
    /// Plays the button sound, then opens the star card exchange board.
    /// </summary>
    private void starCardButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAStarCardBorad>("Prefabs/UI/Lineup/");
    }
    #endregion
}
