/*
 * Shows the given card's memo text in the serialized Text field whenever data is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORABallerInfoIntroduceBoard : PRIVORABalerInfoBoardBase
{
    [SerializeField]
    protected Text playerInfo_;

    public override void loadData(PRIVORACard card)
    {
        playerInfo_.text = card.memo;
    }
}
