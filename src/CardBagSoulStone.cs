/*
 * Displays one soul-stone card in the card bag. loadData fills the avatar, club, country, colour,
 * position, name, level and star widgets from a Card and keeps it in card_. Both button handlers
 * open a panel for card_, so loadData must run before either button is clicked.
 */
using UnityEngine.UI;
using UnityEngine;

public class CardBagSoulStone : MonoBehaviour {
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
    protected Text itemNumberText_;

    [SerializeField]
    protected StarProgress stars_;

    [SerializeField]
    protected Image stepImg_;

    [SerializeField]
    protected Image redPoint_;

    [SerializeField]
    protected Image clubImage_;

    [SerializeField]
    protected Image countryImage_;

    [SerializeField]
    protected Image FIFAAbility_;

    [SerializeField]
    protected Button signButton_;

    [SerializeField]
    protected Button avatarButton_;

    /// <summary>
    /// Set by loadData and read by both click handlers.
    /// </summary>
    public Card card_;

    // Use this for initialization
    void Start() {
        signButton_.onClick.AddListener(signButton_click);
        avatarButton_.onClick.AddListener(avatarButton_click);
    }

    private void signButton_click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ItemBagSoulStoneBallerInfoBoard>().loadData(card_);
    }

    private void avatarButton_click() { //show detail when click avatar.
        CMM.current.playSoundEffect("Audio/hitButton");
        // The tip panel is looked up by the card's id with type ClassType.Card.
        CMM.current.ui.show<CommonTip>().loadData(ClassType.Card, card_.id);
    }
    //初试化显示所需的数据
    public void loadData(Card card) {
        // Every entry hides the step image and shows the red point, whatever the card.
        stepImg_.CCSetActive(false);
        card_ = card;
        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        // The ability value is computed once and used for both the colour frame sprite and the
        // ability text image.
        var FIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
        clubImage_.sprite = CMM.current.ui.createSprite<ClubAvatar>(card.cardClubId);
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        cardColorImg_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, FIFAAbility);
        FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(FIFAAbility);
        // The colour sprite uses the reduced position category cast to int, while the label uses
        // the full primary position.
        positionColor_.sprite = CMM.current.ui.createSprite<CardPostion>((int)card.footballerPosition1.mini());
        positionText_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        name_.text = card.name;
        // The level text is fixed and the stars start from card.beginStar, not the card's current
        // values.
        level_.text = "Lv.1";
        stars_.value = card.beginStar;
        redPoint_.CCSetActive(true);
    }
}
