/*
 * Fills one card view from a Card. It sets the name and position texts, then the avatar, country,
 * frame color and level, stars and overlay sprites, all taken from CMM.current.ui.createSprite.
 * The compose-year and steps-border overlays are switched off when their id is 0.
 */
using UnityEngine.UI;
using UnityEngine;


public class ChangeTeamCardItem : MonoBehaviour
{
    [SerializeField] protected Image colorImage_;
    [SerializeField] protected Image colorCellImage_;
    [SerializeField] protected Image countryImage_;
    [SerializeField] protected Text  nameText_;
    [SerializeField] protected Image avatarImage_;
    [SerializeField] protected Text  position1Text_;
    [SerializeField] protected Text  levelText_;
    [SerializeField] protected StarProgress stars_;

    [SerializeField] protected Image stepImg_;
    [SerializeField] protected Image composeYear_;

    public void loadData(Card card)
    {
        nameText_.text = card.name;
        position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = CardPositionExtend.mini(card.footballerPosition1).color();
        // This renames the component's GameObject to the card name, not a text field.
        name = card.name;

        avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);


        // The ability value picks the frame color sprite ids below.
        int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
        if (card.composeId == 0)
        {
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility);
            // The cell sprite id is the frame id plus 100; for example, ability 5 gives sprites 5
            // and 105.
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility + 100);
        }
        else
        {
            // Cards with a nonzero composeId are offset by 10: ability 5 gives sprites 15 and 115.
            int resId = 10 + fifaAbility;
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(resId);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(resId + 100);
        }

        //composeYear
        if (card.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else
        {
            composeYear_.gameObject.SetActive(false);
        }


        levelText_.text = card.level.ToString();
        stars_.value = card.star;

        // A borderResId of 0 hides the steps border; any other id is loaded as a StepsLayer
        // sprite.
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
}
