/*
 * Shows a reward icon on the result screen for an item, a club team logo or a card, and opens a
 * tip for it when pressed. Each loadData overload sets the quality frame and icon, plus the debris
 * marker, count and name where relevant, and remembers its source. OnPointerDown replaces any open
 * tip and fills it from whichever source is set, checking the logo first, then the card, then the
 * item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAGameResultItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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
    private PRIVORAItem itemData_;
    public Transform boardParent;
    private PRIVORAClubTeamLogo tmpClubTeamLogo_;
    private PRIVORACard card_;
    protected PRIVORACommonTip tip_;
    public void loadData(PRIVORAItem data)
    {
        itemData_ = data;
        // A fresh entity is created from the type and id. Its quality, resource id, name and base
        // number are then read alongside the received data.
        var item = PRIVORAEntityFactory.create(data.type, data.id) as PRIVORAItem;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);

        // Debris, soul stone and badge types are mapped to a parent type only for choosing the
        // icon sprite set. For example, PRIVORAArmorDebris draws from PRIVORAArmor with the same
        // resId.
        var itemBigType = item.type;
        if (itemBigType == PRIVORAClassType.PRIVORAArmorDebris) itemBigType = PRIVORAClassType.PRIVORAArmor;
        if (itemBigType == PRIVORAClassType.PRIVORACardSoulStone) itemBigType = PRIVORAClassType.Card;
        if (itemBigType == PRIVORAClassType.PRIVORAConsumeItemDebris || itemBigType == PRIVORAClassType.Badge) itemBigType = PRIVORAClassType.PRIVORAConsumeItem;
        if (itemBigType == PRIVORAClassType.PRIVORADesignScrollDebris) itemBigType = PRIVORAClassType.PRIVORADesignScroll;

        itemAvatar_.sprite = CMM.current.ui.createSprite(itemBigType, item.resId);

        debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
        // The debris marker shows for the four fragment types. Badge is remapped for the icon but
        // gets no marker.
        if (item.type == PRIVORAClassType.PRIVORAArmorDebris || item.type == PRIVORAClassType.PRIVORACardSoulStone || item.type == PRIVORAClassType.PRIVORAConsumeItemDebris || item.type == PRIVORAClassType.PRIVORADesignScrollDebris)
        {
            debirsAvatar_.gameObject.SetActive(true);
        }
        else
        {
            debirsAvatar_.gameObject.SetActive(false);
        }

        // When the entity's own number is non-negative, the shown count is the received number
        // minus that number; e.g. 5 received with a base of 1 shows x4. A count of 1 or less hides
        // the label.
        var tmpNumber = -99;
        if (item.number >= 0)
        {
            tmpNumber = data.number - item.number;
        }
        else
        {
            tmpNumber = data.number;
        }

        if (tmpNumber > 1)
        {
            itemNumberText_.gameObject.SetActive(true);
            itemNumberText_.text = "x" + tmpNumber.ToString();
        }
        else
        {
            itemNumberText_.gameObject.SetActive(false);
        }

        itemNameText_.text = item.name;
    }

    public void loadData(int badge)
    {
        debirsAvatar_.gameObject.SetActive(false);
        var item = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(badge);
        itemAvatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)item.resType, item.resId);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
        tmpClubTeamLogo_ = item;
    }

    public void loadData(PRIVORACard card)
    {
        card_ = card;
        var color = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, color);
        itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORACard>(card.resId);
        debirsAvatar_.gameObject.SetActive(false);
        itemNameText_.text = card.name;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Destroys the tip from a previous press immediately, so this item holds at most one tip
        // at a time.
        if (tip_ != null)
        {
            DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }

        tip_ = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");

        if (tmpClubTeamLogo_ != null)
        {
            tip_.loadData(tmpClubTeamLogo_);
        }
        else if (card_ != null)
        {
            tip_.loadData(PRIVORAClassType.Card, card_.id);
        }
        else
        {
            tip_.loadData(itemData_.type, itemData_.id);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
