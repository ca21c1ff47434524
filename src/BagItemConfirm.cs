/*
 * Runs the quantity dialog for selling or converting one bag item. loadData resets the panels,
 * reads the item's count and price, and picks a mode. CardSoulStone and FetterLevelUpDebris items
 * switch to the exchange panels, using a conversion rate from CCEntityFactory, while other types
 * stay on the sell panels. The up, down and max buttons move sellNumber_ up to maxNumber_, and
 * changeNumber redraws the totals for the current mode. The sell button starts one of three
 * coroutines, each sending a wrapper request to the server and applying it with syncToMemory on
 * success.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BagItemConfirm :CCMaskBehaviour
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
    protected Image fetterImage_;

    [SerializeField]
    protected Text count_;

    public Transform boardParent;

    /// <summary>
    /// Quantity being sold or exchanged. loadData first resets it to 1, or 2 for stepped pieces,
    /// but its closing maxClick call then sets it to maxNumber_.
    /// </summary>
    private int sellNumber_ = 1;

    protected Item item_;

    [SerializeField]
    protected GameObject[] fetterImg;
    [SerializeField]
    protected Text conteText_;
    [SerializeField]
    protected Text conteTotalText_;

    /// <summary>
    /// Upper bound for sellNumber_: the owned count, lowered by one when pieces step by 2 and the
    /// count is odd.
    /// </summary>
    private int maxNumber_;
    [SerializeField]
    protected GameObject jinbiFx_;
    /// <summary>
    /// Pieces-to-result rate for the two exchange types. loadData does not set it for other types,
    /// so the rate checks in upClick and downClick are paired with a type check.
    /// </summary>
    private float conversionRate_;
    [SerializeField]
    protected GameObject exchangeInfo_;
    [SerializeField]
    protected GameObject sellInfo_;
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
    /// <summary>
    /// isClicked and the two b_ flags each block a second request from their own coroutine while
    /// one is pending. Each flag is cleared only on a server error.
    /// </summary>
    private bool isClicked;
    private bool b_isOnExchangeClick;
    private bool b_isOnFetterDebirsExchangeClick;
    

    void Awake()
    {
        sellButton_.onClick.AddListener(sellClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        jinbiFx_.gameObject.SetActive(false);
        // The max button starts hidden, but loadData still calls maxClick directly.
        maxButton_.gameObject.SetActive(false);
    }

    public void loadData(Item item)
    {
        // These panel toggles and defaults come first so a reused dialog starts in sell mode. The
        // switch below overrides them only for the two exchange types.
        fetterImage_.gameObject.SetActive(false);
        exchangeInfo_.SetActive(false);
        sellInfo_.SetActive(true);
        exchangeSingleInfo_.SetActive(false);
        sellSingleInfo_.SetActive(true);
        item_ = item;
        sellNumber_ = 1;
        maxNumber_ = item.number;
        SellNumberText_.text = sellNumber_.ToString();
        userHaveNumberText_.text = item.number.ToString();
        itemPriceText_.text = item.price.ToString();
        itemNameText_.text = item.name;
        // Example: price 20 and sellNumber_ 1 give 20 here. maxClick at the end recomputes this
        // for the final quantity.
        receiveMoneyText_.text = (item.price * sellNumber_).ToString();
        numberInfoDescribe_.text = "选择出售数量";
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        count_.text ="X"+ item.number.ToString();

        switch (item.type)
        {
            case ClassType.ArmorDebris:
            case ClassType.CardSoulStone:
            case ClassType.ConsumeItemDebris:
            case ClassType.DesignScrollDebris:
            // Of the listed types, only CardSoulStone and FetterLevelUpDebris change anything
            // below; the others keep the sell layout.
            case ClassType.FetterLevelUpDebris:
               

                if (item.type == ClassType.CardSoulStone)//合约碎片
                {
                    debirsAvatar_.gameObject.SetActive(true);
                    numberInfoDescribe_.text = "选择解约数量";
                    sellButton_.GetComponentInChildren<Text>().text = "解约";
                    // The rate is keyed by the quality of a fresh entity built from type and id,
                    // whereas the fetter branch uses item.qualityId.
                    Item iteme = CCEntityFactory.create(item.type, item.id) as Item;
                    conversionRate_ = CCEntityFactory.create<CardSoulStoneConversionRate>(iteme.qualityId).conversionRate;
                    // With a rate below 1 the quantity moves in steps of 2 and an odd count is
                    // rounded down. For example, 7 pieces give maxNumber_ 6, and 1 piece gives
                    // maxNumber_ 0.
                    if (conversionRate_ < 1)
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
                    // Entries 0 and 1 are shown for this mode and 2 and 3 for the fetter mode, so
                    // fetterImg needs at least four entries.
                    fetterImg[0].SetActive(true);
                    fetterImg[1].SetActive(true);
                    fetterImg[2].SetActive(false);
                    fetterImg[3].SetActive(false);
                }
                else if (item.type == ClassType.FetterLevelUpDebris)//默契卡碎片
                {
                    fetterImage_.sprite =CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);
                    fetterImage_.gameObject.SetActive(true);
                    numberInfoDescribe_.text = "选择解约数量";
                    sellButton_.GetComponentInChildren<Text>().text = "解约";
                    conversionRate_ = CCEntityFactory.create<FetterCardConversionRate>(item.qualityId).conversionRate;
                    if (conversionRate_ < 1)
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
                fetterImage_.gameObject.SetActive(false);
                break;
        }

        // Runs last, so the dialog opens at maxNumber_ rather than at the default set above. It
        // also plays the button sound.
        maxClick();
    }

    /// <summary>
    /// Redraws the quantity and then either the exchange total (sellNumber_ times conversionRate_,
    /// e.g. 6 × 0.5 = 3) or the sale money (price times sellNumber_).
    /// </summary>
    private void changeNumber()
    {
        if (item_.type == ClassType.CardSoulStone || item_.type == ClassType.FetterLevelUpDebris)
        {
            SellNumberText_.text = sellNumber_.ToString();
            receiveExchangeText_.text = conversionRate_.ToString();
            exchangeTotalText_.text = (sellNumber_ * conversionRate_).ToString();
        }
        else
        {
            SellNumberText_.text = sellNumber_.ToString();
            receiveMoneyText_.text = (item_.price * sellNumber_).ToString();
        }       
    }

    /// <summary>
    /// Dispatches by item type. Each coroutine has its own repeat guard.
    /// </summary>
    protected void sellClick()
    {
        if (item_.type == ClassType.CardSoulStone)
        {
            StartCoroutine(OnExchange());
        }
        else if (item_.type == ClassType.FetterLevelUpDebris)
        {
            StartCoroutine(FetterDebirsOnExchange());
        }
        else
        {
            StartCoroutine(OnSell());
        }
    }

    protected void upClick()
    {
        
        CMM.current.playSoundEffect("Audio/hitButton");
        // The bound is checked before stepping. With an even maxNumber_ and steps of 2 starting
        // from 2, the value lands exactly on it: 2, 4, 6.
        if (sellNumber_ >= maxNumber_)
        {
            return;
        }

        // The step of 2 applies to CardSoulStone and FetterLevelUpDebris below rate 1, matching
        // the even max set in loadData.
        if (conversionRate_ < 1 && (item_.type == ClassType.CardSoulStone || item_.type == ClassType.FetterLevelUpDebris))
        {
            sellNumber_ = sellNumber_ + 2;
        }
        else
        {
            sellNumber_++;
        }

        changeNumber();
    }

    protected void downClick()
    {
        
        CMM.current.playSoundEffect("Audio/hitButton");
        // Single-step items stop at 1.
        if (sellNumber_ <= 1)
        {
            return;
        }

        // For paired pieces, 2 is the floor, so the quantity never drops to a single piece.
        if (conversionRate_ < 1 && (item_.type == ClassType.CardSoulStone || item_.type == ClassType.FetterLevelUpDebris) && sellNumber_ == 2)
        {
            return;
        }

        if(conversionRate_ < 1 && (item_.type == ClassType.CardSoulStone || item_.type == ClassType.FetterLevelUpDebris))
        {
            sellNumber_ = sellNumber_ - 2;
        }
        else
        {
            sellNumber_--;
        }

        
        changeNumber();

    }

    protected void maxClick()
    {
        
        CMM.current.playSoundEffect("Audio/hitButton");
        // Jumps straight to maxNumber_ without step checks. For stepped pieces, loadData has
        // already made that value even.
        sellNumber_ = maxNumber_;

        changeNumber();

    }

    /// <summary>
    /// Sends the sale and applies it locally, then flies the coin effect to the money bar icon and
    /// destroys the dialog.
    /// </summary>
    protected IEnumerator OnSell()
    {
        if (item_ == null)
        {
            yield break;
        }

        if (isClicked)
        {
            yield break;
        }
        isClicked = true;

       



        // Free armor is sold by id alone; sellNumber_ is not sent for it.
        if (item_.type == ClassType.FreeArmor)
        {
            SellFreeArmorWrapper wrapper = new SellFreeArmorWrapper();
            wrapper.freeArmorId = item_.id;
            yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
            {
                isClicked = false;
                yield break;
            }
            wrapper.syncToMemory();
        }
        else
        {
            ItemSellWrapper sync = new ItemSellWrapper();
            sync.itemType = item_.type;
            sync.itemId = item_.id;
            sync.itemNumber = sellNumber_;
            yield return StartCoroutine(sync.sync());
            // On a server error the guard is cleared so the player can press again, and nothing is
            // applied to memory.
            if (sync.hasServerError)
            {
                isClicked = false;
                yield break;
            }
            sync.syncToMemory();

        }


        CMM.current.playSoundEffect("Audio/getMoney");

        float moveTime  = 1;
        jinbiFx_.SetActive(true);
        Vector3 startPosition = jinbiFx_.transform.position;
        // Finds the Icon child of the MoneyBar object by name to get the flight target.
        Transform moneyIcon =  GameObject.Find("MoneyBar").transform.Find("Icon");
        
        if (moneyIcon != null)
        {

            Vector3 endPosition = moneyIcon.transform.position;

            Vector3 negativePosition = endPosition - startPosition;
            float distance = Vector3.Distance(startPosition, endPosition);
            // Flight time grows with distance at 15/700 per unit, with a 0.08 floor. For example,
            // a distance of 14 gives 0.3, and a distance of 2 is raised to 0.08.
            const float time = 15 / 700f;
            moveTime = time * distance;
            moveTime = Mathf.Max(0.08f, moveTime);
            float dt = 0;
            // Moves the effect linearly from startPosition to endPosition, waiting one fixed
            // update per step and advancing by GM.current.deltaTime.
            while (dt <= moveTime)
            {
                jinbiFx_.transform.position = startPosition + (dt / moveTime) * negativePosition;
                yield return new WaitForFixedUpdate();
                dt += GM.current.deltaTime;
            }
            isClicked = false;
            // The guard reset and the destruction happen together, so the dialog is gone once the
            // coins arrive.
            DestroyImmediate(transform.gameObject);
        }


        yield break;

    }

    /// <summary>
    /// Converts CardSoulStone pieces through SoulStoneChangeWanNengWrapper. The checks before the
    /// guard is set show a message and stop without sending a request.
    /// </summary>
    private IEnumerator OnExchange()
    {
        if (item_ == null)
        {
            yield break;
        }

        if (b_isOnExchangeClick)
        {
            yield break;
        }

        if (conversionRate_ < 1)//万能碎片
        {
            // This also catches the one-piece case, where loadData left maxNumber_ and sellNumber_
            // at 0.
            if (item_.number < 2)//合约碎片则限制最少兑换数量为2
            {
                CMM.current.ui.showSingletonMessage(l.localize("合约碎片不足兑换万能碎片"),1.5f);
                yield break;
            }
            
        }

        // Stops a quantity larger than the owned count.
        if (sellNumber_ > item_.number)
        {
            CMM.current.ui.showSingletonMessage(l.localize("合约碎片不足兑换万能碎片"), 1.5f);
            yield break;
        }

        b_isOnExchangeClick = true;

        SoulStoneChangeWanNengWrapper wannegnWrapper = new SoulStoneChangeWanNengWrapper();
        wannegnWrapper.cardId = item_.id;
        wannegnWrapper.number = sellNumber_;
        yield return StartCoroutine(wannegnWrapper.sync());

        if (wannegnWrapper.hasServerError)
        {
            b_isOnExchangeClick = false;
            yield break;
        }

        wannegnWrapper.syncToMemory();
        // On success the dialog closes through UIExtend.CCClose rather than being destroyed as in
        // OnSell.
        UIExtend.CCClose(transform);

        yield break;

    }

    /// <summary>
    /// Same flow as OnExchange but for FetterLevelUpDebris, without the minimum-of-2 check, and
    /// using FetterCardToWanNengWrapper with its own guard flag.
    /// </summary>
    private IEnumerator FetterDebirsOnExchange()
    {
        if (item_ == null)
        {
            yield break;
        }

        if (b_isOnFetterDebirsExchangeClick)
        {
            yield break;
        }

        if (sellNumber_ > item_.number)
        {
            CMM.current.ui.showSingletonMessage(l.localize("合约碎片不足兑换万能碎片"), 1.5f);
            yield break;
        }

        b_isOnFetterDebirsExchangeClick = true;

        FetterCardToWanNengWrapper wannegnWrapper = new FetterCardToWanNengWrapper();
        wannegnWrapper.cardId = item_.id;
        wannegnWrapper.number = sellNumber_;
        yield return StartCoroutine(wannegnWrapper.sync());

        if (wannegnWrapper.hasServerError)
        {
            b_isOnFetterDebirsExchangeClick = false;
            yield break;
        }

        wannegnWrapper.syncToMemory();
        UIExtend.CCClose(transform);

        yield break;

    }
}
