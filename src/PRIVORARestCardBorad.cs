/*
 * Lists the players banned for the current match and tells the user they cannot be replaced;
 * closing can hand control back to the lineup board top to open its buy board.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 休赛界面
/// </summary>
public class PRIVORARestCardBorad : MonoBehaviour
{
    [SerializeField]
    protected RectTransform restCardContent_;

    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected Text tip_;

    private PRIVORALineupBoardTop privoRaLineupBoardTop_;
    void Start()
    {
        closeButton_.onClick.AddListener(closeButton_click);
        // One item is created per entry of cardsListForBanned, but the block runs only when
        // bannedCardIds is non-null and the tip's count comes from bannedCardIds, not from the
        // displayed list.
        if (DFCGM.current.PRIVORAPlayerClub.bannedCardIds != null)
        {
            for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.cardsListForBanned.Length; i++)
            {
                CMM.current.ui.show<PRIVORAShowCardItem>("Prefabs/UI/Lineup/", restCardContent_).loadRestCard(DFCGM.current.PRIVORAPlayerClub.cardsListForBanned[i]);
            }
            tip_.text = DFCI.DFClocalize(string.Format("本次比赛休赛{0}名球员，无法通过购买合同替换",DFCGM.current.PRIVORAPlayerClub.bannedCardIds.Length));
        }
    }

    public void SetLineupBoardTop(PRIVORALineupBoardTop privoRaLineupBoardTop)
    {
        privoRaLineupBoardTop_ = privoRaLineupBoardTop;   
    }

    private void closeButton_click()
    {
        // FirstOpenBuyBoard runs only if SetLineupBoardTop was called before closing.
        if(privoRaLineupBoardTop_ != null)
        {
            privoRaLineupBoardTop_.FirstOpenBuyBoard();
        }
        transform.PRIVORAClose(true);
    }
}
