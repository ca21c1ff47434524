/*
 * Shows a card's avatar and name, tinting the avatar black when flagOfIsFetter is false and white
 * when it is true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CardFetterItem : MonoBehaviour
{
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Text nameText_;    

    void Start()
    {

    }

    public void loadData(Card card, bool flagOfIsFetter)
    {
        // A white tint leaves the sprite as drawn, while black darkens it.
        if (!flagOfIsFetter)
            avatar_.color = Color.black;
        else
            avatar_.color = Color.white;

        GM.current.playerClub.GetRentTotalCards(GM.current.playerClub.totalCards, LineupMatchType.None);
        avatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
        nameText_.text = card.name;
    }

}
