/*
 * Drives an enchanting screen: the player picks a card, then one of its six armor slots, then adds
 * bag materials whose experience is previewed as a rising enchantment level and a gold cost before
 * being sent to the server. Card choice starts in click, which opens an EnchantCardBoard;
 * setCardInfo and setCurrentArmor then fill the card, slot and progress views. Material counts
 * come in through setCurrentSubmitItem and getNumber, which keep currentSubmitItems_, the preview
 * level, leftover experience and totalMoney_ in step. OnSubmitClick and onClickOneKey send wrapper
 * requests, store the result and fire the club's listeners, so onDataChanged rebuilds the bag,
 * progress and armor views from fresh data.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using LitJson;

using UniLinq;

public class EnchantBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button imageChooseCard_;
    [SerializeField]
    protected Button buttonChooseCard_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text textAvatar_;
    [SerializeField]
    protected Text cardNameText_;
    [SerializeField]
    protected Image stepImg_;
    [SerializeField]
    protected RectTransform progress_;
    [SerializeField]
    protected RectTransform cardContext_;
    [SerializeField]
    protected RectTransform itemsContext_; //背包
    [SerializeField]
    protected RectTransform itemsList_;
    [SerializeField]
    protected Transform armorsTrans_;
    [SerializeField]
    protected Text currentLevelText_;
    [SerializeField]
    protected Text nextLevelText_;
    [SerializeField]
    protected Text armorInfoText_;
    [SerializeField]
    protected Text armorInfo2Text_;
    [SerializeField]
    protected Text armorName_;
    [SerializeField]
    protected Text money_;
    [SerializeField]
    protected Text diamond_;
    [SerializeField]
    protected CCLoadingBar expBar_;
    [SerializeField]
    protected Text enchantLevel_;
    [SerializeField]
    protected Image moneyImage_;
    [SerializeField]
    protected Image diamondImage_;
    //消耗品
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button oneKeyButton_;
    //防止按到里面的按钮
    [SerializeField]
    protected RectTransform buttonContext_;
    [SerializeField]
    protected Button itemsContentButton_;
    [SerializeField]
    protected Text itemsContentText_;

    /// <summary>
    /// One-based armor slot index; -99 means no slot has been chosen yet, and OnSubmitClick stops
    /// on that value.
    /// </summary>
    private int idxStartFromOne_ = -99;           //当前装备位置
    private Card selectedCard_;
    private IItemBagData itemData_;
    private Item[] item_;
    /// <summary>
    /// Runs as a coroutine so it can wait frame by frame until the club exists, since every
    /// listener and the bag list depend on it.
    /// </summary>
    private IEnumerator Start()
    {
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        GM.current.playerClub.addEventListener(onDataChanged);
        imageChooseCard_.onClick.AddListener(click);
        buttonChooseCard_.onClick.AddListener(click);
        confirmButton_.onClick.AddListener(clickSubmit);
        oneKeyButton_.onClick.AddListener(clickOneKey);
        currentSubmitItems_ = new List<ItemGroupItem>();
        progress_.gameObject.SetActive(false);
        for (int i = 0, max = GM.current.playerClub.getSortedEnchant().Length; i < max; i++)
        {
            var item = GM.current.playerClub.getSortedEnchant()[i];
            // Creates one bag entry per sorted enchant item; reloadItems later reuses these
            // entries instead of creating new ones.
            CMM.current.ui.show<EnchantBagItem>(itemsList_).loadData(item);
        }
    }
    void OnDestroy()
    {
        // GM.IsAlive is checked first so unregistering during shutdown does not touch a club that
        // is already gone.
        if (GM.IsAlive && GM.current.playerClub != null)
            GM.current.playerClub.removeEventListener(onDataChanged);
    }
    /// <summary>
    /// Club change callback: rebuilds the bag, then refreshes the selected card from the club's
    /// fresh card list, matched by id.
    /// </summary>
    void onDataChanged()
    {
        reloadItems(GM.current.playerClub.getSortedEnchant());
        if (selectedCard_ == null)
            return;
        var card = GM.current.playerClub.cards.FirstOrDefault(a => a.id == selectedCard_.id);
        if (card == null)
            return;
        // Progress is reloaded only when the slot still holds the selected armor, read from the
        // card's "armorId" value for that one-based slot, so the stored armor is at index
        // idxStartFromOne_ - 1.
        if (selectArmor_ != null && card.getValue<int>("armorId" + idxStartFromOne_) == selectArmor_.id)
        {
            Armor armor = card.armors[idxStartFromOne_ - 1];
            reloadProgress(armor);
        }
        reloadArmor(card);
        // Gold is reset because reloadItems has just reset every bag entry's count, so no
        // materials remain added.
        totalMoney_ = 0;
    }

    /// <summary>
    /// Choice the card
    /// </summary>
    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<EnchantCardBoard>(transform);
        itemsContext_.gameObject.SetActive(false);
        itemsContentButton_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Upserts a material entry keyed by id and type, storing item.number minus currentNumber. For
    /// example, with 10 owned and currentNumber 7 the entry holds 3; only entries above zero are
    /// sent by OnSubmitClick.
    /// </summary>
    public void setCurrentSubmitItem(Item item, int currentNumber)
    {
        var leftNumber = item.number - currentNumber;
        var submit = currentSubmitItems_.FirstOrDefault(a => a.id == item.id && a.type == item.type);
        if (submit != null)
        {
            submit.number = leftNumber;
            return;
        }
        ItemGroupItem i = new ItemGroupItem();
        i.id = item.id;
        i.type = item.type;
        i.number = leftNumber;
        currentSubmitItems_.Add(i);
    }

    private Armor selectArmor_;
    private int totalMoney_ = 0; //总金币
    private int totalDiamond_ = 0;//总钻石
    private int enchantLevelUpExp; //升级需要的经验
    private int countEnchatNumber_ = 0; //附魔经验
    private int consumeMoneyRate_ = 0; //消耗金币比率
    private int enchantmentLevel_ = 0; //附魔等级
    /// <summary>
    /// Returns true only while the preview level is below maxEnchantment_.level.
    /// </summary>
    public bool isCanClick()
    {
        bool result = false;
        // True while the preview level is below the top level for this armor's enchantment type, so
        // no more materials are added once it is reached.
        if (maxEnchantment_.level > enchantmentLevel_)
        {
            result = true; 
        }
        return result;
    }
    /// <summary>
    /// Set the current armor.
    /// </summary>
    public void setCurrentArmor(Armor armor, int idxStartFromOne)
    {
        selectArmor_ = armor;
        enchantmentLevel_ = armor.enchantment.level;
        Enchantment[] enchants = CCEntityFactory.createBySource<Enchantment>();
        Enchantment[] typeEnchants = enchants.Where(a => a.typeId == armor.enchantmentTypeId).ToArray();
        // The top level is taken as the number of rows for this enchantment type minus one, e.g.
        // 11 rows give level 10.
        int maxLevel = typeEnchants.Length - 1;
        maxEnchantment_ = enchants.FirstOrDefault(a => a.typeId == armor.enchantmentTypeId && a.level == maxLevel);
        tmpCurrentEnchantment = enchants.FirstOrDefault(a => a.typeId == armor.enchantmentTypeId && a.level == armor.enchantment.level);
        idxStartFromOne_ = idxStartFromOne;
        progress_.gameObject.SetActive(true);
        reloadProgress(armor);
        confirmButton_.gameObject.SetActive(true);
        money_.transform.parent.gameObject.SetActive(true);
        // The diamond cost and the one-key button are shown only from VIP level 5.
        if (GM.current.playerClub.vipLevel >= 5)
        {
            diamond_.transform.parent.gameObject.SetActive(true);
            oneKeyButton_.gameObject.SetActive(true);
        }
        itemsContext_.gameObject.SetActive(true);
        itemsContentButton_.gameObject.SetActive(false);
        reloadItems(GM.current.playerClub.getSortedEnchant());
        //获取总钻石
        totalDiamond_ = (maxEnchantment_.totalEnchantment - tmpCurrentEnchantment.totalEnchantment - countEnchatNumber_) * 3;
        diamond_.text = totalDiamond_.ToString();
        if (maxEnchantment_.level == armor.enchantment.level)
        {
            diamond_.text = "已附魔到顶级";
        }
        totalMoney_ = 0;
    }
    /// <summary>
    /// Set the progress.
    /// </summary>
    public void reloadProgress(Armor armor)
    {
        Enchantment[] enchants = CCEntityFactory.createBySource<Enchantment>();
        EnchantmentAttribute[] enchantAttributes = CCEntityFactory.createBySource<EnchantmentAttribute>();

        armorName_.text = armor.name;
        // Uses the attribute row for the armor's type and current level when one exists; otherwise
        // the attribute text comes from the no-argument overloads.
        EnchantmentAttribute enchantAttribute = enchantAttributes.FirstOrDefault(a => a.typeId == armor.enchantmentAttributeTypeId && a.level == armor.enchantment.level);
        if (enchantAttribute != null)
        {
            armorInfoText_.text = armor.getFriendlyAttributeFirst3Text(enchantAttribute);
            armorInfo2Text_.text = armor.getFriendlyAttributeLastText(enchantAttribute);
        }
        else
        {
            armorInfoText_.text = armor.getFriendlyAttributeFirst3Text();
            armorInfo2Text_.text = armor.getFriendlyAttributeLastText();
        }

        tmpCurrentEnchantment = enchants.FirstOrDefault(a => a.typeId == armor.enchantmentTypeId && a.level == armor.enchantment.level);
        enchantLevelUpExp = tmpCurrentEnchantment.levelUpEnchantment;
        consumeMoneyRate_ = tmpCurrentEnchantment.consumeMoneyRate;
        nextLevelText_.text = armor.enchantment.level.ToString();
        //获取总钻石
        totalDiamond_ = (maxEnchantment_.totalEnchantment - tmpCurrentEnchantment.totalEnchantment - countEnchatNumber_) * 3;
        diamond_.text = totalDiamond_.ToString();
        // Experience within the current level starts from the armor's stored value; getNumber then
        // adds to or subtracts from it.
        countEnchatNumber_ = armor.enchantmentExp;
        expBar_.setValue(armor.enchantmentExp, enchantLevelUpExp);
        if (armor.enchantment.level > 0)
        {
            // Labels show level - 1 as current and level as next, so an armor at level 3 reads 2
            // then 3; level 0 hides the current label and shows the not-enchanted text.
            currentLevelText_.text = (armor.enchantment.level - 1).ToString();
            enchantLevel_.text = (armor.enchantment.level - 1).ToString();
            currentLevelText_.gameObject.SetActive(true);
        }
        else
        {
            currentLevelText_.gameObject.SetActive(false);
            enchantLevel_.text = "未附魔";
        }

        moneyImage_.gameObject.SetActive(false);
        money_.text = "未添加材料";
        // At the top level the bar is forced full and both costs read as maxed, with the level
        // labels hidden.
        if (maxEnchantment_.level == armor.enchantment.level)
        {
            expBar_.value = 1f;
            expBar_.setText(l.localize("经验值已满"));
            nextLevelText_.gameObject.SetActive(false);
            currentLevelText_.gameObject.SetActive(false);
            money_.text = "已附魔到顶级";
            diamond_.text = "已附魔到顶级";
            diamondImage_.gameObject.SetActive(false);
            enchantLevel_.text = armor.enchantment.level.ToString();
        }
        else
        {
            if (armor.enchantment.level > 0)
            {
                currentLevelText_.gameObject.SetActive(true);
                nextLevelText_.gameObject.SetActive(true);
                diamondImage_.gameObject.SetActive(true);
            }
            else
            {
                nextLevelText_.gameObject.SetActive(true);
                diamondImage_.gameObject.SetActive(true);
            }
        }

    }
    /// <summary>
    /// Set the normal currency.
    /// </summary>
    public void getNumber(int number)
    {
        Enchantment[] enchants = CCEntityFactory.createBySource<Enchantment>();
        countEnchatNumber_ += number;
        // Levels up while below the top level and experience covers the current need. For example,
        // at level 2 needing 100 with 40 stored, adding 150 gives 190, so the level becomes 3 with
        // 90 left and the need is read from the level-3 row.
        while (enchantmentLevel_ < maxEnchantment_.level && countEnchatNumber_ >= enchantLevelUpExp)
        {
            enchantmentLevel_++;
            countEnchatNumber_ -= enchantLevelUpExp;
            for (int i = 0, max = enchants.Length; i < max; i++)
            {
                if (enchants[i].typeId == selectArmor_.enchantmentTypeId && enchants[i].level == enchantmentLevel_)
                {
                    enchantLevelUpExp = enchants[i].levelUpEnchantment;
                }
            }
        }

        // Removing material can push experience below zero; each pass drops a level and adds that
        // level's need back. From level 3 with 90, removing 150 gives -60, then level 2 needing
        // 100 gives 40.
        while (countEnchatNumber_ < 0)
        {
            enchantmentLevel_--;
            for (int i = 0, max = enchants.Length; i < max; i++)
            {
                if (enchants[i].typeId == selectArmor_.enchantmentTypeId && enchants[i].level == enchantmentLevel_)
                {
                    enchantLevelUpExp = enchants[i].levelUpEnchantment;
                }
            }
            countEnchatNumber_ = countEnchatNumber_ + enchantLevelUpExp;
        }

        if (enchantmentLevel_ > 0)
        {
            currentLevelText_.text = (enchantmentLevel_ - 1).ToString();
            currentLevelText_.gameObject.SetActive(true);
            nextLevelText_.text = enchantmentLevel_.ToString();
        }
        else
        {
            currentLevelText_.text = (enchantmentLevel_ - 1).ToString();
            currentLevelText_.gameObject.SetActive(false);
            nextLevelText_.text = enchantmentLevel_.ToString();
        }
        // The attribute preview uses the preview level, not the armor's stored level.
        var enchantAttribute = CCEntityFactory.createBySource<EnchantmentAttribute>().FirstOrDefault(a => a.typeId == selectArmor_.enchantmentAttributeTypeId && a.level == enchantmentLevel_);
        if (enchantAttribute != null)
        {
            armorInfoText_.text = selectArmor_.getFriendlyAttributeFirst3Text(enchantAttribute);
            armorInfo2Text_.text = selectArmor_.getFriendlyAttributeLastText(enchantAttribute);
        }
        else
        {
            armorInfoText_.text = selectArmor_.getFriendlyAttributeFirst3Text();
            armorInfo2Text_.text = selectArmor_.getFriendlyAttributeLastText();
        }
        // Gold grows with the rate loaded by reloadProgress times the experience added, so
        // removing material lowers it by the same rate.
        totalMoney_ += consumeMoneyRate_ * number;
        if (number != 0)
        {
            money_.text = totalMoney_.ToString();
            moneyImage_.gameObject.SetActive(true);
        }
        // A total of zero means no material remains, so the cost text returns to the no-material
        // message.
        if (totalMoney_ == 0)
        {
            moneyImage_.gameObject.SetActive(false);
            money_.text = "未添加材料";
        }
        expBar_.setValue(countEnchatNumber_, enchantLevelUpExp);
        if (maxEnchantment_.level == enchantmentLevel_)
        {
            expBar_.value = 1f;
            expBar_.setText(l.localize("经验值已满"));
        }
    }
    /// <summary>
    /// Reload the items.
    /// </summary>
    public void reloadItems(Item[] items)
    {
        var uis = itemsList_.GetComponentsInChildren<EnchantBagItem>(true);
        for (int i = 0, max = items.Length; i < max; i++)
        {
            var item = items[i];
            uis[i].gameObject.SetActive(true);
            uis[i].loadData(item);
            uis[i].resetCountNumber();
        }
        if (items.Length != uis.Length)
        {
            for (int i = uis.Length - 1; i >= items.Length; i--)
            {
                uis[i].gameObject.SetActive(false);
                uis[i].resetCountNumber();
            }
        }
    }
    /// <summary>
    /// Shows a new card; the progress panel stays hidden until an armor slot is chosen through
    /// setCurrentArmor.
    /// </summary>
    public void setCardInfo(Card card)
    {
        selectedCard_ = card;
        reloadCard(card);
        reloadArmor(card);
        progress_.gameObject.SetActive(false);
    }
    public void reloadCard(Card card)
    {
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, card.stepsLayer.colorId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        cardNameText_.text = card.name;
        // A border resource id of 0 means the card has no step border, so the image is hidden.
        if (card.stepsLayer.borderResId == 0)
        {
            stepImg_.gameObject.SetActive(false);
        }
        else
        {
            stepImg_.gameObject.SetActive(true);
            stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card.stepsLayer.borderResId);
        }
        itemAvatar_.gameObject.SetActive(true);
        textAvatar_.gameObject.SetActive(false);
        cardNameText_.gameObject.SetActive(true);
    }
    /// <summary>
    /// Binds the first six children of cardContext_ to the card's six armors, passing one-based
    /// slot numbers that match idxStartFromOne_.
    /// </summary>
    public void reloadArmor(Card card)
    {
        cardContext_.gameObject.SetActive(true);
        for (int i = 0; i < 6; i++)
        {
            EnchantAmor armor = cardContext_.GetChild(i).GetComponent<EnchantAmor>();
            armor.getAvatar().gameObject.SetActive(true);
            armor.loadData(card, card.armors[i], i + 1);
        }
    }

    //附魔普通
    protected void clickSubmit()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnSubmitClick());
    }

    private List<ItemGroupItem> currentSubmitItems_;
    private Enchantment maxEnchantment_;
    private Enchantment tmpCurrentEnchantment;
    protected IEnumerator OnSubmitClick()
    {
        // Blocks enchanting when the armor's stored level is already the top level.
        var currentEnchantment = selectArmor_.enchantment.level;
        if (maxEnchantment_.level == currentEnchantment)
        {
            CMM.current.ui.showSingletonMessage(l.localize("这件物品已经不能附魔了"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            if (selectedCard_ == null || idxStartFromOne_ == -99)
                yield break;
            string arritemData = null;
            var request = new EnchantWrapper();
            for (int i = 0, max = currentSubmitItems_.Count; i < max; i++)
            {
                // Each material becomes "type,id,number;", e.g. type 2, id 15, number 3 gives
                // "2,15,3;". arritemData stays null when no entry has a positive number.
                var itemAll = ((int)currentSubmitItems_[i].type).ToString() + ","
                    + currentSubmitItems_[i].id + "," + currentSubmitItems_[i].number + ";";
                if (currentSubmitItems_[i].number > 0)
                {
                    arritemData += itemAll;
                }
            }
            if (arritemData != null)
            {
                // Gold is checked against the preview total collected by getNumber before the
                // request is sent.
                if (GM.current.playerClub.money >= totalMoney_)
                {
                    //检查当钱
                    request.arritemData = arritemData;
                    request.cardId = selectedCard_.id;
                    request.armorIndex = idxStartFromOne_;
                    yield return StartCoroutine(request.sync());
                    // On a server error the coroutine stops before touching memory, so
                    // currentSubmitItems_ keeps its entries.
                    if (request.hasServerError) yield break;
                    request.syncToMemory();
                    selectedCard_.calArmor();
                    selectedCard_.abilityValue = selectedCard_.newAbilityValue;
                    // Firing the listeners runs onDataChanged, which reloads the bag and the
                    // progress and resets totalMoney_.
                    GM.current.playerClub.invokeEventListeners();
                    currentSubmitItems_ = new List<ItemGroupItem>();
                    CMM.current.playSoundEffect("Audio/enchant");
                }
                else
                {
                    CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, "金币不足！使用点金手？");
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("未添加附魔材料"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                // The list is cleared here too; when gold is short it is left as it was.
                currentSubmitItems_ = new List<ItemGroupItem>();
            }
        }
    }
    //一键附魔
    protected void clickOneKey()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (GM.current.playerClub.diamond < totalDiamond_)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        var currentEnchantment = selectArmor_.enchantment.level;
        if (maxEnchantment_.level == currentEnchantment)
        {
            CMM.current.ui.showSingletonMessage(l.localize("这件物品已经不能附魔了"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            if (GM.current.playerClub.vipLevel >= 7)
            {
                CMM.current.ui.show<EnchantConfirmBoard>(transform).loadData(string.Format(l.localize("花费{0}钻石,一键附魔，是否继续?"), totalDiamond_));
                CMM.current.playSoundEffect("Audio/hitButton");
            }
            else
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "VIP7才可使用一键附魔！提升VIP等级使用一键附魔功能，前往充值？");
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }
    }
    /// <summary>
    /// Starts the one-key request without re-checking diamonds, level or VIP.
    /// </summary>
    public void confirmBoardClick()
    {
        StartCoroutine(onClickOneKey());
    }
    /// <summary>
    /// Sends only the card id and slot, with no material list, then applies the result the same way
    /// as a normal submit.
    /// </summary>
    protected IEnumerator onClickOneKey()
    {
        var request = new EnchantOneKeyWrapper();
        request.cardId = selectedCard_.id;
        request.armorIndex = idxStartFromOne_;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) yield break;
        request.syncToMemory();
        selectedCard_.calArmor();//重新计算战力
        selectedCard_.abilityValue = selectedCard_.newAbilityValue;//新的战力赋值给旧战力
        // The preview level is set to the top, so isCanClick reports false before onDataChanged
        // refreshes the view.
        enchantmentLevel_ = maxEnchantment_.level;
        GM.current.playerClub.invokeEventListeners();
        CMM.current.playSoundEffect("Audio/enchant");
    }

    //相关UI显示
    public void setItemsContentText(string text)
    {
        itemsContentText_.text = text;
        itemsContentButton_.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides buttonContext_; showButtonContext shows it again.
    /// </summary>
    public void closeButtonContext()
    {
        buttonContext_.gameObject.SetActive(false);
    }
    public void showButtonContext()
    {
        buttonContext_.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the bag panel; setCurrentArmor shows it again.
    /// </summary>
    public void closeItemsContext()
    {
        itemsContext_.gameObject.SetActive(false);
    }
}
