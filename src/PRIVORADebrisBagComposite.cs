/*
 * Drives the panel for crafting items out of debris pieces. loadData must run first. It stores the
 * debris item, fills both avatar groups and the texts, works out maxNumber_ as the most crafts the
 * held pieces allow, and resets the craft count to one. The up, down and max buttons move
 * compositeNumber_ toward or within that bound and call changeNumber, which rewrites the total
 * cost text as the per-craft money times the count. The craft button checks money against that
 * cost text and then runs OnComposite. OnComposite sends the count to the server through a
 * wrapper, applies the reply to memory and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class PRIVORADebrisBagComposite : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text titleText_ = null;
    [SerializeField]
    protected Text costMoneyText_ = null;
    [SerializeField]
    protected Text compositeNumberText_ = null;
    [SerializeField]
    protected Text userHaveNumberText_ = null;
    [SerializeField]
    protected Text itemNameText_ = null;
    [SerializeField]
    protected Button compositeButton_ = null;
    [SerializeField]
    protected Image debrisQualityAvatar_ = null;
    [SerializeField]
    protected Image debrisItemAvatar_ = null;
    [SerializeField]
    protected Image debirsImageAvatar_ = null;
    [SerializeField]
    protected Text debrisCount_ = null;
    [SerializeField]
    protected Image qualityAvatar_ = null;
    [SerializeField]
    protected Image itemAvatar_ = null;
    [SerializeField]
    protected Image debirsAvatar_ = null;
    [SerializeField]
    protected Text count_ = null;
    [SerializeField]
    protected Button upButton_ = null;
    [SerializeField]
    protected Button downButton_ = null;
    [SerializeField]
    protected Button maxButton_ = null;
    [SerializeField]
    protected Text compositeTotalCount_ = null;

    /// <summary>
    /// Number of crafts chosen. The buttons keep it between 1 and maxNumber_, except that it stays
    /// at 1 when maxNumber_ is below 1.
    /// </summary>
    private int compositeNumber_ = 1;
    protected PRIVORAItem item_;
    /// <summary>
    /// Upper bound for compositeNumber_, set by loadData. For item types outside the three debris
    /// cases it keeps its earlier value, which is zero before any load.
    /// </summary>
    private int maxNumber_;

    void Awake()
    {
        // Listeners are added once in Awake, so loadData can run again for another item without
        // adding a second set of handlers.
        compositeButton_.onClick.AddListener(compositeClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
    }

    /// <summary>
    /// 加载界面数据
    /// </summary>
    /// <param name="item"></param>
    public void loadData(PRIVORAItem item)
    {
        item_ = item;
        titleText_.text = "合成" + item.name;
        userHaveNumberText_.text = item.number.ToString ();
        debrisQualityAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
        debrisItemAvatar_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
        debirsImageAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
        debrisCount_.text = item.number.ToString ();
        debirsImageAvatar_.gameObject.SetActive (true);
        switch (item_.type) {
            case PRIVORAClassType.PRIVORAArmorDebris: {
                    PRIVORAArmorDebris armorItem = (PRIVORAArmorDebris)item_;
                    compositeNumberText_.text = armorItem.consumeNumber.ToString ();
                    costMoneyText_.text = armorItem.consumeMoney.ToString ();
                    PRIVORAArmor armor = PRIVORAEntityFactory.create<PRIVORAArmor> (item_.id);
                    itemNameText_.text = armor.name;
                    // Integer division floors the result: 23 pieces at 10 per craft give
                    // maxNumber_ = 2. consumeNumber must be nonzero, or this division throws.
                    maxNumber_ = item.number / armorItem.consumeNumber;
                }
                break;
            case PRIVORAClassType.PRIVORAConsumeItemDebris: {
                    PRIVORAConsumeItemDebris itemItem = (PRIVORAConsumeItemDebris)item_;
                    compositeNumberText_.text = itemItem.consumeNumber.ToString ();
                    costMoneyText_.text = itemItem.consumeMoney.ToString ();
                    // Only conversion types 26 and 22 set the name. Any other type leaves
                    // itemNameText_ showing what an earlier load put there.
                    if(itemItem.conversionItemType == 26) {
                        PRIVORAAssistantJerseyFashion assistantJersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemItem.conversionItemId);
                        itemNameText_.text = assistantJersey.name;
                    }
                    if (itemItem.conversionItemType == 22) {
                       PRIVORAConsumeItem consumeItem = PRIVORAEntityFactory.create<PRIVORAConsumeItem>(itemItem.conversionItemId);
                       itemNameText_.text = consumeItem.name;
                    }
                    maxNumber_ = item.number / itemItem.consumeNumber;
                    // Consume-item debris is also capped by playNumber: with 23 pieces, 10 per
                    // craft and playNumber 1, maxNumber_ becomes 1.
                    if(maxNumber_ > itemItem.playNumber) {
                        maxNumber_ = itemItem.playNumber;
                    }
                }
                break;
            case PRIVORAClassType.PRIVORADesignScrollDebris : {
                    PRIVORADesignScrollDebris  designScrollItem = (PRIVORADesignScrollDebris)item_;
                    compositeNumberText_.text = designScrollItem.consumeNumber.ToString ();
                    costMoneyText_.text = designScrollItem.consumeMoney.ToString ();
                    PRIVORADesignScroll designScroll = PRIVORAEntityFactory.create<PRIVORADesignScroll> (item_.id);
                    itemNameText_.text = designScroll.name;
                    maxNumber_ = item.number / designScrollItem.consumeNumber;
            }
                break;
        }
        qualityAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = item.number.ToString ();
        // compositeNumber_ is reset here so the count matches the single-craft cost shown above.
        compositeNumber_ = 1;
        compositeTotalCount_.text = compositeNumber_.ToString();
    }

    /// <summary>
    /// 改变数量
    /// </summary>
    private void changeNumber()
    {
        // Runs after every count change. It rewrites the held-piece, money and count texts, but
        // leaves compositeNumberText_ at the single-craft piece cost set by loadData.
        userHaveNumberText_.text = item_.number.ToString ();
        switch (item_.type) {
            case PRIVORAClassType.PRIVORAArmorDebris: {
                    PRIVORAArmorDebris armorItem = (PRIVORAArmorDebris)item_;
                    // Cost text becomes per-craft money times the count, so 500 per craft at count
                    // 3 shows 1500. compositeClick parses this text back to an int, so it must
                    // stay a plain number.
                    costMoneyText_.text = (armorItem.consumeMoney * compositeNumber_).ToString ();
                }
                break;
            case PRIVORAClassType.PRIVORAConsumeItemDebris: {
                    PRIVORAConsumeItemDebris itemItem = (PRIVORAConsumeItemDebris)item_;
                    costMoneyText_.text = (itemItem.consumeMoney * compositeNumber_).ToString ();
                }
                break;
            case PRIVORAClassType.PRIVORADesignScrollDebris: {
                    PRIVORADesignScrollDebris designScroll = (PRIVORADesignScrollDebris)item_;
                    costMoneyText_.text = (designScroll.consumeMoney * compositeNumber_).ToString ();
                }
                break;
        }
        compositeTotalCount_.text = compositeNumber_.ToString();
    }
   
    protected void upClick()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // With maxNumber_ 2, the count goes from 1 to 2 and later presses stop here. If maxNumber_
        // is 0 (fewer pieces than one craft), the count never rises above 1.
        if (compositeNumber_ >= maxNumber_) {
            
            return;
        }
        compositeNumber_++;
        changeNumber ();
    }

    protected void downClick()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // The count floors at 1, so downClick never lets it reach 0.
        if (compositeNumber_ == 1) {
            return;
        }
        compositeNumber_--;
        changeNumber ();
    }

    protected void maxClick()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // maxClick jumps straight to maxNumber_. When maxNumber_ is 1 or less, this guard leaves
        // the count unchanged.
        if (compositeNumber_ >= maxNumber_) {
            return;
        }
        compositeNumber_ = maxNumber_;
        changeNumber ();
    }

    /// <summary>
    /// 合成点击
    /// </summary>
    protected void compositeClick()
    {
        // The cost is read back from the displayed text. After a button press that text holds
        // consumeMoney times compositeNumber_; right after loadData it holds plain consumeMoney.
        if (DFCGM.current.PRIVORAPlayerClub.canPay (PRIVORAClassType.Money, System.Convert.ToInt32 (costMoneyText_.text)) == false) {
            // Clubs at level 12 or higher get the Money currency panel. Lower levels only get a
            // message shown for 1.5 seconds.
            if(DFCGM.current.PRIVORAPlayerClub.level >= 12) {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Money, string.Format(DFCI.DFClocalize("金币不足(需要{0}金币), 无法合成！使用点金手？"), System.Convert.ToInt32 (costMoneyText_.text)));
            } else {
                CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("金币不足(需要{0}金币), 无法合成！"), System.Convert.ToInt32 (costMoneyText_.text)), 1.5f);
                
            }
            CMM.current.playSoundEffect ("Audio/waringEffect");
            return;
        }
        // Held pieces are compared against compositeNumberText_, which holds the piece cost of one
        // craft, not of the whole count.
        if (item_.number < System.Convert.ToInt32 (compositeNumberText_.text)) {
            CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("碎片不足！"), 1.5f);
            return;
        }
        // Runs as a coroutine because the server sync inside it must be awaited before memory is
        // updated and the panel is closed.
        StartCoroutine (OnComposite ());
    }

    /// <summary>
    /// 合成
    /// </summary>
    /// <returns></returns>
    protected IEnumerator OnComposite()
    {
        if (item_ == null) {
            yield break;
        }
        // Consume-item debris uses a conversion request and then shows the resulting item group on
        // a confirm board. The other types use the generic composite request, which also carries
        // the item type.
        if (item_.type == PRIVORAClassType.PRIVORAConsumeItemDebris) {
            PRIVORAConsumeItemDebrisConversionWrapper wrapper = new PRIVORAConsumeItemDebrisConversionWrapper ();
            wrapper.itemId = item_.id;
            wrapper.itemNumber = compositeNumber_;
            yield return StartCoroutine (wrapper.sync ());
            // On a server error the coroutine stops before syncToMemory, so local data is not
            // updated and the panel stays open.
            if (wrapper.hasServerError == true) {
                yield break;
            }
            wrapper.syncToMemory ();
            PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard> ("Prefabs/Common/");
            board.setIsPlay(false);
            // The board's loadData is started as a separate coroutine on this component and is not
            // awaited before the panel closes.
            StartCoroutine(board.loadData(wrapper.itemGroup));
            wrapper = null;
        } else {
            PRIVORAItemCompositeWrapper wrapper = new PRIVORAItemCompositeWrapper ();
            wrapper.itemType = item_.type;
            wrapper.itemId = item_.id;
            wrapper.itemNumber = compositeNumber_;
            yield return StartCoroutine (wrapper.sync ());
            if (wrapper.hasServerError == true) {
                yield break;
            }
            wrapper.syncToMemory ();
            wrapper = null;
        }
        // The sound and the close happen only after a successful sync, on either branch.
        CMM.current.playSoundEffect ("Audio/itemCompose");
        UIDFCExtend.PRIVORAClose (transform, true);
    }
}
