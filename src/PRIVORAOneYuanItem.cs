/*
 * Fills one reward tile from an item group entry and opens a detail tip when the tile is tapped.
 * loadData checks the entry's class type and sets the icon, count, quality frame, debris overlay
 * and fetter overlays, returning early from each branch. The click handler depends on what
 * loadData left behind. It uses the badge entity when one was loaded, and otherwise the stored
 * entry's type and id. So loadData must have run with a non-null entry before the first tap.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneYuanItem : MonoBehaviour
{
    [SerializeField] protected Image avatar_;
    [SerializeField] protected Image itemImage_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text numText_;
    [SerializeField] protected Button itemButton_;
    [SerializeField] protected Image fetterImage_;
    [SerializeField] protected Image fetterIconImage_;

    /// <summary>
    /// The last non-null entry passed to loadData, and the tip's source for every type except
    /// badges.
    /// </summary>
    private PRIVORAItemGroupItem itemGroupItem_;
    private PRIVORAClubTeamLogo clubTeamLogo_;

    void Start()
    {
        // The listener is added once per component, so a tile that is reloaded with new data keeps
        // a single handler.
        itemButton_.onClick.AddListener(click);
    }
    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var tip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
        // A badge is checked first because its tip is built from the full entity rather than from
        // a type and id pair.
        if (clubTeamLogo_ != null)
        {
            tip.loadData(clubTeamLogo_);
            return;
        }
        tip.loadData(itemGroupItem_.type, itemGroupItem_.id);
    }
    public void loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        // The fetter overlays are hidden before the null check, so even a null load clears them.
        // The other images keep their previous state.
        fetterImage_.gameObject.SetActive(false);
        fetterIconImage_.gameObject.SetActive(false);
        // A null entry leaves both stored fields as they were, so tapping opens the tip of the
        // previously loaded entry.
        if (itemGroupItem == null)
        {
            return;
        }
        itemGroupItem_ = itemGroupItem;  
        clubTeamLogo_ = null;
        numText_.text = itemGroupItem.number.ToString();
        // A count of 1 shows no number: 5 shows "5", 1 shows an empty label.
        if (itemGroupItem.number == 1)
        {
            numText_.text = "";
        }
        var type = itemGroupItem.type;
        if (type== PRIVORAClassType.Card)
        {
            // Every card from the source is scanned for a matching id. FirstOrDefault returns null
            // when none matches.
            PRIVORACard card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
            // The value returned by the player club for this card is used directly as the sprite
            // id for the quality frame.
            int id = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);

            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, id);
            qualityAvatar_.gameObject.SetActive(true);
            return;
        }
        // These amount-style types have no entity. Their icon is chosen by type alone, and the
        // quality frame is always sprite 1.
        if (type== PRIVORAClassType.ClubExp
            || type== PRIVORAClassType.Money
            || type== PRIVORAClassType.Diamond
            || type== PRIVORAClassType.TacticsMoney
            || type== PRIVORAClassType.QualifyScore
            || type== PRIVORAClassType.DoubleScore
            || type== PRIVORAClassType.Energy
            || type== PRIVORAClassType.PopularityNumbers
            || type== PRIVORAClassType.LeagueCount
            || type == PRIVORAClassType.HonorCup
            || type == PRIVORAClassType.SocietyCount
            || type == PRIVORAClassType.ExpeditionMoney
            || type == PRIVORAClassType.GoldenAwardsCount)
        {
            itemImage_.sprite = CMM.current.ui.createSprite(type);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
            return;
        }
        // These types are built as entities. The icon comes from the entity's resId, while the
        // quality frame and debris tint both come from its qualityId.
        if (type== PRIVORAClassType.PRIVORAArmor
            || type== PRIVORAClassType.PRIVORAArmorDebris
            || type== PRIVORAClassType.PRIVORACardSoulStone
            || type== PRIVORAClassType.PRIVORAConsumeItem
            || type== PRIVORAClassType.PRIVORAConsumeItemDebris
            || type== PRIVORAClassType.PRIVORADesignScroll
            || type == PRIVORAClassType.PRIVORADesignScrollDebris
            || type == PRIVORAClassType.PRIVORAFetterLevelUpDebris
            || type == PRIVORAClassType.PRIVORAFreeArmorDebris
            || type == PRIVORAClassType.FreeArmorMaterial)
        {          
            // The cast yields null if the factory returns something other than a PRIVORAItem, and the
            // lines below would then throw.
            var item = PRIVORAEntityFactory.create(type,itemGroupItem.id) as PRIVORAItem;
            itemImage_.sprite = CMM.current.ui.createSprite(item.type,item.resId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            // Only these debris and soul-stone types show the debris overlay. The remaining types
            // in the branch hide it.
            if (type== PRIVORAClassType.PRIVORAArmorDebris 
                || type== PRIVORAClassType.PRIVORACardSoulStone
                || type== PRIVORAClassType.PRIVORAConsumeItemDebris
                || type == PRIVORAClassType.PRIVORADesignScrollDebris
                || type == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
                // A soul stone with id 99999 keeps the debris overlay hidden even though its type
                // would normally show it.
                if (type == PRIVORAClassType.PRIVORACardSoulStone && item.id == 99999)
                {
                    debirsAvatar_.gameObject.SetActive(false);
                }
                return;
            }
            debirsAvatar_.gameObject.SetActive(false);
            // Fetter level-up debris shows both fetter overlays, with the frame sprite chosen by
            // quality. Both stay hidden for id 99999.
            if (type== PRIVORAClassType.PRIVORAFetterLevelUpDebris)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<PRIVORAFetterLevelUpDebris>(item.qualityId);
                fetterImage_.gameObject.SetActive(item.id!=99999);
                fetterIconImage_.gameObject.SetActive(item.id != 99999);
                return;
            }
            return;
        }
        if (type== PRIVORAClassType.Badge)
        {
            // clubTeamLogo_ is only ever assigned here; every non-null load clears it first, so a
            // tile reused for another type opens that item's tip.
            var clubTeamLogo= PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubTeamLogo.resType,clubTeamLogo.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, clubTeamLogo.qualityId);
            clubTeamLogo_ = clubTeamLogo;
            return;
        }
        if (type== PRIVORAClassType.Jersey)
        {
           // A jersey's icon sprite comes from its resId, and its frame comes from qualityId, like
           // the other entity types.
           var jersey= PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
           itemImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(jersey.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, jersey.qualityId);
            return;
        }
        // Any other type only sets the icon. The quality frame and debris overlay keep whatever
        // state the previous load left on this tile.
        itemImage_.sprite = CMM.current.ui.createSprite(type);
    }
}
