/*
 * A card-style reward cell that fills its inherited card visuals from an item-group entry and can
 * open a common tip about it. loadData builds a card entity from the entry's id and hides the
 * badges and effects. It then sets the name, position, flag, avatar, quality frames and year, and
 * re-enables the badge that matches the entry's class type. The optional tip button starts a
 * coroutine that replaces any tip this cell opened with a new one for the stored entry.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableCradBoardItem : PRIVORADrawCardItem
{
    public PRIVORAItemGroupItem ItemGroupItem_;
    protected PRIVORACommonTip tip_;
    [SerializeField]
    protected Button tipButton_;
    // Use this for initialization
    void Awake () {
        // Prefabs without a tip button still work; the cell simply opens no tip.
        if(tipButton_ != null)
        {
            tipButton_.onClick.AddListener(click);
        }

    }

    /// <summary>
    /// 加载方法
    /// </summary>
    public void loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        ItemGroupItem_ = itemGroupItem;
        PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
        PRIVORAClassType type = itemGroupItem.type;
        // These extras start hidden so a reused cell does not keep the badges of an earlier entry;
        // purpleFx_ and yellowFx_ stay hidden after this method.
        fetterImage_.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        purpleFx_.gameObject.SetActive(false);
        yellowFx_.gameObject.SetActive(false);

        name_.text = card.name;
        position_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
        country_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(card.countryId);
        avatar_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);
        var fifaAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        // Composed cards use ability plus 10 as the sprite key, e.g. ability 3 gives 13 for the
        // frame and 113 for the cell. The cell sprite key is always the frame key plus 100.
        if (card.composeId == 0)
        {
            qulityImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifaAbility);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifaAbility + 100);
        }
        else
        {
            var composeAbility = 10 + fifaAbility;
            qulityImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(composeAbility);
            qulityCellImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(composeAbility + 100);
        }
        if (card.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<PRIVORAComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else
        {
            composeYear_.gameObject.SetActive(false);
        }
        if (type == PRIVORAClassType.PRIVORACardSoulStone)
        {
            debirsAvatar_.gameObject.SetActive(true);
        }
        if (type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            fetterImage_.gameObject.SetActive(true);
        }
    }
    void click()
    {
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    protected IEnumerator OnTipClick()
    {
        // Without a loaded entry there is nothing to describe, so no tip opens.
        if (ItemGroupItem_ == null)
        {
            yield break;
        }
        // Destroying the previous tip first keeps at most one tip from this cell open.
        if (tip_ != null)
        {
            DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }
        tip_ = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
        tip_.loadData(ItemGroupItem_.type, ItemGroupItem_.id);
    }
}
