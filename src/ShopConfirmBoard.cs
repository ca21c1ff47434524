/*
 * Shows a confirmation dialog for buying one shop entry. loadData fills the name, icons, quality
 * frame, owned count, description, price and quantity from an ItemsContext. It takes this data
 * from different sources for energy and golden awards counts, badges, jerseys and ordinary items,
 * and for armor, design scrolls and fetter debris it lists the lineup cards that can use the item.
 * The buy button calls click, which runs the VipCheck gate, checks that the club can pay, and then
 * either shows a shortage message for that currency or starts OnBuy. The base versions of the
 * virtual OnBuy, VipCheck and OnBuyEnd do nothing, allow every purchase, and look up the item name
 * and then wait a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Linq;

public class ShopConfirmBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Image consumeTypeImage_;

    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text consumeNumberText_;

    [SerializeField]
    protected Text userHaveNumberText_;

    [SerializeField]
    protected Text itemNumberText_;

    [SerializeField]
    protected Text itemNameText_;

    [SerializeField]
    protected Text menoText_;

    [SerializeField]
    protected Text attributeText_;

    [SerializeField]
    protected Button buyButton_;

    [SerializeField]
    protected RectTransform cardsContent_;  //卡片内容节点
    [SerializeField]
    protected Image greenPoint_;             //绿点
    [SerializeField]
    protected GameObject cardContentParentTrans_;     //卡片内容父节点


    [SerializeField]
    protected Image fetterImage_;

    [SerializeField]
    protected Image fetterIconImage_;

    /// <summary>
    /// Holds the context from the latest loadData. click and OnBuyEnd read it, so loadData must run
    /// before the button is used.
    /// </summary>
    protected ItemsContext itemsContext_;

    private void Awake()
    {
        // Registered once in Awake, so calling loadData again reuses the same listener instead of
        // adding another.
        buyButton_.onClick.AddListener(click);
    }

    public virtual void loadData(ItemsContext itemsContext)
    {
        this.itemsContext_ = itemsContext;

        ClassType typeId = itemsContext.itemType;

        // Every optional element is hidden and the card list emptied first, so nothing from a
        // previously loaded item stays visible when the dialog is reused.
        fetterImage_.gameObject.SetActive(false);

        fetterIconImage_.gameObject.SetActive(false);
        greenPoint_.gameObject.SetActive(false);        //绿点不激活
        cardContentParentTrans_.gameObject.SetActive(false);
        UIExtend.CCRemoveAllChildren(cardsContent_);

        // Energy and golden awards counts are currencies, not item entities. Their display data
        // comes from the ItemType entry whose id equals the enum's integer value, and they use
        // quality frame 1.
        if (typeId == ClassType.Energy || typeId == ClassType.GoldenAwardsCount)
        {
            this.itemAvatar_.sprite = CMM.current.ui.createSprite(typeId);
            this.debirsAvatar_.gameObject.SetActive(false);
            this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);

            var itemType = UniLinq.Enumerable.FirstOrDefault(CCEntityFactory.createBySource<ItemType>(), (a) => a.id == (int)typeId);

            this.itemNameText_.text = itemType.name;

            this.attributeText_.text = itemType.memo;

            this.menoText_.text = "";

            // The owned amount comes from the club's matching counter.
            if (typeId == ClassType.Energy)
            {
                this.userHaveNumberText_.text = string.Format("拥有{0}", GM.current.playerClub.energy);
            }
            else if (typeId == ClassType.GoldenAwardsCount)
            {
                this.userHaveNumberText_.text = string.Format("拥有{0}", GM.current.playerClub.goldenAwardsNumber);
            }
        }
        else if (typeId == ClassType.Badge)
        {
            // Badges and jerseys always use quality frame 5 and show no owned count.
            var badge = CCEntityFactory.create<ClubTeamLogo>(itemsContext.itemId);

            this.itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);

            this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);

            this.debirsAvatar_.gameObject.SetActive(false);

            this.attributeText_.text = badge.memo;

            this.itemNameText_.text = badge.name;

            this.menoText_.text = "";

            this.userHaveNumberText_.text = "";
        }
        else if (typeId == ClassType.Jersey)
        {
            var jersey = CCEntityFactory.create<CardJersey>(itemsContext.itemId);

            this.itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(jersey.resId);

            this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);

            this.debirsAvatar_.gameObject.SetActive(false);

            this.attributeText_.text = jersey.memo;

            this.itemNameText_.text = jersey.name;

            this.menoText_.text = "";

            this.userHaveNumberText_.text = "";
        }
        else
        {
            // All other types are built as Item entities, which supply the quality, resource id,
            // owned number and memo.
            var item = CCEntityFactory.create(typeId, itemsContext.itemId) as Item;

            // For armor, design scrolls and their debris, a lineup card is listed and the green
            // point shown when the card isn't rented and has an armor slot j whose armor id equals
            // this item and whose armorId value for that slot is 0 (armorId1 for j = 0).
            if (item.type == ClassType.Armor || item.type == ClassType.ArmorDebris || item.type == ClassType.DesignScroll || item.type == ClassType.DesignScrollDebris)
            {
                bool isOkToRecord = false;

                var cards = GM.current.playerClub.getLineupCards();

                for (int i = 0, len = cards.Length; i < len; i++)
                {
                    var card = cards[i];
                    if (!GM.current.playerClub.isRentCardId(card.id))
                    {
                        for (int j = 0, max = card.armors.Length; j < max; j++)
                        {
                            if (card.armors[j].id == item.id && card.getValue<int>("armorId" + (j + 1)) == 0)
                            {
                                this.greenPoint_.gameObject.SetActive(true);    //绿点激活
                                isOkToRecord = true;       //true
                                break;
                            }
                        }

                        // The flag is cleared after each listed card so the next card is tested on
                        // its own. The parent node is turned on only at the first match.
                        if (isOkToRecord)
                        {
                            if (!this.cardContentParentTrans_.gameObject.activeSelf)
                            {
                                this.cardContentParentTrans_.gameObject.SetActive(true);
                            }
                            isOkToRecord = false;

                            var shopCardItem = CMM.current.ui.show<ShopCardItem>(cardsContent_);
                            shopCardItem.loadData(card);
                            shopCardItem.setIsShopClick(true);  //设置当前是通过cardshop中打开的
                        }
                    }
                }
            }

            // Fetter level-up debris lists each non-rented lineup card that has an active fetter
            // whose three item checks accept this item id. One matching fetter is enough to list
            // the card once.
            if (item.type == ClassType.FetterLevelUpDebris)
            {
                bool isOkToRecord = false;
                var cards = GM.current.playerClub.getLineupCards();
                for (int i = 0, len = cards.Length; i < len; i++)
                {
                    var card = cards[i];
                    if (!GM.current.playerClub.isRentCardId(card.id))
                    {
                        for (int j = 0, max = card.cardFetterAllInfo.Length; j < max; j++)
                        {
                            if (card.cardFetterAllInfo[j].flagOfIsOnFetter)
                            {
                                CardFetter cardFetter = card.cardFetterAllInfo[j].cardFetter;
                                if (cardFetter.getCardFetterItem1(item.id) ||
                                    cardFetter.getCardFetterItem2(item.id) ||
                                    cardFetter.getCardFetterItem3(item.id))
                                {
                                    this.greenPoint_.gameObject.SetActive(true);    //绿点激活
                                    isOkToRecord = true;
                                    break;
                                }
                            }
                        }

                        if (isOkToRecord)
                        {
                            if (!this.cardContentParentTrans_.gameObject.activeSelf)
                            {
                                this.cardContentParentTrans_.gameObject.SetActive(true);
                            }
                            isOkToRecord = false;

                            var shopCardItem = CMM.current.ui.show<ShopCardItem>(cardsContent_);
                            shopCardItem.loadData(card);
                            shopCardItem.setIsShopClick(true);  //设置当前是通过cardshop中打开的
                        }
                    }
                }

            }


            // The quality frame and the debris overlay both use the item's qualityId.
            this.qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);

            this.itemAvatar_.sprite = CMM.current.ui.createSprite(typeId, item.resId);
            this.debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);

            // The debris overlay shows only for these five fragment types. Fetter debris gets the
            // fetter images instead, which show for every item id but one.
            if (typeId == ClassType.ArmorDebris || typeId == ClassType.CardSoulStone || typeId == ClassType.ConsumeItemDebris || typeId == ClassType.DesignScrollDebris || typeId == ClassType.FreeArmorDebris)
            {
                this.debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                this.debirsAvatar_.gameObject.SetActive(false);

                if (typeId == ClassType.FetterLevelUpDebris)
                {
                    fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
                    fetterImage_.gameObject.SetActive(item.id != 99999);
                    fetterIconImage_.gameObject.SetActive(item.id != 99999);
                }
            }
            if (item != null)
            {
                // A negative owned number is shown as 0.
                if (item.number >= 0)
                {
                    this.userHaveNumberText_.text = "拥有 " + item.number.ToString() + " 件";
                }
                else
                {
                    this.userHaveNumberText_.text = "拥有 0 件";
                }
            }
            else
            {
                this.userHaveNumberText_.text = "拥有 0 件";
            }
            this.itemNameText_.text = item.name;
            // Armor shows its attribute summary in the attribute field and its memo below it.
            // Other items put their memo in the attribute field and leave the memo field empty.
            if (typeId == ClassType.Armor)
            {
                attributeText_.text = ((Armor)item).getFriendlyAttributeText();
                this.menoText_.text = item.memo;
            }
            else
            {
                this.attributeText_.text = item.memo;
                this.menoText_.text = "";
            }
        }

        // The price and quantity come straight from the context for every item kind.
        this.consumeTypeImage_.sprite = CMM.current.ui.createSprite(itemsContext.consumeItemType);
        this.consumeNumberText_.text = itemsContext.consumeItemNumber.ToString();
        this.itemNumberText_.text = itemsContext.itemNumber.ToString();

        // The price text turns red when the club can't pay. The same canPay test blocks the
        // purchase in click.
        if (!GM.current.playerClub.canPay(itemsContext.consumeItemType, itemsContext.consumeItemNumber))
        {
            this.consumeNumberText_.color = Color.red;
        }

    }

    protected void click()
    {
        // VipCheck is a virtual gate, and the base version allows every purchase.
        if (!VipCheck())
        {
            return;
        }

        if (!GM.current.playerClub.canPay(itemsContext_.consumeItemType, itemsContext_.consumeItemNumber))
        {
            // The warning sound plays for any shortage. The checks below add a message only for
            // the listed currencies, so any other currency gets just the sound.
            CMM.current.playSoundEffect("Audio/waringEffect");

            // Diamonds open the currency panel, which offers a recharge.
            if (this.itemsContext_.consumeItemType == ClassType.Diamond)
            {
                // 货币回复界面
                var curren = CMM.current.ui.show<CurrencyNotEnough>();

                curren.loadData(ClassType.Diamond, "钻石不足！前往充值？");
            }

            if (this.itemsContext_.consumeItemType == ClassType.Money)
            {
                // Below club level 12, a money shortage gets only a 1.5 second message instead of
                // the currency panel.
                if (GM.current.playerClub.level >= 12)
                {

                    // 货币回复界面
                    var curren =
                        CMM.current.ui.show<CurrencyNotEnough>();

                    curren.loadData(ClassType.Money, "金币不足！使用点金手？");
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(l.localize("金币不足！"), 1.5f);
                }
            }
            if (this.itemsContext_.consumeItemType == ClassType.PopularityNumbers)
            {
                CMM.current.ui.showSingletonMessage(String.Format(l.localize("天梯币不足!")), 1.5f);
            }
            if (this.itemsContext_.consumeItemType == ClassType.LeagueCount)
            {
                CMM.current.ui.showSingletonMessage(String.Format(l.localize("联赛币不足!")), 1.5f);
            }
            if (this.itemsContext_.consumeItemType == ClassType.ExpeditionMoney)
            {
                CMM.current.ui.showSingletonMessage(String.Format(l.localize("挑战币不足!")), 1.5f);
            }
            if (this.itemsContext_.consumeItemType == ClassType.SocietyCount)
            {
                CMM.current.ui.showSingletonMessage(String.Format(l.localize("公会币不足!")), 1.5f);
            }
            if (this.itemsContext_.consumeItemType == ClassType.GoldenAwardsCount)
            {
                CMM.current.ui.showSingletonMessage(String.Format(l.localize("金球币不足!")), 1.5f);
            }
        }
        else
        {
            // OnBuy runs as a coroutine, so the coin sound plays once its first step has run, not
            // when the purchase has finished.
            StartCoroutine(OnBuy());
            CMM.current.playSoundEffect("Audio/getMoney");
        }
    }

    protected virtual IEnumerator OnBuy()
    {
        // The base coroutine ends at once, so a purchase happens only through an override.
        var itemsContext = this.itemsContext_;

        yield break;
    }

    protected virtual bool VipCheck()
    {
        return true;
    }

    protected virtual IEnumerator OnBuyEnd()
    {
        // The same four types that loadData handles apart from Item entities take their name from
        // the ItemType entry with the enum's integer id. All other types take it from the Item
        // entity.
        string itemName;
        switch (this.itemsContext_.itemType)
        {
            case ClassType.Energy:
            case ClassType.GoldenAwardsCount:
            case ClassType.Jersey:
            case ClassType.Badge:
                var itemType = UniLinq.Enumerable.FirstOrDefault(CCEntityFactory.createBySource<ItemType>(), (a) => a.id == (int)this.itemsContext_.itemType);
                itemName = itemType.name;
                break;
            default:
                var item = CCEntityFactory.create(this.itemsContext_.itemType, this.itemsContext_.itemId) as Item;
                itemName = item.name;
                break;
        }

        var consumeItemName = this.itemsContext_.consumeItemType;

        yield return new WaitForEndOfFrame();
    }
}
