/*
 * Renders one attachment row. loadData picks sprites for the icon, quality frame and debris
 * overlay from the accessory's ClassType. It shows a count only when the amount is above one.
 * Clicking the row opens a CommonTip under boardParent, which the creating popup sets after
 * loadData. A type not handled in the switch gets no sprites set: only the fetter images are
 * hidden and the count is applied. soulStoneAvatar_ is switched off in several branches and
 * switched on in none.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// This class is in charge of displaying an item
/// </summary>
public class SysMailItemConfirmAccessory : CCMaskBehaviour {
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Image soulStoneAvatar_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Image fetterImage_;
    [SerializeField]
    protected Image fetterIconImage_;
    [SerializeField]
    protected Button tipButton_;
    protected CommonTip tip_;

    public Transform boardParent;

    protected Accessory accessory_;

    private void Awake() {
        tipButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Both fetter images are hidden first; only the FetterLevelUpDebris branch can turn them back
    /// on.
    /// </summary>
    public void loadData(Accessory accessory) {

        fetterImage_.gameObject.SetActive(false);
        fetterIconImage_.gameObject.SetActive(false);

        accessory_ = accessory;
        switch (accessory.type) {
        case ClassType.Card:
            // The card is searched by id among all cards the factory creates from its source. If
            // none matches, FirstOrDefault returns null and the resId read on the next line
            // throws.
            Card item = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite(accessory.type, item.resId);
            
            // The card's frame is keyed by the value getCardFIFAAbility returns for this card, not
            // by a quality id.
            var abilID = GM.current.playerClub.getCardFIFAAbility(item, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, abilID);

            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
            break;
        // Currency-like types use one sprite per type, with no id. qualityAvatar_ is not touched
        // here, so the frame keeps whatever it showed before.
        case ClassType.Money:
        case ClassType.Diamond:
        case ClassType.TacticsMoney:
        case ClassType.ClubExp:
        case ClassType.Energy:
        case ClassType.PopularityNumbers:
        case ClassType.LeagueCount:
        case ClassType.SocietyCount:
        case ClassType.ExpeditionMoney:
        case ClassType.VIPExp:
        case ClassType.GoldenAwardsCount:
        case ClassType.SocietyReputationPoints:
        case ClassType.SocietyMoney:
            itemAvatar_.sprite = CMM.current.ui.createSprite(accessory.type);
            debirsAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
            break;
        case ClassType.Armor:
        case ClassType.ArmorDebris:
        case ClassType.CardSoulStone:
        case ClassType.ConsumeItem:
        case ClassType.ConsumeItemDebris:
        case ClassType.DesignScroll:
        case ClassType.DesignScrollDebris:
        case ClassType.FetterLevelUpDebris:
        case ClassType.FreeArmorDebris:
        case ClassType.FreeArmorMaterial:
            // The cast uses as, so an entity that is not an Item yields null, and the qualityId
            // read then throws.
            Item accessoryItem = (CCEntityFactory.create(accessory.type, accessory.id)) as Item;
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, accessoryItem.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(accessoryItem.type, accessoryItem.resId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, accessoryItem.qualityId);
            // The debris overlay, tinted by quality, is shown for these five debris-style types.
            // For example, a CardSoulStone with id 99999 hides the overlay again, while
            // ConsumeItemDebris always keeps it on.
            if (accessory.type == ClassType.ArmorDebris || accessory.type == ClassType.CardSoulStone ||
                accessory.type == ClassType.ConsumeItemDebris || accessory.type == ClassType.DesignScrollDebris || accessory.type == ClassType.FreeArmorDebris) {
                debirsAvatar_.gameObject.SetActive(true);
                if (accessory.type == ClassType.CardSoulStone && accessoryItem.id == 99999) {
                    debirsAvatar_.gameObject.SetActive(false);
                    soulStoneAvatar_.gameObject.SetActive(false);
                }
                if (accessory.type == ClassType.ConsumeItemDebris) {
                    debirsAvatar_.gameObject.SetActive(true);
                    soulStoneAvatar_.gameObject.SetActive(false);
                }
            } else {
                debirsAvatar_.gameObject.SetActive(false);
                soulStoneAvatar_.gameObject.SetActive(false);
                // Within this else, only FetterLevelUpDebris shows the fetter frame, chosen by
                // quality, and its icon; both stay hidden when the id is 99999.
                if (accessory.type == ClassType.FetterLevelUpDebris) {
                    fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(accessoryItem.qualityId);
                    fetterImage_.gameObject.SetActive(accessoryItem.id != 99999);
                    fetterIconImage_.gameObject.SetActive(accessoryItem.id != 99999);
                }
            }
            break;
        // The badge sprite's type comes from the logo's resType cast to ClassType. The frame is
        // always quality 5, whatever the logo.
        case ClassType.Badge:
            ClubTeamLogo teamLogo = CCEntityFactory.create<ClubTeamLogo>(accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)teamLogo.resType, teamLogo.resId);

            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            break;
        case ClassType.SecretaryCloth:
            AssistantJersey assistantJersey = CCEntityFactory.create<AssistantJersey>(accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);

            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, assistantJersey.qualityId);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            break;
        // Jerseys show no quality frame at all.
        case ClassType.Jersey:
            CardJersey cardJersey = CCEntityFactory.create<CardJersey>(accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);

            qualityAvatar_.gameObject.SetActive(false);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            break;
        case ClassType.SecretaryFashionCloth:
            AssistantJerseyFashion jerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(accessory.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(jerseyFashion.badgeId);

            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, jerseyFashion.qualityId);
            soulStoneAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            break;
        }
        // Example: number 3 shows "3", while a number of 1 or 0 hides the count.
        if (accessory.number > 1) {
            count_.gameObject.SetActive(true);
            count_.text = accessory.number.ToString();
        } else {
            count_.gameObject.SetActive(false);
        }
    }

    protected void click() {
        StartCoroutine(OnTipClick());
    }
    /// <summary>
    /// Finger click to show properties
    /// / Click para ver propiedades
    /// </summary>
    protected IEnumerator OnTipClick() {

        // No tip opens if loadData never ran. Otherwise each click creates a new CommonTip under
        // boardParent.
        if (accessory_ == null) {
            yield break;
        }

        tip_ = CMM.current.ui.show<CommonTip>(boardParent);
        tip_.loadData(accessory_.type, accessory_.id);
    }
}
