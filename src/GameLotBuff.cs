/*
 * Shows team A's draw-lot buff when one is set, using the item's sprite and the description from
 * its DrawLotsProperty; otherwise it hides the buff object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLotBuff : MonoBehaviour
{
    [SerializeField]
    protected GameObject buffObj;
    [SerializeField]
    protected Text buffText;
    [SerializeField]
    protected Image Lot;
    // Start is called before the first frame update
    void Start()
    {
        // The text is cleared first so that it stays empty when no DrawLotsProperty is found for
        // the item's effect.
        buffText.text = "";
        if(GM.current.playerClub.gameLotBuffInfoTeamA != null && GM.current.playerClub.gameLotBuffInfoTeamA.itemId > 0)
        {
            buffObj.SetActive(true);
            ConsumeItem item = CCEntityFactory.create<ConsumeItem>(GM.current.playerClub.gameLotBuffInfoTeamA.itemId);
            Lot.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            DrawLotsProperty dp = CCEntityFactory.create<DrawLotsProperty>(item.effectId1);
            if(dp != null)
            {
                buffText.text = dp.meno;
            }
        }
        else
        {
            buffObj.SetActive(false);
        }
    }
}
