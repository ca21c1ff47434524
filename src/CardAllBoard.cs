/*
 * Shows a scrollable catalogue of player cards beside a detail pane for the selected card, and
 * runs the buy-back, special-item and claim-all actions for it. Start, tab clicks, searches and
 * refreshes all restart the loadAllItems coroutine. It builds the filtered card list, updates the
 * owned/total counter and the award strip, then hands the list to UIWarpContent. Initializing list
 * item 0 calls loadData, which fills the detail pane and decides which action buttons to show.
 * loadData ends by switching to the skill sub-board; the other three buttons swap sub-boards for
 * the same card_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SuperScrollView;
using UniLinq;
using GFDataCenter;

public class CardAllBoard:CCTabs {

    [SerializeField] protected Image cardBgImg_;
    [SerializeField] protected Image cardBgCellImg_;
    [SerializeField] protected Text ballerName_;
    [SerializeField] protected Image avatarImg_;
    [SerializeField] protected Image positionImg_;
    [SerializeField] protected Text position1Name_;
    [SerializeField] protected Image FIFAAbility_;
    [SerializeField] protected Image countryImg_;
    [SerializeField] protected Text countryName_;
    [SerializeField] protected Text clubName_;
    [SerializeField] protected Text levelValue_;
    [SerializeField] protected Text abilityValue_;
    [SerializeField] protected Text notOpenText_;
    [SerializeField] protected Button detailButton_;
    [SerializeField] protected Button modelButton_;
    [SerializeField] protected Button skillButton_;
    [SerializeField] protected Button introduceButton_;
    [SerializeField] protected Button getAllButton_;
    [SerializeField] protected Button regainButton_;
    [SerializeField] protected Button gainButton_;
    [SerializeField] protected RectTransform conten_;
    [SerializeField] protected RectTransform board_;
    [SerializeField] protected Text haveText_;
    [SerializeField] protected CardAllAward cardAllAward_;
    [SerializeField] protected Image composeBallerImage_;
    [SerializeField] protected Image composeYear_;
    /// <summary>
    /// Source of the current tab's list and counts; while null the default list is built from
    /// allCards_.
    /// </summary>
    ICardAllData data_;
    Card card_;
    BalerInfoBoardBase currentBoard_;
    BallerInfoAttributeBoard ballerInfoAttributeBoard_;
    BallerInfoFetterBoard ballerInfoFetterBoard_;
    BallerInfoIntroduceBoard ballerInfoIntroduceBoard_;
    BallerSkillBoard ballerSkillBoard_;
    [SerializeField]protected Button [] kaZuButton_;
    [SerializeField]protected GameObject  kazuObject;
    /// <summary>
    /// Full card table, taken from the player club in Start or, if that is null, created from the
    /// factory in loadAllItems.
    /// </summary>
    Card [] allCards_;
    int allCardsWithoutLimitCount_=0;
    /// <summary>
    /// Handle of the running loadAllItems coroutine, so every reload can stop the previous one
    /// before starting a new one.
    /// </summary>
    IEnumerator reloadAllItems_;
    [SerializeField]protected Scrollbar scrollbar_;
    [SerializeField]protected GameObject sreenPanle_;
    [SerializeField]protected ToggleGroupController toggles_;
    [SerializeField] protected Button searchButton_;
    [SerializeField] protected InputField searchInput_;
    [SerializeField] protected Text placeTxt_;

    string[] unShowTeamCardIds;
    string[] unShowCardIds;
    UIWarpContent warpContent;
    /// <summary>
    /// The sorted and possibly search-filtered array the scroll view indexes into; onInitializeItem
    /// reads it by dataIndex.
    /// </summary>
    Card[] allCardsWithoutLimit;
    /// <summary>
    /// Set by loadData and read later by regainButton_Click to look up the buy-back price, so it
    /// always refers to the last card loaded.
    /// </summary>
    int showFIFAAbility;
    /// <summary>
    /// Guards against opening a second buy-back confirmation; cancel, failed funds checks and
    /// success reset it.
    /// </summary>
    bool buttonIsClicked=false;
    int costDiamond;
    int costSuiPian;
    /// <summary>
    /// When true, the next skillButton_click reloads the skill board even if it is already the
    /// current board.
    /// </summary>
    bool b_isItemClick_=false;
    bool isSearch_ = false;
    CardScreeType type_;

    /// <summary>
    /// Creates the four detail sub-boards under board_ and hides them all, so currentBoard_ starts
    /// null and the first skillButton_click always loads.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        ballerSkillBoard_=CMM.current.ui.show<BallerSkillBoard>(board_);
        ballerInfoFetterBoard_=CMM.current.ui.show<BallerInfoFetterBoard>(board_);
        ballerInfoFetterBoard_.setFlagOfIsFetter(false);
        ballerInfoIntroduceBoard_=CMM.current.ui.show<BallerInfoIntroduceBoard>(board_);
        ballerInfoAttributeBoard_=CMM.current.ui.show<BallerInfoAttributeBoard>(board_);
        ballerInfoAttributeBoard_.loadCardAllState();
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        regainButton_.gameObject.SetActive(false);
        gainButton_.gameObject.SetActive(false);
        searchButton_.onClick.AddListener(SearchClick);
        toggles_.reFresh(0,0);
    }

    void Start() {
        detailButton_.onClick.AddListener(detailButton_click);
        modelButton_.onClick.AddListener(fetterButton_click);
        skillButton_.onClick.AddListener(skillButton_click);
        introduceButton_.onClick.AddListener(introduceButton_click);
        getAllButton_.onClick.AddListener(getAllButton_Click);
        getAllButton_.gameObject.SetActive(GM.current.playerClub.allCardsRedPoint);
        regainButton_.onClick.AddListener(regainButton_Click);
        gainButton_.onClick.AddListener(gainButton_Click);
        // If this is null, loadAllItems falls back to the factory-created card list.
        allCards_=GM.current.playerClub.allCards;
        IESetBtnActive();
    }

    /// <summary>
    /// Hides the kaZu buttons listed in unShowTeamCardIds, then starts the list load.
    /// </summary>
    void IESetBtnActive(){
        if(GM.current.playerClub.unShowTeamCardIds!=null){
            for (int i = 0; i < GM.current.playerClub.unShowTeamCardIds.Length; i++){
                // Ids are 1-based strings: an id of "3" hides kaZuButton_[2].
                kaZuButton_[System.Convert.ToInt32(GM.current.playerClub.unShowTeamCardIds[i])-1].gameObject.SetActive(false);
            }
        }
        kazuObject.transform.localScale=new Vector3(1,1,1);
        if (reloadAllItems_ != null) {
            StopCoroutine(reloadAllItems_);
        }
        reloadAllItems_ = loadAllItems();
        StartCoroutine(reloadAllItems_);
    }

    /// <summary>
    /// Rebuilds the list from allCards_ or from data_, applies any active search, updates the
    /// counter and award strip, and then initializes the scroll view.
    /// </summary>
    IEnumerator loadAllItems() {
        notOpenText_.gameObject.SetActive(false);
        conten_.CCRemoveAllChildren();
        // Callers set b_isItemClick_ right after StartCoroutine returns. Because this yield comes
        // first, that flag is already set when item 0 calls loadData.
        yield return new WaitForEndOfFrame();
        if (allCards_ == null) {
            allCards_=CCEntityFactory.createBySource<Card>();
        }
        // Counts only cards with displayLevelLimit 1 and an id below rentIdAdds; this count feeds
        // the default award strip.
        allCardsWithoutLimitCount_=allCards_.Where(a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds).ToArray().Length;
        // Default order puts owned cards first, then cards without the all-star red point, then
        // higher FIFAAbility. A tab's data_ supplies its own array instead.
        allCardsWithoutLimit = data_ == null ? allCards_.Where (a => a.displayLevelLimit == 1 && a.id < GM.current.playerClub.rentIdAdds).OrderByDescending(a => a.isGotCard).ThenByDescending (a => !a.isAllStarRedPoint).ThenByDescending (a => a.FIFAAbility).ToArray () : data_.getCards ();
        // Search narrows only the displayed array with a case-sensitive substring match on the
        // chosen field; the counter below ignores it.
        if (isSearch_) {
            string str = searchInput_.text;
            switch (type_) {
                case CardScreeType.Name:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => a.name.Contains(str)).ToArray();
                    break;
                case CardScreeType.Country:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => a.country.country.Contains(str)).ToArray();
                    break;
                case CardScreeType.Club:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => a.club.footballerClub.Contains(str)).ToArray();
                    break;
                case CardScreeType.Postion:
                    allCardsWithoutLimit = allCardsWithoutLimit.Where(a => a.allPostionName.Contains(str)).ToArray();
                    break;
            }

        }
        // Default total counts every card whose displayLevelLimit is not 999, which is a different
        // set from the displayed one.
        int allCount = data_ == null ? allCards_.Where (a => a.displayLevelLimit != 999).ToArray ().Length : data_.allCardsLength();
        int haveCount = data_ == null ? GM.current.playerClub.totalCards.Length : data_.currentCardsLength();
        haveText_.text = string.Format(l.localize("全明星（已拥有{0}/{1}）"),haveCount,allCount);
        if (data_ == null || data_.currentComposeId() == ComposeEnum.None) {
            cardAllAward_.loadData (allCardsWithoutLimitCount_, ComposeEnum.None);
        } else {
            cardAllAward_.loadData (allCards_, data_.currentComposeId());
        }

        // An empty tab shows the not-open text and stops here, leaving the content cleared and the
        // scroll view untouched.
        if (data_ != null && data_.allCardsLength() == 0) {
            notOpenText_.gameObject.SetActive (true);
            yield break;
        }

        scrollbar_.value = 1;
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent> ();
        warpContent.onInitializeItem = onInitializeItem;
        // Item count is the filtered length; each visible item is filled through onInitializeItem.
        warpContent.Init (allCardsWithoutLimit.Length);
    }

    /// <summary>
    /// Fills one recycled list item. The detail pane is refreshed from here only when the item at
    /// index 0 is initialized.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex){     
        var cardAllItem_ = go.transform.GetComponent<CardAllItem> ();
        cardAllItem_.loadData (allCardsWithoutLimit[dataIndex]);
        cardAllItem_.parentBoard_ = this.gameObject;

        if (dataIndex == 0) {
            loadData (allCardsWithoutLimit [dataIndex]);
        }
    }

    /// <summary>
    /// Fills the detail pane for card, shows the regain or gain button when the card qualifies, and
    /// finally shows the skill sub-board.
    /// </summary>
    public void loadData ( Card card ) {
        card_=card;
        ballerName_.text=card_.name;
        avatarImg_.sprite=CMM.current.ui.createSprite<CardNew>(card.resId); 
        // The first ability value, taken with flag true, only picks the background sprites; it is
        // recomputed with false further down.
        showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, true);
        if(card_.composeId==0){
            // Cell background is offset by 100: ability 5 gives sprites 5 and 105.
            cardBgImg_.sprite=CMM.current.ui.createSprite<CardColor>(showFIFAAbility);
            cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility + 100);
            composeBallerImage_.gameObject.SetActive(false);
        } else{
            // Compose cards shift the colour by 10: ability 5 gives sprites 15 and 115, plus the
            // compose badge.
            int color=10+showFIFAAbility;
            cardBgImg_.sprite=CMM.current.ui.createSprite<CardColor>(color);
            cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(color + 100);
            composeBallerImage_.sprite = CMM.current.ui.createSprite<ComposeBallerImage>(card_.composeId);
            composeBallerImage_.gameObject.SetActive(true);
        } 
        if(card_.composeYear!=0){
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
            composeYear_.gameObject.SetActive(true);
        } else{
            composeYear_.gameObject.SetActive(false);
        }

        positionImg_.sprite=CMM.current.ui.createSprite<CardPostion>((int)card_.footballerPosition1.mini());
        string positionName = GM.current.playerClub.getCardPosChName(card_.footballerPosition1);
        // Second and third positions are appended, separated by two spaces, only when nonzero.
        if ((int)card_.footballerPosition2 != 0) {
            positionName = positionName + "  " + GM.current.playerClub.getCardPosChName(card_.footballerPosition2);
        }
        if ((int)card_.footballerPosition3 != 0) {
            positionName = positionName + "  " + GM.current.playerClub.getCardPosChName(card_.footballerPosition3);
        }
        position1Name_.text=positionName;
        // This value drives the ability image, the regain and gain checks, and the buy-back price
        // lookup.
        showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_,false);
        FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(showFIFAAbility);
        countryImg_.sprite=CMM.current.ui.createSprite<CardCountry>(card_.country.resId);
        countryName_.text=card_.country.country;
        clubName_.text=card_.club.footballerClub;
        // Displayed ability is scaled by 7: a newAbilityValue of 12 shows "84".
        abilityValue_.text=(card_.newAbilityValue*7).ToString();
        bool hasInTotalCards = false;
        bool hasInCards = false;

        // hasInCards means the card is in the current squad list; hasInTotalCards means its id
        // appears in totalCards, keyed by cardId.
        for (int j = 0; j < GM.current.playerClub.cards.Length; j++) {
            if (card_.id == GM.current.playerClub.cards [j].id) {
                hasInCards=true;
                break;
            }
        }

        for (int i = 0; i < GM.current.playerClub.totalCards.Length; i++) {
            if (card_.id == GM.current.playerClub.totalCards [i].cardId) {
                hasInTotalCards=true;
                break;
            }
        }

        // Buy-back is offered for cards with ability above 3 that appear in totalCards but not in
        // the current list.
        if (showFIFAAbility > 3 && hasInTotalCards && !hasInCards) {
            regainButton_.gameObject.SetActive (true);
        } else {
            regainButton_.gameObject.SetActive (false);
        }

        gainButton_.gameObject.SetActive (false);
        // Gain is offered only for cards not in totalCards, and only if the player holds at least
        // one consume item from a matching buyCardBySpecialItem row.
        if (!hasInTotalCards) {
            buyCardBySpecialItem[] buyCardBySpecialItemArray = CCEntityFactory.createBySource<buyCardBySpecialItem>()
            .Where (a => {
                // A row matches when its qualitys include the ability, its composeIds include the
                // card's composeId, and isConstains accepts the card id.
                return a.qualitys.Contains (showFIFAAbility) && a.composeIds.Contains (card_.composeId) && a.isConstains (card_.id);
            }).OrderBy (a => a.priorityLevel).ToArray ();

            // Priority order only affects which item is checked first; finding any held item with
            // number above 0 is enough to show the button.
            if (buyCardBySpecialItemArray != null && buyCardBySpecialItemArray.Length > 0) {
                for (int i = 0; i < buyCardBySpecialItemArray.Length; i++) {
                    Item item = GM.current.playerClub.getSpecificItem (ClassType.ConsumeItem, buyCardBySpecialItemArray [i].id);
                    if (item != null && item.number > 0) {
                        gainButton_.gameObject.SetActive (true);
                        break;
                    }
                }
            }

        }
        // Every card load ends on the skill sub-board.
        skillButton_click();
    }

    /// <summary>
    /// Each tab handler returns early if its board is already current. Otherwise it hides the
    /// others, loads card_ into its own board, and marks its button by hiding its image and turning
    /// its text black.
    /// </summary>
    void detailButton_click() {
        if(currentBoard_==ballerInfoAttributeBoard_){
            return;
        }
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoAttributeBoard_.gameObject.SetActive(true);
        ballerInfoAttributeBoard_.loadData(card_);
        currentBoard_=ballerInfoAttributeBoard_;
        skillButton_.GetComponent<Image>().enabled = true;
        modelButton_.transform.GetComponent<Image>().enabled = true;
        detailButton_.transform.GetComponent<Image>().enabled = false;
        introduceButton_.transform.GetComponent<Image>().enabled = true;
        skillButton_.GetComponentInChildren<Text>().color = Color.white;
        modelButton_.GetComponentInChildren<Text>().color = Color.white;
        detailButton_.GetComponentInChildren<Text>().color = Color.black;
        introduceButton_.GetComponentInChildren<Text>().color = Color.white;
    }

    /// <summary>
    /// Looks up the buy-back price for the current quality and asks for confirmation. The purchase
    /// itself runs in regain only after confirm.
    /// </summary>
    void regainButton_Click(){
        if(buttonIsClicked){
            return;
        }
        buttonIsClicked=true;
        //显示价格确认框
        buyBackCard[] buyBackCardTemp =  CCEntityFactory.createBySource<buyBackCard>().Where(a => { return a.quality == showFIFAAbility; }).ToArray();
        costDiamond = buyBackCardTemp[0].diamond;
        costSuiPian = buyBackCardTemp[0].wanNeng;

        string str = string.Format(l.localize("确定用{0} <sprite=Currency/Currency5 size=25/>  和{1}万能碎片\n赎回<color=red>{2}</color>吗?"), costDiamond, costSuiPian, card_.name);
        ConfirmBoard confirmBoard = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",str,"");
        confirmBoard.OnConfirm =()=> {
            StartCoroutine(regain());
        };
        confirmBoard.OnCancel =()=> {
            buttonIsClicked=false;
        };
    }

    /// <summary>
    /// Checks diamonds and then the universal fragment stock against the quoted costs. If both
    /// suffice, it sends the buy-back request, applies the result to memory and shows the returned
    /// items.
    /// </summary>
    IEnumerator regain(){
        if(costDiamond  > GM.current.playerClub.diamond){
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond,"钻石不足！前往充值？");
            buttonIsClicked=false;
            yield break;
        }
        Item[] items=GM.current.playerClub.items.Where(a => {
            return a.type == ClassType.CardSoulStone && a.id == 99999;
        }).ToArray();
        // An empty match counts as having no fragments.
        if(items.Length==0 || (items.Length>0 && costSuiPian  > items[0].number)){
            CMM.current.ui.showSingletonMessage(l.localize("万能碎片不足!"));
            buttonIsClicked=false;
            yield break;
        }
        buyBackCardWrapper buyBackCardWrapper_=new buyBackCardWrapper();
        buyBackCardWrapper_.cardId=card_.id;
        yield return StartCoroutine(buyBackCardWrapper_.sync());
        // On a server error the coroutine stops here without touching local state.
        if(buyBackCardWrapper_.hasServerError){
            yield break;
        }
        buyBackCardWrapper_.syncToMemory();
        CMM.current.ui.showSingletonMessage(l.localize("赎回成功!"));
        regainButton_.gameObject.SetActive(false);
        buttonIsClicked=false;
        CommonConfirmBoard commonConfirmBoard=CMM.current.ui.show<CommonConfirmBoard>();
        StartCoroutine(commonConfirmBoard.loadData(buyBackCardWrapper_.itemGroup));
    }

    /// <summary>
    /// Passes this board along with the card so the opened board can refer back to it.
    /// </summary>
    void gainButton_Click(){
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<BuyCardBySpecialItemBoard>().LoadData(card_, this);
    }

    /// <summary>
    /// Hides the gain button, shows the get-all button and reloads the list, stopping any load
    /// still in progress.
    /// </summary>
    public void gainBackRefresh(){
        gainButton_.gameObject.SetActive(false);
        getAllButton_.gameObject.SetActive(true);
        if (reloadAllItems_ != null) {
            StopCoroutine(reloadAllItems_);
        }
        reloadAllItems_ = loadAllItems();
        StartCoroutine(reloadAllItems_);
    }

    /// <summary>
    /// Only calls the server while the all-cards red point is set; otherwise it shows a message.
    /// </summary>
    void getAllButton_Click(){
        if(GM.current.playerClub.allCardsRedPoint){
            StartCoroutine(getAll());
        }else{
            CMM.current.ui.showSingletonMessage(l.localize("未获得新球员"));
        }
    }
    /// <summary>
    /// Claims all pending card awards and shows them. It then reloads the list, hides the button
    /// and clears the red point locally.
    /// </summary>
    IEnumerator getAll(){
        GetAllLightCardAwardWrapper getAllLightCardAwardWrapper_= new GetAllLightCardAwardWrapper();
        yield return StartCoroutine(getAllLightCardAwardWrapper_.sync());
        if(getAllLightCardAwardWrapper_.hasServerError){
            yield break;
        }

        getAllLightCardAwardWrapper_.syncToMemory();
        CommonConfirmBoard commonConfirmBoard=CMM.current.ui.show<CommonConfirmBoard>();
        StartCoroutine(commonConfirmBoard.loadData(getAllLightCardAwardWrapper_.itemGroupStr));
        if (reloadAllItems_ != null) {
            StopCoroutine(reloadAllItems_);
        }
        reloadAllItems_ = loadAllItems();
        getAllButton_.gameObject.SetActive(false);
        StartCoroutine(reloadAllItems_);
        GM.current.playerClub.allCardsRedPoint=false;
        yield return null;
    }

    void introduceButton_click(){
        if(currentBoard_==ballerInfoIntroduceBoard_){
            return;
        }
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(true);
        ballerInfoIntroduceBoard_.loadData(card_);
        currentBoard_=ballerInfoIntroduceBoard_;
        skillButton_.GetComponent<Image>().enabled = true;
        modelButton_.transform.GetComponent<Image>().enabled = true;
        detailButton_.transform.GetComponent<Image>().enabled = true;
        introduceButton_.transform.GetComponent<Image>().enabled = false;
        skillButton_.GetComponentInChildren<Text>().color = Color.white;
        modelButton_.GetComponentInChildren<Text>().color = Color.white;
        detailButton_.GetComponentInChildren<Text>().color = Color.white;
        introduceButton_.GetComponentInChildren<Text>().color = Color.black;

    }

    void fetterButton_click() {
        if(currentBoard_==ballerInfoFetterBoard_){
            return;
        }
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoFetterBoard_.gameObject.SetActive(true);
        ballerInfoFetterBoard_.loadData(card_);
        currentBoard_=ballerInfoFetterBoard_;
        skillButton_.GetComponent<Image>().enabled = true;
        modelButton_.transform.GetComponent<Image>().enabled = false;
        detailButton_.transform.GetComponent<Image>().enabled = true;
        introduceButton_.transform.GetComponent<Image>().enabled = true;
        skillButton_.GetComponentInChildren<Text>().color = Color.white;
        modelButton_.GetComponentInChildren<Text>().color = Color.black;
        detailButton_.GetComponentInChildren<Text>().color = Color.white;
        introduceButton_.GetComponentInChildren<Text>().color = Color.white;
    }

    /// <summary>
    /// Unlike the other tabs, this one reloads the skill board even when it is already current if
    /// b_isItemClick_ is set, and clears that flag afterwards.
    /// </summary>
    void skillButton_click() {
        if(currentBoard_==ballerSkillBoard_&& ballerSkillBoard_!=null && !b_isItemClick_){
            return;
        }
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(true);
        ballerSkillBoard_.loadData(card_);
        currentBoard_=ballerSkillBoard_;
        skillButton_.GetComponent<Image>().enabled = false;
        modelButton_.transform.GetComponent<Image>().enabled = true;
        detailButton_.transform.GetComponent<Image>().enabled = true;
        introduceButton_.transform.GetComponent<Image>().enabled = true;
        skillButton_.GetComponentInChildren<Text>().color = Color.black;
        modelButton_.GetComponentInChildren<Text>().color = Color.white;
        detailButton_.GetComponentInChildren<Text>().color = Color.white;
        introduceButton_.GetComponentInChildren<Text>().color = Color.white;
        b_isItemClick_=false;
    }

    /// <summary>
    /// Lets callers force the next skillButton_click to reload the skill board for a newly loaded
    /// card.
    /// </summary>
    public void setIsItemButtonClick(bool isClick){
        b_isItemClick_=isClick;
    }

    /// <summary>
    /// Matches the get-all button's visibility to the club's red-point flag.
    /// </summary>
    public void refreshGetAllButton(){
        getAllButton_.gameObject.SetActive(GM.current.playerClub.allCardsRedPoint);
    }

    /// <summary>
    /// Every tab click clears the search. The list reloads only when the tab carries ICardAllData
    /// different from the current data_.
    /// </summary>
    protected override void OnTabClick(CCTabButton tabBtn) {
        base.OnTabClick(tabBtn);
        isSearch_ = false;
        refreshGetAllButton();
        ICardAllData data = tabBtn as ICardAllData;
        if (data != null && data != data_) {
            data_ = data;
            if (reloadAllItems_ != null) {
                StopCoroutine(reloadAllItems_);
            }
            reloadAllItems_ = loadAllItems();
            StartCoroutine(reloadAllItems_);
            // Set so that loadData for the new first card reloads the skill board instead of
            // returning early.
            b_isItemClick_=true;
        }
    }

    /// <summary>
    /// Rejects empty input. Otherwise it turns search on with the field picked by the toggle group
    /// and reloads the list.
    /// </summary>
    private void SearchClick()
    {
        if (searchInput_.text == "")
        {
            CMM.current.ui.showSingletonMessage("未输入筛选关键词！");
            return;
        }
        isSearch_ = true;
        // The toggle index is cast straight to CardScreeType, so the toggle order must match the
        // enum order.
        type_ = (CardScreeType)toggles_.GetToggleIndex();
        if (reloadAllItems_ != null)
        {
            StopCoroutine(reloadAllItems_);
        }
        reloadAllItems_ = loadAllItems();
        StartCoroutine(reloadAllItems_);
        b_isItemClick_ = true;
    }

    /// <summary>
    /// Sets the input placeholder to a prompt for the field picked by the current toggle.
    /// </summary>
    public void SetPlaceTxt()
    {
        switch ((CardScreeType)toggles_.GetToggleIndex())
        {
            case CardScreeType.Name:
                placeTxt_.text = "名字关键词输入...";
                break;
            case CardScreeType.Country:
                placeTxt_.text = "国家关键词输入...";
                break;
            case CardScreeType.Club:
                placeTxt_.text = "俱乐部关键词输入...";
                break;
            case CardScreeType.Postion:
                placeTxt_.text = "位置关键词输入...";
                break;
        }
    }
}
