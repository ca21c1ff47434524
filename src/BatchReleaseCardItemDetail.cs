/*
 * Detail panel for one card in the release board. loadData fills the image, name, country and
 * club, attribute text and captain skill. It then moves the panel under the board so the board and
 * its rows can find it again. The card image opens the player info board, and the remove button
 * drops the card from the board's list, which rebuilds the rows.
 */
using UnityEngine;
using UnityEngine.UI;
public class BatchReleaseCardItemDetail : CCMaskBehaviour {
    [SerializeField]
    protected Button btnItem_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text countryText_;
    [SerializeField]
    protected Text attributeText_;
    [SerializeField]
    protected Text captainSkillText_;
    [SerializeField]
    protected Button btnRemove_;

    protected Card card_;
    public BatchReleaseBoard boardParent;
    // Use this for initialization
    void Start () {
        // Listeners are added in Start, after the panel's first activation.
        btnItem_.onClick.AddListener(OnItemClick);
        btnRemove_.onClick.AddListener(OnRemoveClick);
    }

    public void loadData(Card card)
    {

        card_ = card;
        var fifa = GM.current.playerClub.getCardFIFAAbility(card_, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifa);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card_.resId);
        itemNameText_.text = card_.name;

        countryText_.text = card_.country.country + "  " + card_.club.footballerClub;
        attributeText_.text = card_.tipsMemo;
        // A captainSkill of zero means the card has none; any other value is used as the id to
        // create the skill.
        if (card_.captainSkill != 0)
        {
            //队长技
            CaptainSkill captainSkill = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
            captainSkillText_.text = "队长技："+ captainSkill.memo;
        }
        else
        {
            captainSkillText_.text = "队长技：无";
        }
        // boardParent must already be set here; rows set it when they create the panel.
        transform.SetParent(boardParent.transform);
    }
    void OnItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The info board receives a one-card array with index 0 selected.
        BagCardUIWrapper delivery = new BagCardUIWrapper(new Card[] { card_ }, 0);
        var board = CMM.current.ui.show<BallerInfoBoard>();
        board.loadData(delivery, false);
    }

    void OnRemoveClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The board rebuilds, and its first remaining card is loaded into this same panel.
        boardParent.removeRefresh(card_);
    }
}
