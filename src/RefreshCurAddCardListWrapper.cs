/*
 * Refreshes the tactician card list for a cupMatch. After the base sync, it copies
 * myTacticianCurrency into GM.current.playerClub, and the card list stays on this object.
 */
using UnityEngine;
/// <summary>
/// 刷新战术大师的卡牌列表
/// </summary>
public class RefreshCurAddCardListWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public TacticianBuyCard[] tacticianBuyCards;

    [CCAsyncResponse]
    public int myTacticianCurrency = -99;

    [CCAsyncRequest]
    public int cupMatch = -99; 

    public RefreshCurAddCardListWrapper()
    {
        route = "game.tacticianHandler.refreshCurAddCardList";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21839))
        {
            IFix.WrappersManagerImpl.GetPatch(21839).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        //玩家帕塔塔积分（战术大师积分）
        if (myTacticianCurrency != -99)
        {
            // This copy is skipped while the currency is still -99, its start value.
            GM.current.playerClub.myTacticianCurrency = myTacticianCurrency;
        }
    }
}
