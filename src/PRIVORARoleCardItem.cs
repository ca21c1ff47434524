/*
 * Fills a player card row from a PRIVORACard: name, country flag, localized main position with its
 * colour, avatar, ability-based colour frames, level and stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARoleCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image colorImage_;
    [SerializeField]
    protected Image colorCellImage_;
    [SerializeField]
    protected Image countryImage_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Image avatarImage_;
    [SerializeField]
    protected Text position1Text_;
    [SerializeField]
    protected Text levelText_;
    [SerializeField]
    protected PRIVORAStarProgress stars_;
    [SerializeField]
    protected Image stepImage_;

    public void loadData(PRIVORACard card)
    {
        gameObject.name = card.name;
        nameText_.text = card.name;

        countryImage_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(card.countryId);

        position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = PRIVORACardPositionExtend.mini(card.footballerPosition1).color();
        
        avatarImage_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);

        // One ability value picks both colour sprites: the frame uses it directly and the cell
        // uses it plus 100, so an ability of 85 selects sprites 85 and 185.
        int fifa = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);

        colorImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifa);
        colorCellImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(fifa + 100);
        stepImage_.gameObject.SetActive(false);
        levelText_.text = card.level.ToString();
        stars_.value = card.star;
    }
}
