/*
 * Fills one set-piece taker's card view from a Card: name, country flag, first position in its
 * colour, avatar, level and stars, with both frame sprites picked by the card's FIFA ability.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A set-piece taker's card (captain, penalty, free kick, corner, throw-in) on the placement board.
/// </summary>
public class RoleCardItem : MonoBehaviour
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
    protected StarProgress stars_;
    [SerializeField]
    protected Image stepImage_;

    public void loadData(Card card)
    {
        gameObject.name = card.name;
        nameText_.text = card.name;

        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);

        position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = card.footballerPosition1.mini().color();

        avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);

        // The ability is read once for both frames; the cell sprite id is that value plus 100, so
        // an ability of 85 picks colour sprite 85 and cell sprite 185.
        int fifa = GM.current.playerClub.getCardFIFAAbility(card, true);

        colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifa);
        colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifa + 100);
        // The step image is hidden for every card loaded here, whatever its values.
        stepImage_.gameObject.SetActive(false);
        levelText_.text = card.level.ToString();
        stars_.value = card.star;
    }
}
