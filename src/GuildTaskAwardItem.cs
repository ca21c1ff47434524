/*
 * Shows one reward entry of a guild task. loadData takes an ItemGroupItem, fills the count text,
 * and picks the icon, quality frame and debris overlay according to the entry's ClassType. The
 * entry is kept so that a button click, wired in Start, can open a CommonTip for it. For Badge
 * entries, the created ClubTeamLogo is stored and handed to the tip instead of the type and id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GuildTaskAwardItem : MonoBehaviour
{
    [SerializeField]
    protected Button itemButton_;
    [SerializeField]
    protected Image itemImage_;
    [SerializeField]
    protected Text numText_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image qualityAvatar_;

    /// <summary>
    /// Set by loadData and read by click to fill the tip by type and id.
    /// </summary>
    ItemGroupItem itemGroupItem_;
    /// <summary>
    /// Assigned only in the Badge branch of loadData and not reset elsewhere in this class; when
    /// non-null, click passes this object to the tip instead of the type and id.
    /// </summary>
    ClubTeamLogo clubTeamLogo_;

    void Start()
    {
        // The listener is added once per component in Start, so repeated loadData calls do not
        // stack more listeners.
        itemButton_.onClick.AddListener(click);
    }
    void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commitips = CMM.current.ui.show<CommonTip>();
        if (clubTeamLogo_ != null)
        {
            commitips.loadData(clubTeamLogo_);
        }
        else
        {
            commitips.loadData(itemGroupItem_.type, itemGroupItem_.id);
        }
    }
    public void loadData(ItemGroupItem itemGroupItem)
    {
        // A null entry returns at once and leaves every text, sprite and stored field as it was.
        if(itemGroupItem == null)
        {
            return;
        }                
        itemGroupItem_ = itemGroupItem;
        numText_.text = itemGroupItem.number.ToString();
        // A count of exactly one hides the number; for example, number 1 shows empty text and
        // number 3 shows "3".
        if (itemGroupItem.number==1)
        {
            numText_.text = "";
        }
        ClassType csType = itemGroupItem.type;
        if (csType == ClassType.Card)
        {
            // Cards are looked up by id in the full card source list. The quality frame comes from
            // the player club's ability value for that card, not from a stored quality id.
            var card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite(csType, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
            int qid = GM.current.playerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, qid);
            qualityAvatar_.gameObject.SetActive(true);
        }
        else if (csType == ClassType.ClubExp ||
           csType == ClassType.Money ||
           csType == ClassType.Diamond ||
           csType == ClassType.TacticsMoney ||
           csType == ClassType.Energy ||
           csType == ClassType.PopularityNumbers ||    
           csType == ClassType.LeagueCount ||
           csType == ClassType.Cup ||
           csType == ClassType.SocietyCount ||
           csType == ClassType.ExpeditionMoney ||
           csType == ClassType.GoldenAwardsCount)
        {
            // These currency-like types use one sprite per type with no id, plus a fixed quality
            // frame.
            itemImage_.sprite = CMM.current.ui.createSprite(csType);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);                        
        }
        else if (csType == ClassType.Armor ||
           csType == ClassType.ArmorDebris ||
           csType == ClassType.CardSoulStone ||
           csType == ClassType.ConsumeItem ||
           csType == ClassType.ConsumeItemDebris ||
           csType == ClassType.DesignScroll ||
           csType == ClassType.DesignScrollDebris ||
           csType == ClassType.FreeArmorDebris ||
           csType == ClassType.FreeArmorMaterial)
        {
            // Item types are created by type and id and cast to Item, so that resId and qualityId
            // drive the icon, the quality frame and the debris frame.
            var item = CCEntityFactory.create(csType, itemGroupItem.id) as Item;
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);            
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            // Only the debris and soul stone types show the debris overlay. Armor, ConsumeItem,
            // DesignScroll and FreeArmorMaterial hide it, although its sprite was still set above.
            if (csType == ClassType.ArmorDebris ||
                csType == ClassType.CardSoulStone ||
                csType == ClassType.ConsumeItemDebris ||
                csType == ClassType.DesignScrollDebris ||
                csType == ClassType.FreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
        }
        else if (csType == ClassType.Badge)
        {
            // The badge icon uses the logo's own resType cast to ClassType rather than Badge, and
            // the logo is kept for click.
            var clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);            
            clubTeamLogo_ = clubTeamLogo;
        }
        else if (csType == ClassType.Jersey)
        {
            var card = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            // Jerseys load their sprite through the CardJersey generic overload by resId.
            itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(card.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
        }
        else
        {
            // Any other type only swaps the icon; the debris and quality overlays keep whatever
            // visibility they had before.
            itemImage_.sprite = CMM.current.ui.createSprite(csType);
        }
    }

}
