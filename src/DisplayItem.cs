/*
 * Fills one reward or item slot from a type, id and count. It loads the entity for that type, then
 * sets the icon, the quality frame, the debris frame and the name, and writes the count text. The
 * ItemGroupItem overload also stores the group item. The tip button and the count-text helpers
 * read that stored item, so they depend on that overload having been called first. Clicking the
 * tip replaces any tip this slot opened earlier with a new CommonTip.
 */
using System.Linq;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DisplayItem : CCMaskBehaviour {
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Button tipButton_;
    [SerializeField]
    protected Image fetterImage_;
    [SerializeField]
    protected Image fetterIconImage_;
    /// <summary>
    /// Set only by loadData(ItemGroupItem). While it is null, OnTipClick returns at once. ChangeTxt
    /// and Changecount dereference it without a check.
    /// </summary>
    private ItemGroupItem itemGroupItem_;//用于点击被弹板

    //显示通用弹板类
    protected CommonTip tip_;
    private void Awake()
    {
        // The tip listener is only registered when a tip button is assigned, so slots without a
        // button never open a tip.
        if (tipButton_ != null)
            tipButton_.onClick.AddListener(click);
    }

    //对外暴露的加载数据方法
    public void loadData(ItemGroupItem itemGroupItem)
    {
        // The quality frame starts hidden here. Each branch of the overload below that calls
        // SetActive(true) turns it back on. Types that match no such branch keep it hidden.
        qualityAvatar_.gameObject.SetActive(false);
        itemGroupItem_ = itemGroupItem;
        loadData(itemGroupItem.type, itemGroupItem.id, itemGroupItem.number);
    }
    //参数（物品种类，id，数量）
    public void loadData(ClassType itemType, int itemId, int itemNumber)
    {
        // The type checks below are separate ifs, not an else-if chain, so one type can pass
        // through several of them and later ones overwrite earlier ones. For example, ArmorDebris
        // first sets icon, quality and name in the general item branch, then the debris branch
        // reloads the item and also shows the debris frame.
        if (itemType == ClassType.Card)
        {
            // Scans every source card for the first one whose id matches. itemId must exist there,
            // because card is used without a null check.
            Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, card.resId);

            debirsAvatar_.gameObject.SetActive(false);
            // The quality sprite id for cards comes from getCardFIFAAbility(card, true) and is
            // used as an ItemColor sprite id.
            int qualito_icon_id = GM.current.playerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, qualito_icon_id);
            nameTxt = card.name;
            // Replaced at the end of loadData by itemNumber.ToString(), so a card shows the passed
            // count, not this "1".
            count_.text = "1";
        }
        if (itemType == ClassType.FetterLevelUpDebris) {
            Item item = CCEntityFactory.create(itemType, itemId) as Item;
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
            //这个不需要碎片框
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            //【新增】羁绊掉落
            if (fetterImage_ != null)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
                // Both fetter images are shown for every item id except 99999.
                fetterImage_.gameObject.SetActive(item.id != 99999);
                fetterIconImage_.gameObject.SetActive(item.id != 99999);
            }
            nameTxt = item.name;
        }

        if (itemType == ClassType.Armor || itemType == ClassType.ArmorDebris ||
            itemType == ClassType.CardSoulStone || itemType == ClassType.ConsumeItem ||
            itemType == ClassType.ConsumeItemDebris || itemType == ClassType.DesignScroll ||
            itemType == ClassType.DesignScrollDebris || itemType == ClassType.FreeArmorDebris ||
            itemType == ClassType.FreeArmorMaterial)
        {
            Item item = CCEntityFactory.create(itemType, itemId) as Item;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
            nameTxt = item.name;
        }
        

        //只有这些物品需要显示碎片框 其它类型不显示
        if (itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone ||
            itemType == ClassType.ConsumeItemDebris || itemType == ClassType.DesignScrollDebris ||
            itemType == ClassType.FreeArmorDebris)
        {
            Item item = CCEntityFactory.create(itemType, itemId) as Item;
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            // The icon category here comes from the loaded item's own type field, not from the
            // itemType argument.
            itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            //CardSoulStone球员技能物品奖杯特殊处理，碎片框，图标，文字
            if (itemType == ClassType.CardSoulStone && itemId == 99999)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            nameTxt = item.name;
        }
        else
        {
            debirsAvatar_.gameObject.SetActive(false);
        }

        if (itemType == ClassType.Money || itemType == ClassType.Diamond
            || itemType == ClassType.TacticsMoney || itemType == ClassType.ClubExp
            || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers
            || itemType == ClassType.LeagueCount || itemType == ClassType.SocietyCount
            || itemType == ClassType.ExpeditionMoney || itemType == ClassType.GoldenAwardsCount
            || itemType == ClassType.VIPExp || itemType == ClassType.SocietySum
            || itemType == ClassType.SocietyLeaguePoints || itemType == ClassType.SocietyReputationPoints || itemType == ClassType.SocietyMoney)
        {
            // Currency-like types use one sprite per type with no id, and never show a quality or
            // debris frame.
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType);
            qualityAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            // The name comes from the ItemType record whose id equals the enum's integer value.
            var temp = CCEntityFactory.createBySource<ItemType>().FirstOrDefault(a => a.id == (int)itemType);
            nameTxt = temp.name;
        }

        //国王球衣使用图集控制台
        if (itemType == ClassType.SecretaryCloth)
        {
            var temp = CCEntityFactory.create<AssistantJersey>(itemId);
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            // Secretary cloth always uses ItemColor sprite id 5, whatever the item is. The icon
            // comes from the jersey's badgeId.
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            this.itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(temp.badgeId);
            this.nameTxt = temp.name;
        }

        if (itemType == ClassType.SecretaryFashionCloth)
        {
            var temp1 = CCEntityFactory.create<AssistantJerseyFashion>(itemId);
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, temp1.qualityId);
            this.itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(temp1.badgeId);
            this.nameTxt = temp1.name;
        }
        // Badge and Jersey set the quality sprite but never activate it. Through
        // loadData(ItemGroupItem) the frame was hidden earlier and stays hidden. A direct call to
        // this overload keeps whatever visibility the slot already had.
        if (itemType == ClassType.Badge)
        {
            var temp = CCEntityFactory.create<ClubTeamLogo>(itemId);
            // The badge icon's category is the record's resType cast to ClassType, so badges can
            // draw from different sprite sets.
            itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)temp.resType, temp.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            debirsAvatar_.gameObject.SetActive(false);
            this.nameTxt = temp.name;
        }
        else if (itemType == ClassType.Jersey)
        {
            var temp = CCEntityFactory.create<CardJersey>(itemId);
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(temp.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            debirsAvatar_.gameObject.SetActive(false);
            this.nameTxt = temp.name;
        }

        // Runs for every type, overwriting any count text a branch wrote.
        count_.text = itemNumber.ToString();
    }

    //改字体颜色
    public void ChangeTetColor(Color color)
    {
        // Changes only the count text's colour.
        this.count_.color = color;
    }

    //0/number用 不改字数
    public void ChangeTxt(int count)
    {
        // For example, count 0 with a group item number of 5 shows "0/5".
        this.count_.text = count + "/" + itemGroupItem_.number; 
    }

    //不改字数
    public void Changecount()
    {
        // For example, a group item number of 5 shows "x5".
        this.count_.text = "x" + itemGroupItem_.number;
    }

    //改字数
    public void ChangeNumber(int number)
    {
        this.count_.text = number.ToString();
    }

    //点击显示 这个是item的弹板
    protected void click()
    {
        // The click sound plays even when OnTipClick exits early because no group item is stored.
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }


    protected IEnumerator OnTipClick()
    {
        if (itemGroupItem_ == null)
        {
            yield break;
        }

        // Removes the tip this slot opened before, immediately, so repeated clicks leave at most
        // one tip from this slot.
        if (tip_ != null) 
        {
            DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }

        tip_ = CMM.current.ui.show<CommonTip>();
        tip_.loadData(this.itemGroupItem_.type, this.itemGroupItem_.id);
        yield break;
    }

    /// <summary>
    /// Written by the loadData branches. It stays at its previous value, or empty on first use,
    /// when no branch matches the type.
    /// </summary>
    protected string nameTxt = "";
}
