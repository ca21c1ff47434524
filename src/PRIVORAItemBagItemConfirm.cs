/*
 * Drives a confirmation panel for giving up one inventory item: selling it for its price,
 * converting soul stones or fetter level-up pieces at a conversion rate, or decomposing core game
 * props and skill books. loadData fills the texts and images, sets maxNumber_, and then calls
 * maxClick, so the panel opens with the full count chosen. The up, down and max buttons change
 * sellNumber_, and changeNumber redraws the count and total for the current type. The sell button
 * picks one of four coroutines by item type. Each coroutine sends a server request through a
 * wrapper and commits it to memory only when there is no server error, then closes or destroys the
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Holds the item being confirmed, the count limits and one click guard per action coroutine, so
/// each action blocks only its own repeated taps.
/// </summary>
public class PRIVORAItemBagItemConfirm : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text SellNumberText_;
    [SerializeField]
    protected Text userHaveNumberText_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text receiveMoneyText_;
    [SerializeField]
    protected Text itemPriceText_;
    [SerializeField]
    protected Button sellButton_;
    [SerializeField]
    protected Button upButton_;
    [SerializeField]
    protected Button downButton_;
    [SerializeField]
    protected Button maxButton_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image propCardImage_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected GameObject jinbiFx_;
    //对换信息
    [SerializeField]
    protected GameObject exchangeInfo_;
    /// <summary>
    /// Plain sales and decomposition show this and hide exchangeInfo_; soul stones and fetter
    /// pieces do the reverse. Every path in loadData leaves exactly one of the two visible.
    /// </summary>
    [SerializeField]
    protected GameObject sellInfo_;
    [SerializeField]
    protected Text sellText_;
    [SerializeField]
    protected Text receiveExchangeText_;
    [SerializeField]
    protected Text exchangeTotalText_;
    [SerializeField]
    protected GameObject exchangeSingleInfo_;
    [SerializeField]
    protected GameObject sellSingleInfo_;
    [SerializeField]
    protected Text numberInfoDescribe_;
    
    public Transform boardParent;

    protected PRIVORAItem item_;
    /// <summary>
    /// loadData uses indices 0 to 4: it shows 0 and 1 for soul stones and 2 and 3 for fetter
    /// pieces, and for decomposition it sets the sprite of an Image under element 4. The array
    /// therefore needs at least five entries.
    /// </summary>
    [SerializeField]
    protected GameObject[] fetterImg;
    [SerializeField]
    protected Text conteText_;
    [SerializeField]
    protected Text conteTotalText_;
    /// <summary>
    /// Upper bound for sellNumber_. It starts as the owned count and drops by one when a
    /// rate-below-1 item has an odd count, so 7 owned gives 6.
    /// </summary>
    private int maxNumber_;
    /// <summary>
    /// Set only in the soul-stone and fetter branches of loadData. upClick and downClick also check
    /// the item type before they treat a value below 1 as pair counting.
    /// </summary>
    private float conversionRate_;
    /// <summary>
    /// Per-unit yield for decomposition; it is multiplied by sellNumber_ for the shown total.
    /// </summary>
    private int probability;
    /// <summary>
    /// This flag and the three that follow each guard one coroutine against a second start while
    /// its request is pending. They are cleared only after a server error; on success the panel
    /// goes away.
    /// </summary>
    private bool isClicked = false;
    private bool b_isOnExchangeClick = false;
    private bool b_isOnFetterDebirsExchangeClick = false;
    private bool upGrageCLick = false;
    private int sellNumber_ = 1;
    /// <summary>
    /// Wires the four buttons. The max button stays wired but is hidden here, and loadData calls
    /// maxClick directly.
    /// </summary>
    private void Awake()
    {
        // Init
        sellButton_.onClick.AddListener(sellClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        jinbiFx_.gameObject.SetActive(false);
        maxButton_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the layout to the plain-sale view before the type branches, which then override only
    /// what differs for their type.
    /// </summary>
    public void loadData(PRIVORAItem item)
    {
        propCardImage_.gameObject.SetActive(false);
        exchangeInfo_.SetActive(false);
        sellInfo_.SetActive(true);
        exchangeSingleInfo_.SetActive(false);
        sellSingleInfo_.SetActive(true);
        item_ = item;
        // The count starts at 1 here, but maxClick at the end of this method replaces it with
        // maxNumber_.
        sellNumber_ = 1;
        maxNumber_ = item.number;
        SellNumberText_.text = sellNumber_.ToString();
        userHaveNumberText_.text = item.number.ToString();
        itemPriceText_.text = item.price.ToString();
        itemNameText_.text = item.name;
        receiveMoneyText_.text = (item.price * sellNumber_).ToString();
        numberInfoDescribe_.text = "选择出售数量";
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();
        // Five debris-like types share this case, but only soul stones and fetter pieces get extra
        // setup inside it.
        switch (item.type)
        {
            case PRIVORAClassType.PRIVORAArmorDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORADesignScrollDebris:
            case PRIVORAClassType.PRIVORAFetterLevelUpDebris:
                if (item.type == PRIVORAClassType.PRIVORACardSoulStone)
                {
                    debirsAvatar_.gameObject.SetActive(true);
                    numberInfoDescribe_.text = "选择解约数量";
                    sellButton_.GetComponentInChildren<Text>().text = "解约";
                    // Builds a fresh entity from the type and id so the conversion-rate lookup
                    // uses its qualityId.
                    PRIVORAItem newItem = (PRIVORAItem)PRIVORAEntityFactory.create(item.type, item.id);
                    conversionRate_ = PRIVORAEntityFactory.create<PRIVORACardSoulStoneConversionRate>(newItem.qualityId).conversionRate;
                    // A rate below 1 means one unit yields less than one result, so units go in
                    // pairs: the count starts at 2 and an odd owned count is trimmed. With rate
                    // 0.5 and 5 owned, the max is 4 and the total at max is 4 × 0.5 = 2.
                    if (conversionRate_ < 1.0f)
                    {
                        sellNumber_ = 2;
                        SellNumberText_.text = sellNumber_.ToString();
                        if (item.number % 2 != 0)
                        {
                            maxNumber_ = item.number - 1;
                        }
                    }

                    exchangeInfo_.SetActive(true);
                    sellInfo_.SetActive(false);
                    exchangeSingleInfo_.SetActive(true);
                    sellSingleInfo_.SetActive(false);
                    receiveExchangeText_.text = conversionRate_.ToString();
                    exchangeTotalText_.text = (sellNumber_ * conversionRate_).ToString();
                    conteText_.text = "碎片单价:";
                    conteTotalText_.text = "获得万能碎片:";
                    fetterImg[0].SetActive(true);
                    fetterImg[1].SetActive(true);
                    fetterImg[2].SetActive(false);
                    fetterImg[3].SetActive(false);
                }
                else if (item.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
                {
                    propCardImage_.sprite = CMM.current.ui.createSprite<PRIVORAFetterLevelUpDebris>(item_.qualityId);
                    propCardImage_.gameObject.SetActive(true);
                    numberInfoDescribe_.text = "选择解约数量";
                    sellButton_.GetComponentInChildren<Text>().text = "解约";
                    // Fetter pieces look up their rate directly by item.qualityId, and the pairing
                    // rule below matches the soul-stone branch.
                    conversionRate_ = PRIVORAEntityFactory.create<PRIVORAFetterCardConversionRate>(item.qualityId).conversionRate;
                    if (conversionRate_ < 1.0f)
                    {
                        sellNumber_ = 2;
                        SellNumberText_.text = sellNumber_.ToString();
                        if (item.number % 2 != 0)
                        {
                            maxNumber_ = item.number - 1;
                        }
                    }

                    exchangeInfo_.SetActive(true);
                    sellInfo_.SetActive(false);
                    exchangeSingleInfo_.SetActive(true);
                    sellSingleInfo_.SetActive(false);
                    receiveExchangeText_.text = conversionRate_.ToString();
                    exchangeTotalText_.text = (sellNumber_ * conversionRate_).ToString();
                    conteText_.text = "默契卡单价:";
                    conteTotalText_.text = "获得万能默契卡:";
                    fetterImg[0].SetActive(false);
                    fetterImg[1].SetActive(false);
                    fetterImg[2].SetActive(true);
                    fetterImg[3].SetActive(true);
                }
                break;
            default:
                debirsAvatar_.gameObject.SetActive(false);
                propCardImage_.gameObject.SetActive(false);
                break;
        }

        // A core game prop whose goodsType is 10 shows the avatar of the card given by
        // transferCard instead of its own image, and the prop-card frame is shown.
        if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
        {
            PRIVORACoreGameProp PRIVORACoreGamePrcp = (PRIVORACoreGameProp)item;
            if(PRIVORACoreGamePrcp.goodsType ==10)
            { 
                PRIVORACard _privoraCard = PRIVORAEntityFactory.create<PRIVORACard>(PRIVORACoreGamePrcp.transferCard);
                itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, _privoraCard.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
        
        // Decomposition reuses the sell layout but hides sellSingleInfo_. Its total is probability
        // times count, so a probability of 3 with 4 chosen shows 12.
        if (item.type == PRIVORAClassType.PRIVORACoreGameProp || item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            exchangeInfo_.SetActive(false);
            sellInfo_.SetActive(true);
            exchangeSingleInfo_.SetActive(false);
            sellSingleInfo_.SetActive(false);
            numberInfoDescribe_.text = "选择分解数量";
            sellText_.text = "获得升级宝石:";
            sellButton_.GetComponentInChildren<Text>().text = "分解";
            fetterImg[4].GetComponentInChildren<Image>().sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORAConsumeItem, 700001);
            if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
            {
                PRIVORACoreGameProp core = (PRIVORACoreGameProp)item;
                probability = core.probability;
            }else if (item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
            {
                PRIVORACoreGameSkillBook book = (PRIVORACoreGameSkillBook)item;
                probability = book.probability;
            }
            receiveMoneyText_.text = string.Format("{0}", probability * sellNumber_);
        }
        // Applies the max count and refreshes the totals. It also plays the button sound, because
        // maxClick always does.
        maxClick();
    }

    /// <summary>
    /// Rewrites the count and the total using the same three type groups that loadData laid out, so
    /// it depends on item_, conversionRate_ and probability having been set there.
    /// </summary>
    private void changeNumber()
    {
        if (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            SellNumberText_.text = sellNumber_.ToString();
            receiveExchangeText_.text = conversionRate_.ToString();
            exchangeTotalText_.text = (sellNumber_ * conversionRate_).ToString();
        }else if (item_.type == PRIVORAClassType.PRIVORACoreGameProp || item_.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            // For example, a probability of 5 with 3 chosen shows 15.
            receiveMoneyText_.text = string.Format("{0}", probability * sellNumber_);
            SellNumberText_.text = sellNumber_.ToString();
        }
        else
        {
            SellNumberText_.text = sellNumber_.ToString();
            receiveMoneyText_.text = (item_.price * sellNumber_).ToString();
        }
        
    }

    /// <summary>
    /// Dispatches by item_.type: soul stones and fetter pieces go to their conversion requests,
    /// core props and skill books go to decomposition, and every other type goes to OnSell.
    /// </summary>
    protected void sellClick()
    {
       if(item_.type == PRIVORAClassType.PRIVORACardSoulStone)
        {
            StartCoroutine(OnExchange());
        }
        else if (item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            StartCoroutine(FetterDebirsOnExchange());
        }
        else if (item_.type == PRIVORAClassType.PRIVORACoreGameProp || item_.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            StartCoroutine(decomposeOnExchange());
        }
       else
        {
            StartCoroutine(OnSell()); 
        }
       
    }

    /// <summary>
    /// Raises the count by one, or by two for paired conversions, and leaves it unchanged once it
    /// reaches maxNumber_.
    /// </summary>
    protected void upClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (sellNumber_ >= maxNumber_)
        {
            return;
        }

        // Soul stones and fetter pieces with a rate below 1 move in steps of 2. Starting from 2 and
        // an even max, the count stays even. The max check comes before the step, so the count
        // cannot pass maxNumber_.
        if (conversionRate_ < 1.0f && (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris))
        {
            sellNumber_ += 2;
        }
        else 
        {
            sellNumber_ += 1;
        }
      
        changeNumber();
    }

    /// <summary>
    /// Lowers the count by one, or by two for paired conversions, and stops at 1, or at 2 when
    /// paired.
    /// </summary>
    protected void downClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (sellNumber_ <= 1)
        {
            return;
        }

        // This keeps a paired count from dropping below 2, since 2 - 2 would give 0.
        if (conversionRate_ < 1.0f && (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris))
        {
            if (sellNumber_ == 2)
            {
                return;
            }
        }

        if (conversionRate_ < 1.0f && (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris))
        {
            sellNumber_ -= 2;
        }
        else
        {
            sellNumber_ -= 1;
        }

        changeNumber();
    }

    /// <summary>
    /// Jumps straight to maxNumber_ without the pair or minimum checks, then redraws the texts.
    /// </summary>
    protected void maxClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        sellNumber_ = maxNumber_;
        changeNumber();
    }

    /// <summary>
    /// Free armor is sold by id alone, while other items send type, id and the chosen count. On
    /// success the panel object is destroyed at once.
    /// </summary>
    protected IEnumerator OnSell()
    {
        if (item_ == null)
            yield break;
        if (isClicked == true)
            yield break;
        // The guard is set before the first yield, so a second tap during the request exits at the
        // check above.
        isClicked = true;
        if (item_.type == PRIVORAClassType.PRIVORAFreeArmor)
        {
            var sellFreeArmorWrapper = new PRIVORASellFreeArmorWrapper();
            sellFreeArmorWrapper.freeArmorId = item_.id;
            yield return StartCoroutine(sellFreeArmorWrapper.sync());
            if (sellFreeArmorWrapper.hasServerError == true)
            {
                // Clearing the guard after a server error lets the user tap again; the panel stays
                // open.
                isClicked = false;
                yield break;
            }
            sellFreeArmorWrapper.syncToMemory();
        }
        else
        {
            var wrapper = new PRIVORAItemSellWrapper();
            wrapper.itemType = item_.type;
            wrapper.itemId = item_.id;
            wrapper.itemNumber = sellNumber_;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError == true)
            {
                isClicked = false;
                yield break;
            }
            wrapper.syncToMemory();
        }
        CMM.current.playSoundEffect("Audio/getMoney");
        DestroyImmediate(transform.gameObject);
    }

    /// <summary>
    /// Converts soul stones. Both count checks show a message and return before the guard is set,
    /// so the user can change the count and retry.
    /// </summary>
    private IEnumerator OnExchange()
    {
        
         if (item_ == null)
             yield break;
         if (b_isOnExchangeClick == true)
             yield break;
        // When units go in pairs, fewer than 2 owned cannot form even one pair.
        if (conversionRate_ < 1.0f && item_.number < 2)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("合约碎片不足兑换万能碎片"), 1.5f);
            yield break;
        }
        // Rejects a count above the owned number, for example 6 chosen with only 4 owned.
        if (sellNumber_ > item_.number)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("合约碎片不足兑换万能碎片"), 1.5f);
            yield break;
        }
        b_isOnExchangeClick = true;
        var wrapper = new PRIVORASoulStoneChangeWanNengWrapper();
        wrapper.cardId = item_.id;
        wrapper.number = sellNumber_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
        {
            b_isOnExchangeClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        // Closes the panel only after the result has been written to memory.
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    /// <summary>
    /// Follows the same flow as OnExchange for fetter pieces, but has only the owned-count check
    /// and no separate pair check.
    /// </summary>
    private IEnumerator FetterDebirsOnExchange()
    {
        if (item_ == null)
            yield break;
        if (b_isOnFetterDebirsExchangeClick == true)
            yield break;
        if (sellNumber_ > item_.number)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("合约碎片不足兑换万能碎片"), 1.5f);
            yield break;
        }
        b_isOnFetterDebirsExchangeClick = true;
        var wrapper = new PRIVORAFetterCardToWanNengWrapper();
        wrapper.cardId = item_.id;
        wrapper.number = sellNumber_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
        {
            b_isOnFetterDebirsExchangeClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    /// <summary>
    /// Registers the item and count in the player club's item group and sends the returned guid as
    /// the decomposition request.
    /// </summary>
    private IEnumerator decomposeOnExchange()
    {
        if (item_ == null)
            yield break;
        if (upGrageCLick)
            yield break;
        upGrageCLick = true;
        string guid = DFCGM.current.PRIVORAPlayerClub.addPRIVORAItemGroupItem(item_, sellNumber_);
        var wrapper = new PRIVORADecomposeUpGrageWrapper();
        wrapper.upGrageItems = guid;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
        {
            upGrageCLick = false;
            yield break;
        }
        wrapper.syncToMemory();
        // On success, opens a common confirm board, loads it with wrapper.itemGroup and then
        // closes this panel.
        PRIVORACommonConfirmBoard confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        confirmBoard.setIsPlay(false);
        StartCoroutine(confirmBoard.loadData(wrapper.itemGroup));
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
