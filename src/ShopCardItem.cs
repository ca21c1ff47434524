/*
 * Displays one player card in a shop or lineup slot. loadData fills the name, position, avatar,
 * country, colour frame, level, stars and step border, and picks an effect from the card's
 * ability. When club data is given, the card is also rated against the club's formation, using the
 * item's sibling index as its slot, to show one coloured arrow and the captain badge. A click
 * opens the player info board if setIsShopClick flagged the item as a shop item, otherwise a
 * lineup tip with the formation ability value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCardItem : MonoBehaviour {
    [SerializeField] protected Image colorImage_;
    [SerializeField] protected Image colorCellImage_;
    [SerializeField] protected Image clubImage_;
    [SerializeField] protected Image countryImage_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected Image avatarImage_;
    [SerializeField] protected Text position1Text_;
    [SerializeField] protected Text levelText_;
    [SerializeField] protected RectTransform yellowArrows_;                 // 黄色箭头
    [SerializeField] protected RectTransform orangeArrows_;         // 橙色箭头
    [SerializeField] protected RectTransform redArrows_;            // 红色箭头
    [SerializeField] protected StarProgress stars_;
    [SerializeField] protected Image stepImg_;
    [SerializeField] protected Button button_;
    [SerializeField] protected Image captain_;
    [SerializeField] protected GameObject effectYellow_;//黄色平局三维
    [SerializeField] protected GameObject effectPurplr_;//紫色平局三维

    Card card_;
    ArenaClub clubData_;
    /// <summary>
    /// Set by setIsShopClick; button_click uses it to choose which board to open.
    /// </summary>
    bool b_isShopClick_ = false;
	// Use this for initialization
	void Awake () {
        effectPurplr_.gameObject.SetActive(false);
        effectYellow_.gameObject.SetActive(false);
        captain_.gameObject.SetActive(false);
	}

    public void loadData(Card card,ArenaClub clubData = null){
        this.card_ = card;
        if (clubData != null)
        {
            this.clubData_ = clubData;
            resetAbilityValue();
        }
        nameText_.text = card.name;
        position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = card.footballerPosition1.mini().color();
        base.gameObject.name = card.name;
        avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        // With true, the result is the sprite id for the colour frame; the matching cell sprite
        // uses that id plus 100.
        int data = GM.current.playerClub.getCardFIFAAbility(card, true);
        if (card_.composeId == 0)
        {
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(data);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(data + 100);
        }
        else
        {
            // Composed cards (composeId not zero) shift the sprite ids by 10; a result of 3 gives
            // frame 13 and cell 113.
            int tmpdata = 10 + data;
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(tmpdata);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(tmpdata + 100);
        }

        // With false, the result is compared with 4 and 5 to switch on the purple or yellow
        // effect; any other value switches on neither.
        data = GM.current.playerClub.getCardFIFAAbility(card,false);
        if (data == 4)
        {
            effectPurplr_.gameObject.SetActive(true);
        }
        else if (data == 5)
        {
            effectYellow_.gameObject.SetActive(true);
        }
        levelText_.text = card.level.ToString();
        stars_.value = card.star;
        // A border resource id of 0 means the card has no step border, so the image is hidden.
        if (card.stepsLayer.borderResId == 0)
        {
            stepImg_.gameObject.SetActive(false);
        }
        else
        {
            stepImg_.gameObject.SetActive(true);
            stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card.stepsLayer.borderResId);
        }
    }

    /// <summary>
    /// 商店点击
    /// </summary>
    public void setIsShopClick(bool b_isShopClick)
    {
        b_isShopClick_ = b_isShopClick;
    }

    /// <summary>
    /// 获取卡牌数据
    /// </summary>
    /// <returns></returns>
    public Card getBagCard()
    {
        return card_;
    }

    public void resetAbilityValue()
    {
        // The item's position among its siblings is taken as its formation slot, so the items must
        // be ordered like the formation's slots.
        int index = getLineupFormationIndex();
        var formation = CCEntityFactory.create<Formation>(clubData_.formationId);
        var cutValue = card_.getPositionCutByFormation(formation, index);

        // All three arrows are hidden first, so at most one is showing after the checks below.
        yellowArrows_.gameObject.SetActive(false);
        orangeArrows_.gameObject.SetActive(false);
        redArrows_.gameObject.SetActive(false);
        // The thresholds come from range entry 1. A cut at or below level1 shows red, up to level2
        // shows orange, and below level3 shows yellow; level3 or above shows none. With levels 5,
        // 10 and 15, a cut of 12 shows yellow.
        var levelValue = CCEntityFactory.create<PositionCutImageRange>(1);
        //红色
        if (cutValue <= levelValue.level1)
            redArrows_.gameObject.SetActive(true);
        //橙色
        else if (cutValue > levelValue.level1 && cutValue <= levelValue.level2)
            orangeArrows_.gameObject.SetActive(true);
        //黄色
        else if (cutValue > levelValue.level2 && cutValue < levelValue.level3)
            yellowArrows_.gameObject.SetActive(true);
        
        showCaptain(clubData_.captainCardId == card_.id);
    }

    public void showCaptain(bool show)
    {
        captain_.gameObject.SetActive(show);
    }

    int getAbilityValue()
    {
        int index = getLineupFormationIndex();
        var formation = CCEntityFactory.create<Formation>(clubData_.formationId);
        return card_.getAbilityValueByFormation(formation, index);
    }

    int getLineupFormationIndex()
    {
        return this.transform.GetSiblingIndex();
    }

    void button_click()
    {
        if (b_isShopClick_)
        {
            // The info board takes a wrapper over a one-card array, opened at index 0.
            Card[] cards = { card_ };
            var wrapper = new BagCardUIWrapper(cards, 0);
            CMM.current.ui.show<BallerInfoBoard>().loadData(wrapper, true);
            return;
        }
        // getAbilityValue reads clubData_, so this path relies on loadData having received club
        // data.
        CMM.current.ui.show<LineupCardTip>().loadData(card_, this.transform.parent, this.getAbilityValue());
    }
}
