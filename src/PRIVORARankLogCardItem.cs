/*
 * Sets one card's picture and a quality frame whose sprite is chosen by the player club's ability
 * value for that card.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankLogCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;

    public void loadData(PRIVORACard card)
    {
        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
        int avgability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.gameObject.SetActive(true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, avgability);
    }
}
