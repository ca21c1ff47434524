/*
 * Fills one reward cell from an ItemGroupItem. loadData stores the item, writes its count, then
 * picks the icon, the debris frame and the quality frame by the item's type. Cards, items, plain
 * currencies or counters, badges and jerseys each find their entity and sprite differently, and
 * any other type falls back to a sprite chosen by type alone. Clicking the cell opens a CommonTip,
 * which describes the badge when one was loaded and otherwise the stored type and id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SevenDaysItemGroupItem : MonoBehaviour
{

    [SerializeField]
    protected Image avatar_;

    [SerializeField]
    protected Image itemImage_;

    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text numText_;

    [SerializeField]
    protected Button itemButton_;

    private ItemGroupItem itemGroupItem_;

    private ClubTeamLogo clubTeamLogo_;

    [SerializeField]
    protected Image fetterImage_;

    [SerializeField]
    protected Image fetterIconImage_;

    void Start()
    {
        // The click handler reads fields that loadData sets, so the cell relies on loadData having
        // run before the first click.
        itemButton_.onClick.AddListener(click);
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var commonTip = CMM.current.ui.show<CommonTip>();
        // A badge cell is described by its logo object rather than by type and id, so the handler
        // returns early once that tip is loaded.
        if (clubTeamLogo_!=null)
        {
            commonTip.loadData(clubTeamLogo_);
            return;
        }
        commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
    }

    public void loadData(ItemGroupItem itemGroupItem)
    {
        // A null input leaves the cell and its stored item unchanged.
        if (itemGroupItem==null)
        {
            return;
        }
        itemGroupItem_ = itemGroupItem;
        numText_.text = itemGroupItem.number.ToString();
        var type = itemGroupItem.type;
        if (type==ClassType.Card)
        {
            // Card art is found by searching the signable-source list for the matching id, not by
            // creating the card from its id.
            var card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
        }else if (type==ClassType.FetterLevelUpDebris)
        {
            var item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            itemImage_.sprite = CMM.current.ui.createSprite(type, item.resId);
            debirsAvatar_.gameObject.SetActive(false);
            // The fetter images are optional on the prefab. When they are present, both are hidden
            // for the single id 99999 and shown for every other id.
            if (fetterImage_ != null)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
                fetterImage_.gameObject.SetActive(item.id != 99999);
                fetterIconImage_.gameObject.SetActive(item.id != 99999);
            }
        }
        else if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond ||
                 type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers ||
                 type == ClassType.LeagueCount || type == ClassType.Cup|| type == ClassType.SocietyCount
                 || type == ClassType.ExpeditionMoney ||type ==ClassType.GoldenAwardsCount)
        {
            // These currency and counter types share one icon per type, so no entity lookup is
            // needed.
            itemImage_.sprite = CMM.current.ui.createSprite(type);
            debirsAvatar_.gameObject.SetActive(false);
        }else if (type == ClassType.Armor || type == ClassType.ArmorDebris || type == ClassType.CardSoulStone || type == ClassType.ConsumeItem || type == ClassType.ConsumeItemDebris || type == ClassType.DesignScroll || type == ClassType.DesignScrollDebris || type == ClassType.FreeArmorDebris || type == ClassType.FreeArmorMaterial)
        {
            var item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            // The debris frame sprite is always set from the item's quality. The frame itself is
            // only shown for the debris and soul stone types tested next.
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            if (type == ClassType.ArmorDebris || type == ClassType.CardSoulStone || type == ClassType.ConsumeItemDebris || type == ClassType.DesignScrollDebris || type == ClassType.FreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
                debirsAvatar_.gameObject.SetActive(false);

            // The quality frame is turned on only for consume items whose ids lie strictly between
            // 7000 and 8000. For example, 7500 shows it, while 7000 and 8000 do not.
            if (type == ClassType.ConsumeItem && itemGroupItem.id<8000 && itemGroupItem.id>7000)
            {
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,item.qualityId);
            }
        }
        else if (type == ClassType.Badge)
        {
            // The badge sprite comes from the logo's own resource type, cast to ClassType. The
            // logo is kept so that a click opens its tip.
            var logo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite((ClassType) logo.resType,logo.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            // Badges and jerseys use a fixed quality colour index of 5 rather than a value taken
            // from the entity.
            qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,5);
            clubTeamLogo_ = logo;
        }else if (type==ClassType.Jersey)
        {
            var jersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(jersey.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,5);
        }
        else
        {
            // For any other type only the icon is replaced; the debris and quality frames keep
            // whatever state they already had.
            itemImage_.sprite = CMM.current.ui.createSprite(type);
        }
    }

}
