/*
 * Fills one reward slot of a confirmation popup. The coroutine loadData(ItemGroupItem) branches on
 * the item's ClassType and looks the matching entity up through CCEntityFactory. From that entity
 * it sets the icon, quality border, debris frame and name, then setTextNumber writes the count. A
 * second loadData overload takes a badge id and shows only that badge's icon on a fixed border.
 * The incoming item is kept in itemGroupItem_, which setTextNumber reads, so setTextNumber must
 * run after that field is assigned. CommonConfirmBoard creates one of these per group item and
 * starts the coroutine.
 */
using System.Collections;
using IFix.Core;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class CommonConfirmAccessory : CCMaskBehaviour
{
    [SerializeField]
    protected Text             rewardGroupCountText_;
    [SerializeField]
    protected Image            rewardGroupImage_;
    [SerializeField]
    protected Image            bgBorder_;
    [SerializeField]
    protected Image            debirsAvatar_;
    //球员姓名
    [SerializeField]
    protected Text             name_;

    /// <summary>
    /// The item currently shown. loadData(ItemGroupItem) assigns it and setTextNumber reads its
    /// number.
    /// </summary>
    protected ItemGroupItem    itemGroupItem_;
    /// <summary>
    /// Optional in the inspector: the FetterLevelUpDebris branch touches the two fetter images only
    /// when this one is assigned.
    /// </summary>
    [SerializeField]
    protected Image            fetterImage_;
    [SerializeField]
    protected Image            fetterIconImage_;

    /// <summary>
    /// Copy of the incoming type taken at the start of loadData. The branches test this copy, so
    /// the CardToCardSoulStone branch is chosen by the original type even though it rewrites
    /// itemGroupItem.type.
    /// </summary>
    ClassType               groupItemType;
    
    /// <summary>
    /// 标题顶部的开出转盘动画坐标
    /// </summary>
    public Vector3 loadFxPodition()
    {
        // World position of the reward icon's transform.
        return rewardGroupImage_.transform.position;
    }

    [IDTag(0)]
    public IEnumerator loadData(ItemGroupItem itemGroupItem)
    {
        groupItemType             = itemGroupItem.type;
        Card[] cards = CCEntityFactory.createBySource<Card>();
        int rcardReosId = 0;
        itemGroupItem_ = itemGroupItem;
        // Both overlays start hidden and each branch turns on only what it needs, so a branch that
        // never enables them leaves them hidden.
        debirsAvatar_.gameObject.SetActive(false);
        bgBorder_.gameObject.SetActive(false);
        // Currency and counter types share one look. The icon is chosen by the type alone, the
        // border uses ItemColor value 1, and the name comes from the ItemType row whose id equals
        // the enum value cast to int.
        if (groupItemType == ClassType.ClubExp || groupItemType == ClassType.Money || groupItemType == ClassType.Diamond ||
            groupItemType == ClassType.TacticsMoney || groupItemType == ClassType.Energy || groupItemType == ClassType.PopularityNumbers || 
            groupItemType == ClassType.LeagueCount || groupItemType == ClassType.Cup || groupItemType == ClassType.SocietyCount ||
            groupItemType == ClassType.ExpeditionMoney || groupItemType == ClassType.GoldenAwardsCount || groupItemType == ClassType.PVPScore ||
            groupItemType == ClassType.SocietySum
            || groupItemType == ClassType.SocietyLeaguePoints
            || groupItemType == ClassType.SocietyReputationPoints
            || groupItemType == ClassType.SocietyMoney
            )
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);

            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);

            ItemType itemType = CCEntityFactory.createBySource<ItemType>().FirstOrDefault((a)=>a.id == (int)groupItemType);
            name_.text = itemType.name;

        }
        else if (groupItemType == ClassType.CardSoulStone)
        {
            // The soul stone's icon comes from the card with the same id as the item, so the
            // sprite is keyed by that card's resId rather than the item's.
            Item item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            //判断万能碎片
            if (itemGroupItem.id == 99999)
            {
                // The id 99999 skips the card lookup and the debris frame, and 99999 itself is
                // passed on as the resource id.
                debirsAvatar_.gameObject.SetActive(false);
                rcardReosId = 99999; 
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(true);
                for (int i = 0, count = cards.Length; i < count; i++)
                {
                    // Takes the resId of the card whose id equals the item id.
                    rcardReosId = (cards.FirstOrDefault((a) => a.id == itemGroupItem.id)).resId;
                }
                
            }
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, rcardReosId);

            // The border and the debris frame both come from the item's qualityId, under ItemColor
            // and DebrisColor respectively.
            bgBorder_.sprite         = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            debirsAvatar_.sprite     = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            bgBorder_.gameObject.SetActive(true);

            name_.text = item.name;
            
        }
        else if (groupItemType == ClassType.ArmorDebris
                 || groupItemType == ClassType.DesignScrollDebris
                 || groupItemType == ClassType.ConsumeItemDebris
                 || groupItemType == ClassType.FreeArmorDebris)
        {
            // Other debris kinds key the icon by the item's own resId and get the same quality
            // border and debris frame.
            Item item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == ClassType.Badge)
        {
            //不用显示数量
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            // Badges use the fixed ItemColor value 5 instead of a per-item quality.
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            ClubTeamLogo item = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            // The badge entity picks the sprite category through resType, which is cast back to
            // ClassType.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((ClassType)item.resType, item.resId);

        }
        else if (groupItemType == ClassType.Jersey)
        {
            // Jerseys hide the count and the debris frame. Their border keeps the hidden state set
            // at the top of the method.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);

            CardJersey item = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey>(item.resId);
            
            name_.text = item.name;
        }
        else if (groupItemType == ClassType.Card)
        {
            Card card = CCEntityFactory.create<Card>(itemGroupItem.id);
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);

            // The border value is computed for this card by the player club's getCardFIFAAbility
            // rather than read from a stored quality.
            int cardAbilityParam = GM.current.playerClub.getCardFIFAAbility(card, true);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, cardAbilityParam);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);

            name_.text = card.name;
        }
        else if (groupItemType == ClassType.FetterLevelUpDebris)
        {
            Item item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            debirsAvatar_.gameObject.SetActive(false);
            
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            name_.text = item.name;
            // When fetterImage_ is present, its sprite follows the item's qualityId, and both
            // fetter images are hidden for item id 99999 and shown for any other id.
            if (fetterImage_ != null)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
                fetterImage_.gameObject.SetActive(item.id != 99999);
                fetterIconImage_.gameObject.SetActive(item.id != 99999);
            }
        }
        else if (groupItemType == ClassType.CardToCardSoulStone)
        {
            if (itemGroupItem.type == ClassType.CardToCardSoulStone)
            {
                // The type is switched to CardSoulStone, so the Item lookup and the icon below
                // treat the entry as a soul stone. As in the CardSoulStone branch, the icon uses
                // the matching card's resId.
                itemGroupItem.type = ClassType.CardSoulStone;
            }
            Item item =  CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
            for (int i = 0, count = cards.Length; i < count; i++)
            {
               int rcardReos = (cards.FirstOrDefault((a) => a.id == itemGroupItem.id)).resId;
                rcardReosId = rcardReos;
            }
            //正常显示
            debirsAvatar_.gameObject.SetActive(true);
           
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);


            rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, rcardReosId);

            name_.text = item.name;
        }
        else if (groupItemType == ClassType.SecretaryCloth)
        {
            if (groupItemType == ClassType.SecretaryCloth)
            {
                // Secretary outfits key their icon by badgeId and use the fixed border value 5.
                AssistantJersey Dress = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
                rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(Dress.badgeId);
                name_.text = Dress.name;
                bgBorder_.gameObject.SetActive(true);
                bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            }
        }
        else if (groupItemType == ClassType.SecretaryFashionCloth)
        {
            // Fashion outfits also key the icon by badgeId but take the border from their own
            // qualityId.
            AssistantJerseyFashion Dress = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
            
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(Dress.badgeId);
            
            name_.text = Dress.name;
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, Dress.qualityId);
        }
        else if (groupItemType == ClassType.ConsumeItem)
        {
            Item item =  CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);

            // The icon category comes from the item's own type, not from the group item's type.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else
        {
            // Default: the icon is keyed by the group item id itself and the border by the item's
            // quality.
            Item item =  CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }

        // Runs after every branch and reads itemGroupItem_, which was set earlier in this method.
        setTextNumber();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 把传进来的id循环整成底框
    /// </summary>
    /// <param name="badge"></param>
    [IDTag(1)]
    public void loadData(int badge)
    {
        rewardGroupCountText_.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);

        // Looks the badge up by id in the ClubTeamLogo source. Only the CardCountry, Card and
        // ClubAvatar resTypes set an icon; any other resType keeps whatever sprite was there
        // before.
        ClubTeamLogo item = CCEntityFactory.createBySource<ClubTeamLogo>().FirstOrDefault((a) => a.id == badge);
        if (item.resType == (int)ClassType.CardCountry) 
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry, item.resId);
        }
        else if (item.resType == (int)ClassType.Card) 
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, item.resId);
        }
        else if (item.resType == (int)ClassType.ClubAvatar) 
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.ClubAvatar, item.resId);
        }
        bgBorder_.gameObject.SetActive(true);
        // Same fixed border value 5 as the Badge branch of the other overload.
        bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
    }

    protected virtual void setTextNumber()
    {
        // Zero hides the label. A nonzero count does not re-show a label hidden earlier, for
        // example by the Badge or Jersey branch.
        rewardGroupCountText_.text = itemGroupItem_.number.ToString();
        if (itemGroupItem_.number == 0)
        {
            rewardGroupCountText_.gameObject.SetActive(false);
        }
    }
}
