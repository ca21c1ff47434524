/*
 * One list row for a card. loadData fills the quality sprite, image and name. A click or
 * showDetail loads the card into the board's single detail panel, creating that panel on first
 * use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatchReleaseCardItem : CCMaskBehaviour {

    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected Text nameText_;
    protected Card card_;
    public BatchReleaseBoard boardParent;
    // Use this for initialization
    void Awake () {
        ItemButton_.onClick.AddListener(OnCardClick);
    }
    public void loadData(Card card)
    {
        card_ = card;
        // The quality sprite is chosen from the card's ability value as reported by the player
        // club.
        var fifa = GM.current.playerClub.getCardFIFAAbility(card_, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifa);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card_.resId);
        nameText_.text = card_.name;
    }
    void OnCardClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        showDetail();
    }

    public void showDetail()
    {
        if(card_ == null)
        {
            return;
        }
        // Reusing an existing panel keeps one detail view per board. A new panel gets boardParent
        // before loadData, because loadData parents it to the board.
        var cellDetail = boardParent.GetComponentInChildren<BatchReleaseCardItemDetail>();
        if (cellDetail == null)
        {
            cellDetail =  CMM.current.ui.show<BatchReleaseCardItemDetail>();
            cellDetail.boardParent = boardParent;
        }
        cellDetail.loadData(card_);
    }
}
