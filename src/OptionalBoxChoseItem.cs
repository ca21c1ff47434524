/*
 * Renders one entry of a selectable box as an icon, quality frame, name and count, and reports
 * clicks to the enclosing OptionalBoxChoseConfirm. loadData branches on the entry's ClassType to
 * find its display data in card records, item entities, ItemType rows, club logos or jerseys, then
 * sets sprites and overlays to match. The selection overlay is hidden on load and afterwards
 * changes only through rush.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class OptionalBoxChoseItem : MonoBehaviour
{
    [SerializeField] protected GameObject select_;
    [SerializeField] protected Image avatar_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text numText_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected Button itemButton_;
    [SerializeField] protected Image fetterImage_;
    [SerializeField] protected Image fetterIconImage_;

    /// <summary>
    /// Found in Start by searching up the hierarchy, so this item must be created under an
    /// OptionalBoxChoseConfirm for click to work.
    /// </summary>
    private OptionalBoxChoseConfirm OptionalBoxChoseConfirm;
    /// <summary>
    /// Position of this entry in the parent's list, passed back on click so the parent can send it
    /// as the selected index.
    /// </summary>
    private int index_;
    void Start()
    {
        itemButton_.onClick.AddListener(click);
        this.OptionalBoxChoseConfirm = this.GetComponentInParent<OptionalBoxChoseConfirm>();
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        this.OptionalBoxChoseConfirm.loadDate(this , index_);
    }

    /// <summary>
    /// Called by the parent to show or hide this entry's selection highlight.
    /// </summary>
    public void rush(bool isShow)
    {
        select_.SetActive(isShow);
    }

    public void loadData(ItemGroupItem itemGroupItem, int index)
    {
        // A null entry returns at once and leaves index_, texts and sprites as they were.
        if (itemGroupItem == null)
        {
            return;
        }
        index_ = index;
        numText_.text = itemGroupItem.number.ToString();
        select_.SetActive(false);

        var itemType = itemGroupItem.type;
        
        // For cards the quality frame comes from the club's FIFA ability for that card, not from a
        // stored quality id.
        if (itemType == ClassType.Card)
        {
            Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault (a => a.id == itemGroupItem.id);
            avatar_.sprite = CMM.current.ui.createSprite(itemType, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
            nameText_.text = card.name;
            int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifaAbility);
            qualityAvatar_.gameObject.SetActive(true);
        }
        else if (itemType == ClassType.FetterLevelUpDebris)
        {
            Item item = CCEntityFactory.create(itemType, itemGroupItem.id) as Item;
            avatar_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
            nameText_.text = item.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            qualityAvatar_.gameObject.SetActive(true);

            // The fetter images are optional prefab references and are skipped when fetterImage_
            // is unset. Both are hidden when the item id is 99999.
            if (fetterImage_ != null)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>((int)item.qualityId);
                fetterImage_.gameObject.SetActive(item.id == 99999 ? false : true);
                fetterIconImage_.gameObject.SetActive(item.id == 99999 ? false : true);
            }
        }
        else if (itemType == ClassType.ClubExp || itemType == ClassType.Money || itemType == ClassType.Diamond
                 || itemType == ClassType.TacticsMoney || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers
                 || itemType == ClassType.LeagueCount || itemType == ClassType.Cup || itemType == ClassType.SocietyCount
                 || itemType == ClassType.ExpeditionMoney|| itemType == ClassType.GoldenAwardsCount)
        {
            // These types have no per-id entity. The icon comes from the type alone, and the name
            // from the ItemType row whose id equals the enum value. The frame is fixed at quality
            // 1.
            avatar_.sprite = CMM.current.ui.createSprite(itemType);
            ItemType item = CCEntityFactory.createBySource<ItemType>().FirstOrDefault(a => a.id == ((int)itemType));
            nameText_.text = item.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
        }
        else if (itemType == ClassType.Armor || itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone
        || itemType == ClassType.ConsumeItem || itemType == ClassType.ConsumeItemDebris ||
        itemType == ClassType.DesignScroll || itemType == ClassType.DesignScrollDebris ||
        itemType == ClassType.FreeArmorDebris || itemType == ClassType.FreeArmorMaterial)
        {
            Item item = CCEntityFactory.create(itemType, itemGroupItem.id) as Item;
            avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            nameText_.text = item.name;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            // Fragment types in this group show the debris overlay, tinted by the same quality id
            // as the frame. Whole items hide it.
            if (itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone || itemType == ClassType.ConsumeItemDebris ||
                itemType == ClassType.DesignScrollDebris || itemType == ClassType.FreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            // Consumables with ids strictly between 7000 and 8000 get the quality frame set again.
            // For example, 7500 matches, while 7000 and 8000 do not.
            if (itemType == ClassType.ConsumeItem && itemGroupItem.id < 8000 && itemGroupItem.id>7000)
            {
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            }
        }
        else if (itemType == ClassType.Badge)
        {
            // The badge icon uses the sprite type stored on the logo record. The name text is left
            // unchanged.
            ClubTeamLogo item = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            avatar_.sprite = CMM.current.ui.createSprite(((ClassType)item.resType), item.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
        }
        else if (itemType == ClassType.Jersey)
        {
            CardJersey item = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            avatar_.sprite = CMM.current.ui.createSprite<CardJersey>(item.resId);
            nameText_.text = item.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
        }
        else
        {
            // Any other type gets only a type-level icon. The name, frames and overlays keep their
            // previous state.
            avatar_.sprite = CMM.current.ui.createSprite(itemType);
        }
    }
}
