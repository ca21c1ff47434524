/*
 * Fills one card cell in the player's card bag and opens the card's detail board when the cell is
 * clicked. loadData stores a BagCardUIWrapper and pushes the card's sprites, texts, stars, step
 * border and armor slots into the serialized widgets. It then decides whether to show the red
 * notification dot and which star effect to light. Refresh replays loadData with the stored
 * wrapper, and SyncClick hands that same wrapper to BallerInfoBoard. BagCardUIWrapper pairs a card
 * with its position in a shared array, so callers can step to the next or previous card with
 * wrap-around.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class CardBagItem : CCButtonClickBehaviour
{
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Image cardColorImg_;
    [SerializeField]
    protected Image positionColor_;
    [SerializeField]
    protected Text positionText_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text level_;
    [SerializeField]
    protected StarProgress stars_;
    [SerializeField]
    protected Image stepImg_;
    [SerializeField]
    protected ArmorUIMini armor1;
    [SerializeField]
    protected ArmorUIMini armor2;
    [SerializeField]
    protected ArmorUIMini armor3;
    [SerializeField]
    protected ArmorUIMini armor4;
    [SerializeField]
    protected ArmorUIMini armor5;
    [SerializeField]
    protected ArmorUIMini armor6;
    [SerializeField]
    protected RectTransform armorsTrans_;
    [SerializeField]
	protected Image redPoint_;
    [SerializeField]
	protected Image countryImage_;
    [SerializeField]
	protected CardBagItemStarFX starImgFx1_;
    [SerializeField]
	protected CardBagItemStarFX starImgFx2_;
    [SerializeField]
	protected CardBagItemStarFX starImgFx3_;
    [SerializeField]
	protected CardBagItemStarFX starImgFx4_;
    [SerializeField]
	protected CardBagItemStarFX starImgFx5_;
    [SerializeField]
	protected Image FIFAAbility_;
    [SerializeField]
    protected Image stateBuffImage_;

    bool isShowRedPoint_ = false;
    bool hasArmor_ = false;
    /// <summary>
    /// Opens BallerInfoBoard with the wrapper from the last loadData, then waits for the end of the
    /// frame.
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<BallerInfoBoard>().loadData(bagCardWrapper_, false);
        yield return new WaitForEndOfFrame();
    }
    Card soulStoneCard_;
    Card[] soulStoneCards_;
    CCAction[] fadingActions_;

    /// <summary>
    /// Returns the first child CardBagItemStarFX whose GameObject name matches exactly, or null.
    /// Without includeInactive, Unity skips inactive children, so the lookup only finds effects
    /// that are active; loadData caches each result in its field and does not search again once the
    /// field is set.
    /// </summary>
    private CardBagItemStarFX getStarFX(string fxName)
    {
        CardBagItemStarFX res = null;
        foreach (CardBagItemStarFX starFX in this.GetComponentsInChildren<CardBagItemStarFX>())
        {
            if (starFX.gameObject.name.Equals(fxName))
            {
                res = starFX;
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// Needs bagCardWrapper_ to be set first, by an earlier loadData or by assignment.
    /// </summary>
    public void Refresh()
    {
        loadData(this.bagCardWrapper_);
    }
    public BagCardUIWrapper bagCardWrapper_;
    /// <summary>
    /// The red-dot rules below run in sequence, so a later rule overrides an earlier one.
    /// </summary>
    public virtual void loadData(BagCardUIWrapper bagCardWrapper)
    {
        #region 获取fx
        // Fills any effect field not wired in the Inspector from children named a0fx to a4fx, one
        // per star level from 0 to 4.
        if (this.starImgFx1_ == null)
        {
            this.starImgFx1_ = this.getStarFX("a0fx");
        }
        if (this.starImgFx2_ == null)
        {
            this.starImgFx2_ = this.getStarFX("a1fx");
        }
        if (this.starImgFx3_ == null)
        {
            this.starImgFx3_ = this.getStarFX("a2fx");
        }
        if (this.starImgFx4_ == null)
        {
            this.starImgFx4_ = this.getStarFX("a3fx");
        }
        if (this.starImgFx5_ == null)
        {
            this.starImgFx5_ = this.getStarFX("a4fx");
        }
        // All effects start hidden, so after a reload only the one chosen by the soul stone rule
        // is visible.
        if (this.starImgFx1_ != null)
        {
            this.starImgFx1_.gameObject.SetActive(false);
        }
        if (this.starImgFx2_ != null)
        {
            this.starImgFx2_.gameObject.SetActive(false);
        }
        if (this.starImgFx3_ != null)
        {
            this.starImgFx3_.gameObject.SetActive(false);
        }
        if (this.starImgFx4_ != null)
        {
            this.starImgFx4_.gameObject.SetActive(false);
        }
        if (this.starImgFx5_ != null)
        {
            this.starImgFx5_.gameObject.SetActive(false);
        }
        #endregion
        this.redPoint_.gameObject.SetActive(false);
        this.bagCardWrapper_ = bagCardWrapper;
        Card bagCard = this.bagCardWrapper_.bagCard;
        this.avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, bagCard.resId);
        this.countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(bagCard.countryId);
        this.stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(bagCard.CardState);
        // The label uses this ability value; the evolution lookup below calls the same method with
        // false and may get a different value.
        int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(bagCard);
      Sprite FIFATextImage = CMM.current.ui.createSprite<DrawCardTextImage>(showFIFAAbility);
        this.FIFAAbility_.sprite = FIFATextImage;
        
        this.positionColor_.sprite = CMM.current.ui.createSprite<CardPostion>((int)CardPositionExtend.mini(bagCard.footballerPosition1));
        this.positionText_.text = GM.current.playerClub.getCardPosChName(bagCard.footballerPosition1);
        this.name_.text = bagCard.name;
        this.level_.text = "Lv." + bagCard.level;
        this.stars_.value = bagCard.star;
        // A borderResId of 0 means there is no step border, so the image is hidden instead of a
        // sprite being loaded.
        if (bagCard.stepsLayer.borderResId == 0)
        {
            this.stepImg_.gameObject.SetActive(false);
        }
        else
        {
            this.stepImg_.gameObject.SetActive(true);
            this.stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(bagCard.stepsLayer.borderResId);
        }
        // Slot widgets map to armors[0] through armors[5] with slot numbers 1 to 6; unassigned
        // widgets are skipped.
        if (this.armor1 != null)
        {
            this.armor1.loadData(bagCard, bagCard.armors[0], 1);
        }
        if (this.armor2 != null)
        {
            this.armor2.loadData(bagCard, bagCard.armors[1], 2);
        }
        if (this.armor3 != null)
        {
            this.armor3.loadData(bagCard, bagCard.armors[2], 3);
        }
        if (this.armor4 != null)
        {
            this.armor4.loadData(bagCard, bagCard.armors[3], 4);
        }
        if (this.armor5 != null)
        {
            this.armor5.loadData(bagCard, bagCard.armors[4], 5);
        }
        if (this.armor6 != null)
        {
            this.armor6.loadData(bagCard, bagCard.armors[5], 6);
        }
		// Dot rule: a card with at least one star and some armor it is not wearing.
		if (this.bagCardWrapper_.bagCard.star > 0 && this.bagCardWrapper_.bagCard.isHasArmorNoWear ())
        {
            this.redPoint_.gameObject.SetActive(true);
        }
		// Cards with zero stars clear the dot here, but the soul stone, step and fetter rules can
		// still turn it back on.
		if (this.bagCardWrapper_.bagCard.star < 1)
        {
            this.redPoint_.gameObject.SetActive(false);

        }
		// Stones held are the number on the CardSoulStone item whose id equals the card id; with
		// no such item the count is 0.
		Item sourceItem = GM.current.playerClub.items.Where((Item a) => a.type == ClassType.CardSoulStone && a.id == this.bagCardWrapper_.bagCard.id).FirstOrDefault();
        int sourceCount = sourceItem == null ? 0 : sourceItem.number;
		showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(bagCard,false);
        // The required stones come from the first CardStarEvolution row that matches both the
        // ability value and the current star level. For example, holding 30 stones against a row
        // requiring 30 shows the dot, while holding 29 does not.
        int soulStoneCount = CCEntityFactory.createBySource<CardStarEvolution>().Where((CardStarEvolution a) => a.FIFAAbilityLevel== showFIFAAbility).Where((CardStarEvolution a) => a.starLevel == this.bagCardWrapper_.bagCard.star).FirstOrDefault().soulStoneCount;
        if (sourceCount >= soulStoneCount)
        {
            this.redPoint_.gameObject.SetActive(true);
            // The effect lit is the one for the current star: star 0 lights the first, and so on
            // up to star 4; at star 5 or above none is lit.
            if (this.starImgFx1_ != null && this.bagCardWrapper_.bagCard.star == 0)
            {
                this.starImgFx1_.gameObject.SetActive(true);
            }
            if (this.starImgFx2_ != null && this.bagCardWrapper_.bagCard.star == 1)
            {
                this.starImgFx2_.gameObject.SetActive(true);
            }
            if (this.starImgFx3_ != null && this.bagCardWrapper_.bagCard.star == 2)
            {
                this.starImgFx3_.gameObject.SetActive(true);
            }
            if (this.starImgFx4_ != null && this.bagCardWrapper_.bagCard.star == 3)
            {
                this.starImgFx4_.gameObject.SetActive(true);
            }
            if (this.starImgFx5_ != null && this.bagCardWrapper_.bagCard.star == 4)
            {
                this.starImgFx5_.gameObject.SetActive(true);
            }
        }
        if(this.bagCardWrapper_.bagCard.canStepUp())
        {
            this.redPoint_.gameObject.SetActive(true);
           
        }
        if (this.bagCardWrapper_.bagCard.canLevelUpFetter())
        {
            this.redPoint_.gameObject.SetActive(true);

        }
        // Last rule: a rented card never shows the dot, whatever the earlier rules set.
        if (GM.current.playerClub.isRentCardId(this.bagCardWrapper_.bagCard.id))
        {
            this.redPoint_.gameObject.SetActive(false);
        }
    }

    public void enableFX()
    {
        
    }
}

/// <summary>
/// The array is held by reference, so every wrapper made by next or pre points to the same array.
/// </summary>
public sealed class BagCardUIWrapper
{
    public Card bagCard;
    int index;
    Card[] bagCards;
    public BagCardUIWrapper(Card[] bagCards, int index)
    {
        this.bagCards = bagCards;
        this.index = index;
        bagCard = bagCards[index];
    }
    /// <summary>
    /// Steps forward with wrap-around: with 5 cards, index 4 goes to 0.
    /// </summary>
    public BagCardUIWrapper next()
    {
        int index = this.index + 1;
        if (index >= bagCards.Length)
        {
            index = 0;
        }
        return new BagCardUIWrapper(this.bagCards, index);
    }
    /// <summary>
    /// Steps back with wrap-around: with 5 cards, index 0 goes to 4.
    /// </summary>
    public BagCardUIWrapper pre()
    {
        int index = this.index - 1;
        if (index < 0)
        {
            index = bagCards.Length - 1;
        }
        return new BagCardUIWrapper(this.bagCards, index);
    }
}
