using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// Marks a lineup card with the rented card it is paired with (LineupBoard.getRentCardDic reads
/// RentCardId back).
/// </summary>
public class RentCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image avatar_;

    public int RentCardId { get; private set; }

    public void LoadData(int rentCardId)
    {
        RentCardId = rentCardId;
        Card card = GM.current.playerClub.cards.FirstOrDefault(a => a.id == rentCardId);
        avatar_.gameObject.SetActive(card != null);
        if (card != null)
        {
            avatar_.sprite = CMM.current.ui.createSprite<CardNew>(card.resId);
        }
    }
}
