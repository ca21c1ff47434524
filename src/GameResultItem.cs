/*
 * Shows one reward slot on a result screen, filled by one of three loadData overloads: an Item, a
 * club badge id or a Card. Each overload sets the quality frame and the avatar sprite. The Item
 * version also shows a fragment overlay and a count. Each overload remembers its source in
 * itemData_, tmpClubTeamLogo_ or card_. On pointer down the slot opens a single CommonTip for
 * whichever of those sources is set.
 */
using IFix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameResultItem : MonoBehaviour
    , IPointerDownHandler
    , IPointerUpHandler
{

    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text itemNumberText_;
    [SerializeField]
    protected Text itemNameText_;

    [SerializeField]
    public GameObject particle_;

    /// <summary>
    /// Kept only so OnPointerDown can open the tip by type and id.
    /// </summary>
    private Item itemData_;

    public Transform boardParent;
    /// <summary>
    /// Set by the badge overload; when non-null it takes precedence for the tip.
    /// </summary>
    ClubTeamLogo tmpClubTeamLogo_;
    Card card_;
    /// <summary>
    /// At most one tip at a time; any earlier one is destroyed before a new one is shown.
    /// </summary>
    protected CommonTip tip_;

    [IFix.Core.IDTag(0)]
    public void loadData(Item data)
    {
        if (IFix.WrappersManagerImpl.IsPatched(23902))
        {
            IFix.WrappersManagerImpl.GetPatch(23902).__Gen_Wrap_7(this, data);
            return;
        }
        itemData_ = data;
        // A fresh entity is created from the type and id to read its quality, resource id, name
        // and base number. The count itself comes from data.
        Item item = CCEntityFactory.create(data.type, data.id) as Item;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);

        ClassType classType = item.type;
        // classType1 chooses the sprite category. Fragment types borrow their whole item's art:
        // ArmorDebris draws from Armor, CardSoulStone from Card, ConsumeItemDebris and Badge from
        // ConsumeItem, and DesignScrollDebris from DesignScroll.
        ClassType classType1 = classType;
        if (classType == ClassType.ArmorDebris)
        {
            classType1 = ClassType.Armor;
        }
        if (classType == ClassType.CardSoulStone)
        {
            classType1 = ClassType.Card;
        }
        if (classType == ClassType.ConsumeItemDebris || classType == ClassType.Badge)
        {
            classType1 = ClassType.ConsumeItem;
        }
        if (classType == ClassType.DesignScrollDebris)
        {
            classType1 = ClassType.DesignScroll;
        }
        itemAvatar_.sprite = CMM.current.ui.createSprite(classType1, item.resId);
        // The overlay sprite is always set, but it is only visible for the four fragment types
        // below.
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);

        //----碎片逻辑
        if (classType == ClassType.ArmorDebris ||
            classType == ClassType.CardSoulStone ||
            classType == ClassType.ConsumeItemDebris ||
            classType == ClassType.DesignScrollDebris)
        {

            debirsAvatar_.gameObject.SetActive(true);
            if (classType == ClassType.CardSoulStone)
            {
                //生粽子逻辑，会变成黄色碎片，目前策划限制了不要这个功能
            }
        }
        else
        {
            debirsAvatar_.gameObject.SetActive(false);
        }

        int number = -99;
        // When the entity has a non-negative number, it is subtracted from the count. For example,
        // data.number 5 minus item.number 1 gives 4, shown as "x4". A negative entity number
        // leaves data.number unchanged. The -99 starting value is always overwritten.
        if (item.number >= 0)
        {
            number = data.number - item.number;
        }
        else
        {
            number = data.number;
        }
        // Counts of 1 or less hide the label, so a single reward shows no number.
        if (number > 1)
        {
            itemNumberText_.gameObject.SetActive(true);
            itemNumberText_.text = "x" + number.ToString();
        }
        else
        {
            itemNumberText_.gameObject.SetActive(false);
        }
        itemNameText_.text = item.name;
    }

    //英雄之旅徽章
    [IFix.Core.IDTag(2)]
    public void loadData(int badge)
    {
        if (IFix.WrappersManagerImpl.IsPatched(37173))
        {
            IFix.WrappersManagerImpl.GetPatch(37173).__Gen_Wrap_16(this, badge);
            return;
        }
        // Only the avatar and the quality frame are set; the name and count labels keep whatever
        // they held before.
        debirsAvatar_.gameObject.SetActive(false);

        ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(badge);

        itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        // The quality frame uses the fixed ItemColor id 5 and does not depend on the logo.
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
        tmpClubTeamLogo_ = logo;
    }

    //单个Card
    [IFix.Core.IDTag(1)]
    public void loadData(Card card)
    {
        if (IFix.WrappersManagerImpl.IsPatched(31156))
        {
            IFix.WrappersManagerImpl.GetPatch(31156).__Gen_Wrap_7(this, card);
            return;
        }
        card_ = card;
        // The quality frame is indexed by the card's ability from getCardFIFAAbility, called with
        // true.
        int ability = GM.current.playerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, ability);
        itemAvatar_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
        debirsAvatar_.gameObject.SetActive(false);
        itemNameText_.text = card.name;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (IFix.WrappersManagerImpl.IsPatched(37174))
        {
            IFix.WrappersManagerImpl.GetPatch(37174).__Gen_Wrap_7(this, eventData);
            return;
        }
        // DestroyImmediate removes the previous tip at once, before the replacement is shown.
        if (tip_ != null)
        {
            GameObject.DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }
        tip_ = CMM.current.ui.show<CommonTip>();
        // Precedence is badge, then card, then item data. Fields set by an earlier loadData call
        // stay set, because no overload clears the others.
        if (tmpClubTeamLogo_ != null)
        {
            tip_.loadData(tmpClubTeamLogo_);
        }
        else if (card_ != null)
        {
            tip_.loadData(ClassType.Card, card_.id);
        }
        else
        {
            tip_.loadData(itemData_.type, itemData_.id);

        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (IFix.WrappersManagerImpl.IsPatched(37175))
        {
            IFix.WrappersManagerImpl.GetPatch(37175).__Gen_Wrap_7(this, eventData);
            return;
        }
    }

}
