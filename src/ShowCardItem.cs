/*
 * Shows one card's face and opens the card's detail board when tapped. The face covers name,
 * position, avatar, country, color frame, level, stars, step border and an optional cover.
 * showBallerInfo works on the card that loadData stored, so loadData has to run before the button
 * can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCardItem : MonoBehaviour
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
    protected Image avatarImage_ = null;

    [SerializeField]
    protected Text position1Text_ = null;
    [SerializeField]
    protected Text levelText_ = null;
    [SerializeField]
    protected StarProgress stars_ = null;
    [SerializeField]
    protected Image stepImg_ = null;
    [SerializeField]
    protected Button cardBtn_ = null;

    [SerializeField]
    protected GameObject cover_ = null;

    [SerializeField]
    protected Image composeYear_;
    

    Card card_ = null;

    private void Awake()
    {
        cardBtn_.onClick.AddListener(cardClick);
    }
    public void loadData(Card card,bool showCover=false) {
        card_ = card;
        nameText_.text = card.name;
        position1Text_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        position1Text_.color = card.footballerPosition1.mini().color();
        // This also renames the GameObject after the card.
        name = card.name;
		avatarImage_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        // The frame color index depends on the card's ability value, and the cell sprite uses the
        // same index plus 100.
        int colorindx = GM.current.playerClub.getCardFIFAAbility(card,true);
        if (card_.composeId == 0)
        {
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(colorindx);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(colorindx+100);
            
        }
        else
        {
            // Composed cards use a shifted set: index 3 gives sprites 13 and 113 instead of 3 and
            // 103.
            int c = 10 + colorindx;
            colorImage_.sprite = CMM.current.ui.createSprite<CardColor>(c);
            colorCellImage_.sprite = CMM.current.ui.createSprite<CardColor>(c+100);
        }
        // A composeYear of 0 hides the year badge.
        if (card_.composeYear != 0)
        {
            composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
            composeYear_.gameObject.SetActive(true);
        }
        else {
            composeYear_.gameObject.SetActive(false);
        }

        levelText_.text = card.level.ToString();
        stars_.value = card.star;

        // A borderResId of 0 means there is no step border, so the image is hidden.
        if (card.stepsLayer.borderResId == 0)
        {
            stepImg_.gameObject.SetActive(false);
        }
        else {
            stepImg_.gameObject.SetActive(true);
            stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card.stepsLayer.borderResId);
        }

        cover_.SetActive(showCover);
    }
    void cardClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        showBallerInfo();
    }
    public void showBallerInfo()
    {
        Card[] cardWrapper = new Card[1];
        // A card whose id is not a rent id is replaced by its ShallowCopy with rentIdAdds added to
        // the id, and a rent card is passed as it is.
        if (!GM.current.playerClub.isRentCardId(card_.id))
        {
            cardWrapper[0] = card_.ShallowCopy();
            cardWrapper[0].id = card_.id + GM.current.playerClub.rentIdAdds;
        }
        else
        {
            cardWrapper[0] = card_;
        }
      
        // The detail board gets a one-card array with index 0 selected.
        BagCardUIWrapper ciw = new BagCardUIWrapper(cardWrapper,0);
        GuildRentBoard guildRentBoard = this.GetComponentInParent<GuildRentBoard>();
        // Inside a GuildRentBoard, that board's top line is shown before the detail board opens.
        if (guildRentBoard != null)
        {
            guildRentBoard.showTopLine();
        }
        CMM.current.ui.show<BallerInfoBoard>().loadData(ciw, false);
    }
}
