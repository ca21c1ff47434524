/*
 * Shows one card cell in a card collection grid. loadData paints the frame, portrait and name, and
 * marks whether the player owns the card and still has a reward waiting on it. A click hands the
 * card to the parent CardAllBoard. For an owned card in state 0 it also runs lightCardAward, which
 * requests the reward, hides the red point when lightState is 1, refreshes the board's claim-all
 * button and opens a confirm board with the returned items.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CardAllItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image redPoint_;
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected Text nameText_;
    public GameObject parentBoard_;

    /// <summary>
    /// Set by loadData and read by the click handler and the reward request, so loadData has to run
    /// before the cell is clicked.
    /// </summary>
    private Card card_;
    /// <summary>
    /// After loadData this holds the last totalCards entry the loop visited, which is the matching
    /// entry when the card is owned.
    /// </summary>
    private TotalCards tmpTotalCard_;
    private bool b_requestServer_;
    private CardAllBoard board;
    /// <summary>
    /// Stops a second click from starting another request while one is pending. It is cleared after
    /// the request finishes or after a server error.
    /// </summary>
    private bool b_isClicked = false;

    void Start()
    {
        ItemButton_.onClick.AddListener(ItemButton_click);
    }

    public void loadData(Card card)
    {
        card_ = card;
        redPoint_.gameObject.SetActive(false);
        b_requestServer_ = false;

        // The two calls differ only in the boolean argument: the first result picks the frame
        // sprite, the second decides the grey tint below.
        int quality = GM.current.playerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, quality);

        quality = GM.current.playerClub.getCardFIFAAbility(card, false);
        Color cardColor = new Color(0.6392157f, 0.6156863f, 0.6156863f, 0.5921569f);
        if (quality == 6)
        {
            qualityAvatar_.color = cardColor;
        }
        else
        {
            qualityAvatar_.color = Color.white;
        }

        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        nameText_.text = card.name;

        // The portrait starts black and the frame may be tinted; both turn white only when the
        // card id is found in totalCards.
        itemAvatar_.color = Color.black;
        for (int i = 0, length = GM.current.playerClub.totalCards.Length; i < length; i++)
        {
            tmpTotalCard_ = GM.current.playerClub.totalCards[i];
            if (tmpTotalCard_.cardId == card.id)
            {
                itemAvatar_.color = Color.white;
                qualityAvatar_.color = Color.white;
                if (tmpTotalCard_.state == 0)
                {
                    // An owned card with state 0 gets the flag and red point, which let a click
                    // request its reward.
                    b_requestServer_ = true;
                    redPoint_.gameObject.SetActive(true);
                }
                break;
            }
        }
    }

    void ItemButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The board is looked up on every click and kept in a field so lightCardAward can refresh
        // it after the server replies.
        board = parentBoard_.GetComponent<CardAllBoard>();
        if (board != null)
        {
            board.setIsItemButtonClick(true);
            board.loadData(card_);
        }
        if (tmpTotalCard_ != null && tmpTotalCard_.state == 0 && b_requestServer_)
        {
            StartCoroutine(lightCardAward());
        }
    }

    IEnumerator lightCardAward()
    {
        if (b_isClicked)
        {
            yield break;
        }
        b_isClicked = true;
        GetLightCardAwardWrapper wrapper = new GetLightCardAwardWrapper();
        wrapper.cardId = card_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // Clearing the guard on error lets the player click again to retry.
            b_isClicked = false;
            yield break;
        }
        wrapper.syncToMemory();

        if (wrapper.lightState == 1)
        {
            redPoint_.gameObject.SetActive(false);
        }
        if (board != null)
        {
            GM.current.playerClub.allCardsRedPoint = false;
            board.refreshGetAllButton();
        }
        CommonConfirmBoard confirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
        StartCoroutine(confirmBoard.loadData(wrapper.itemGroupStr));
        b_isClicked = false;
    }
}
