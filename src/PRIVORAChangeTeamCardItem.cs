/*
 * Fills one card view from a card record. It sets the name, and the position label in a colour
 * picked by the position's mini group. It also sets the avatar, frame sprites chosen from the
 * card's ability value, and the name of the card's first skill.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChangeTeamCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image colorImage_ = null;

    [SerializeField]
    protected Image colorCellImage_ = null;

    [SerializeField]
    protected Image countryImage_ = null;

    [SerializeField]
    protected Text nameText_ = null;

    [SerializeField]
    protected Text skillTxt_ = null;

    [SerializeField]
    protected Image avatarImage_ = null;

    [SerializeField]
    protected Text position1Text_;

    [SerializeField]
    protected Text levelText_;

    [SerializeField]
    protected PRIVORAStarProgress stars_ = null;

    [SerializeField]
    protected Image stepImg_ = null;

    [SerializeField]
    protected Image composeYear_ = null;

    /// <summary>
    /// Card must be non-null, since its fields are read at once. Several serialized references here
    /// are not written by this method.
    /// </summary>
    public void loadData(PRIVORACard card)
    {
        nameText_.text = card.name;
        position1Text_.text = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = PRIVORACardPostionMiniExtend.color(PRIVORACardPositionExtend.mini(card.footballerPosition1));

        gameObject.name = card.name;
        avatarImage_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(card.resId);
        // The ability value serves directly as a sprite index. The cell sprite uses the same value
        // offset by 100, so an ability of 85 selects frame 85 and cell 185.
        int index = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        colorImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(index);
        colorCellImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(index + 100);

        // Only skillId1 is shown. The skill entity is created by id and its name is read without a
        // null check.
        PRIVORACardSkill skill1 = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
        skillTxt_.text = skill1.name;
    }
}
