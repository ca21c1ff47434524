/*
 * Fills one card entry from the card created by the item id: avatar, name, frame colours chosen by
 * the club's ability value for that card, and an optional compose-year badge. It also shows either
 * a fragment or a fetter icon depending on item type.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 砸蛋碎片展示
/// </summary>
public class BuySoulStoneBoxItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image avater_;
    [SerializeField]
    protected Image colorImage_;
    [SerializeField]
    protected Image colorCellImage_;
    [SerializeField]
    protected Image composeYear_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Image fragmentImage_;
    [SerializeField]
    protected Image fetterImage_;

    public void loadData(ItemGroupItem item)
    {
        avater_.gameObject.SetActive(true);
        // Exactly one icon is visible: fetter for FetterLevelUpDebris, fragment for anything else.
        fragmentImage_.gameObject.SetActive(item.type ==ClassType.FetterLevelUpDebris ? false : true);
        fetterImage_.gameObject.SetActive(item.type == ClassType.FetterLevelUpDebris);
        var card = CCEntityFactory.create<Card>(item.id);
        avater_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        nameText_.text = card.name;
        int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card);
        // Uncomposed cards use the ability as colour id, composed ones 10 plus it; the cell sprite
        // adds 100. Ability 3 composed gives 13 and 113.
        if (card.composeId == 0)
        {
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility + 100);
        }
        else
        {
            int color_id = 10 + fifaAbility;
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(color_id);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(color_id + 100);
        }

        // A compose year of 0 hides the badge.
        if (card.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else
        {
            composeYear_.gameObject.SetActive(false);
        }
    }
}
