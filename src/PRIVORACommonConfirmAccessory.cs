/*
 * Fills one reward slot of a confirmation panel from a PRIVORAItemGroupItem. The loadData
 * coroutine first resets the slot: the debris marker, border and prop-card overlay are hidden and
 * the count is shown. It then takes one branch by item type, and each branch sets the main sprite,
 * the border sprite and the name from its own lookup through PRIVORAEntityFactory and
 * CMM.current.ui.createSprite. After the branches, a core-game-prop check can replace the main
 * sprite, and setTextNumber runs last on itemGroupItem_, which loadData stores before branching.
 * The int overload draws a badge from a PRIVORAClubTeamLogo id alone, hiding the count and leaving
 * the name untouched.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every serialized Image and Text field must be assigned in the prefab, since loadData
/// dereferences each of them on every call.
/// </summary>
public class PRIVORACommonConfirmAccessory : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text rewardGroupCountText_;

    [SerializeField]
    protected Image rewardGroupImage_;

    [SerializeField]
    protected Image bgBorder_;

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text name_;

    /// <summary>
    /// Set by loadData before any branch runs and read later by setTextNumber.
    /// </summary>
    protected PRIVORAItemGroupItem itemGroupItem_;

    [SerializeField]
    protected Image propCardImage_;

    /// <summary>
    /// Copy of the type taken at the start of loadData. The branch choice and the final
    /// core-game-prop check use this copy, so the CardToCardSoulStone rewrite of itemGroupItem.type
    /// does not change which branch ran.
    /// </summary>
    private PRIVORAClassType groupItemType;

    /// <summary>
    /// Reads the main reward image's world position from its transform at call time, so it follows
    /// the current layout.
    /// </summary>
    public Vector3 loadFxPodition()
    {
        return rewardGroupImage_.transform.position;
    }

    public IEnumerator loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        this.groupItemType = itemGroupItem.type;
        // The whole card table is loaded up front, though only the two soul-stone branches read
        // it.
        var cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        int cardResourceID = 0;
        itemGroupItem_ = itemGroupItem;
        // Every optional element is reset first, so a slot reused for another type keeps no
        // overlay from the last one; each branch then turns on only what it needs.
        this.debirsAvatar_.gameObject.SetActive(false);
        this.bgBorder_.gameObject.SetActive(false);
        this.propCardImage_.gameObject.SetActive(false);
        this.rewardGroupCountText_.gameObject.SetActive(true);
        // For these types the reward id is not an entity id, so the name comes from the
        // PRIVORAItemType row whose id equals the numeric value of the type.
        if (this.groupItemType == PRIVORAClassType.ClubExp || this.groupItemType == PRIVORAClassType.Money || this.groupItemType == PRIVORAClassType.Diamond || this.groupItemType == PRIVORAClassType.TacticsMoney ||
            this.groupItemType == PRIVORAClassType.QualifyScore ||
            this.groupItemType == PRIVORAClassType.DoubleScore ||
            this.groupItemType == PRIVORAClassType.Energy ||
            this.groupItemType == PRIVORAClassType.PopularityNumbers ||
            this.groupItemType == PRIVORAClassType.LeagueCount ||
            this.groupItemType == PRIVORAClassType.HonorCup ||
            this.groupItemType == PRIVORAClassType.SocietyCount ||
            this.groupItemType == PRIVORAClassType.ExpeditionMoney ||
            this.groupItemType == PRIVORAClassType.GoldenAwardsCount ||
            this.groupItemType == PRIVORAClassType.PVPScore ||
            this.groupItemType == PRIVORAClassType.SocietySum ||
            this.groupItemType == PRIVORAClassType.SocietyLeaguePoints ||
            this.groupItemType == PRIVORAClassType.SocietyReputationPoints||
            this.groupItemType == PRIVORAClassType.SocietyMoney
            )
        {
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(this.groupItemType);
            this.bgBorder_.gameObject.SetActive(false);
            // The border sprite is set with index 1, but its object stays hidden for these
            // currency-like types.
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor,1);
            var itemType = PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => a.id == (int)itemGroupItem.type);
            this.name_.text = itemType.name;
        }
        else if (this.groupItemType == PRIVORAClassType.PRIVORACardSoulStone)
        {
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORAItem;
            // An id of 99999 skips the card table and the debris marker and is passed straight
            // through as the sprite resource id.
            if (itemGroupItem.id == 99999)
            {
                this.debirsAvatar_.gameObject.SetActive(false);
                cardResourceID = 99999;
            }
            else
            {
                this.debirsAvatar_.gameObject.SetActive(true);
                // Every pass assigns the same value, so cardResourceID ends as the resId of the
                // first card whose id equals the reward id; with an empty card table it stays 0.
                for (int i = 0, max = cards.Length; i < max; i++)
                {
                    cardResourceID = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                }
            }

            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(this.groupItemType, cardResourceID);
            // The border and the debris marker are both chosen by the item's qualityId, so they
            // share the same quality index.
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            this.debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, groupItem.qualityId);
            this.bgBorder_.gameObject.SetActive(true);
            this.name_.text = groupItem.name;
        }
        else if (this.groupItemType == PRIVORAClassType.PRIVORAArmorDebris || this.groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris || this.groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris || this.groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris || this.groupItemType == PRIVORAClassType.PRIVORACoreGameProp || this.groupItemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORAItem;
            // These types take the sprite from the item's own resId, not from the card table as
            // the soul-stone branch does.
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(this.groupItemType, groupItem.resId);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            this.debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, groupItem.qualityId);
            // Only the four debris types show the debris marker; core-game props and skill books
            // keep it hidden.
            if (this.groupItemType == PRIVORAClassType.PRIVORAArmorDebris || this.groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris ||
                this.groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris || this.groupItemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                this.debirsAvatar_.gameObject.SetActive(true);
                // This condition can never be true here, because the enclosing branch has already
                // ruled out PRIVORACardSoulStone.
                if (this.groupItemType == PRIVORAClassType.PRIVORACardSoulStone && groupItem.id == 99999)
                {
                    this.debirsAvatar_.gameObject.SetActive(false);
                }
            }
            else
            {
                this.debirsAvatar_.gameObject.SetActive(false);
            }
            this.bgBorder_.gameObject.SetActive(true);
            this.name_.text = groupItem.name;
        }
        else if (this.groupItemType == PRIVORAClassType.Badge)
        {
            // Badges and jerseys hide the count. setTextNumber only ever hides it, so it stays
            // hidden for this entry.
            this.rewardGroupCountText_.gameObject.SetActive(false);
            this.debirsAvatar_.gameObject.SetActive(false);
            var logo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            // The logo's resType is cast to PRIVORAClassType and chooses which sprite family the resId
            // belongs to.
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)logo.resType, logo.resId);
            this.bgBorder_.gameObject.SetActive(true);
            // The border index is the logo's qualityId, while the main sprite came from the logo's
            // own resType and resId.
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, logo.qualityId);
            // The name is cleared rather than filled, so a reused slot shows no stale name.
            this.name_.text = string.Empty;
        }
        else if (this.groupItemType == PRIVORAClassType.Jersey)
        {
            this.rewardGroupCountText_.gameObject.SetActive(false);
            this.debirsAvatar_.gameObject.SetActive(false);
            var jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(jersey.resId);
            this.bgBorder_.gameObject.SetActive(true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, jersey.qualityId);
            this.name_.text = jersey.name;
        }
        else if (this.groupItemType == PRIVORAClassType.Card)
        {
            var card = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
            this.debirsAvatar_.gameObject.SetActive(false);
            this.bgBorder_.gameObject.SetActive(true);
            // The main image is explicitly made active here, since the reset step at the top never
            // touches it.
            this.rewardGroupImage_.gameObject.SetActive(true);

            // For cards the border index is not a quality id but the value returned by
            // getCardFIFAAbility(card, true), passed as the NewItemColor index.
            var resourceId = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, resourceId);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
            this.name_.text = card.name;
        }
        else if (this.groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            // Same lookups as the fallback path, but the sprite uses the item's resId and the
            // debris marker stays hidden.
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORAItem;
            this.debirsAvatar_.gameObject.SetActive(false);
            this.bgBorder_.gameObject.SetActive(true);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(this.groupItemType, groupItem.resId);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            this.name_.text = groupItem.name;
        }
        else if (this.groupItemType == PRIVORAClassType.CardToCardSoulStone)
        {
            // The reward is treated as a plain soul stone from here on. This changes the caller's
            // PRIVORAItemGroupItem instance, so later readers see PRIVORACardSoulStone.
            if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone)
            {
                itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
            }
            // itemGroupItem.type is now PRIVORACardSoulStone, so the item is created as a soul
            // stone with the same id.
            var groupItem = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
            // As in the soul-stone branch, the card with the reward's id supplies the sprite
            // resource. There is no 99999 special case here, and the debris marker is always
            // shown.
            for (int i = 0, max = cards.Length; i < max; i++)
            {
                cardResourceID = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
            }
            this.debirsAvatar_.gameObject.SetActive(true);
            this.bgBorder_.gameObject.SetActive(true);
            this.rewardGroupImage_.gameObject.SetActive(true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            this.debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, groupItem.qualityId);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, cardResourceID);
            this.name_.text = groupItem.name;
        }
        else if (this.groupItemType == PRIVORAClassType.SecretaryCloth)
        {
            // The sprite comes from the fashion's badgeId, not a resId, and the border uses the
            // fixed NewItemColor index 5 instead of a quality.
            var jersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(jersey.badgeId);
            this.name_.text = jersey.name;
            this.bgBorder_.gameObject.SetActive(true);
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
        }
        else if (this.groupItemType == PRIVORAClassType.PRIVORAConsumeItem)
        {
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORAItem;
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            // The sprite family comes from groupItem.type, the item's own type, not from the
            // reward's type.
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItem.type, groupItem.resId);
            this.bgBorder_.gameObject.SetActive(true);
            this.name_.text = groupItem.name;
        }
        else
        {
            // Fallback for every other type: the reward id itself serves as the sprite resource
            // id, and the cast to PRIVORAItem must succeed for the quality and name reads.
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORAItem;
            this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, groupItem.qualityId);
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(this.groupItemType, itemGroupItem.id);
            this.bgBorder_.gameObject.SetActive(true);
            this.name_.text = groupItem.name;
        }

        // Runs after the branch chain, so for a core-game prop it can replace the resId sprite set
        // above.
        if (this.groupItemType == PRIVORAClassType.PRIVORACoreGameProp)
        {
            var groupItem = PRIVORAEntityFactory.create(this.groupItemType, itemGroupItem.id) as PRIVORACoreGameProp;
            // When goodsType is 10, the slot shows the card named by transferCard and turns on the
            // propCardImage_ overlay; other goods types keep the prop's own sprite.
            if (groupItem.goodsType == 10)
            {
                var card = PRIVORAEntityFactory.create<PRIVORACard>(groupItem.transferCard);
                this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                this.propCardImage_.gameObject.SetActive(true);
            }
        }

        // The count is filled only after the branch has settled its visibility, because
        // setTextNumber can hide it but never show it.
        this.setTextNumber();
        // A caller that yields on this coroutine resumes only after the current frame has
        // rendered.
        yield return new WaitForEndOfFrame();
    }

    public void loadData(int badge)
    {
        this.rewardGroupCountText_.gameObject.SetActive(false);
        this.debirsAvatar_.gameObject.SetActive(false);
        // Linear search over every logo. The badge id must match a row, since logo is dereferenced
        // right after.
        var logo = UniLinq.Enumerable.FirstOrDefault(PRIVORAEntityFactory.createBySource<PRIVORAClubTeamLogo>(), (a => { return a.id == badge; }));
        // resType picks the sprite family: 202 maps to CardCountry, 21 to Card and 203 to
        // ClubAvatar. Any other value leaves the previous sprite in place.
        if (logo.resType == 202)
        {
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.CardCountry, logo.resId);
        }
        else if (logo.resType == 21)
        {
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, logo.resId);
        }
        else if (logo.resType == 203)
        {
            this.rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.ClubAvatar, logo.resId);
        }
        this.bgBorder_.gameObject.SetActive(true);
        // The border index here is the logo's resId, whereas the coroutine's Badge branch uses
        // qualityId.
        this.bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, logo.resId);
    }

    /// <summary>
    /// This only ever hides the count. loadData shows the count again before the branches run, so
    /// a pooled instance given a nonzero count shows it.
    /// </summary>
    protected virtual void setTextNumber()
    {
        // The text is set even for zero, so the hidden label still holds "0".
        this.rewardGroupCountText_.text = this.itemGroupItem_.number.ToString();
        if (this.itemGroupItem_.number == 0)
        {
            this.rewardGroupCountText_.gameObject.SetActive(false);
        }
    }
}
