/*
 * Requests an opponent club's details by club id, npc and area id, and receives club attributes,
 * temporary card attributes, both lineups and both sides' cards. The sync skips base.syncToMemory,
 * so without an IFix patch nothing happens and all data stays on this object.
 */
using UnityEngine;
/// <summary>
/// 请求帕塔对手俱乐部的信息
/// </summary>
public class QueryPataMatchChallengerInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int otherClubID;
    [CCAsyncRequest]
    public int npc;
    [CCAsyncRequest]
    public int otherClubAreaID;
    [CCAsyncResponse]
    public CommonAttribute commonAttribute;//俱乐部数据返回
    [CCAsyncResponse]
    public TotalCards[] tmpTotalCardList;//临时卡牌的属性
    [CCAsyncResponse]
    public RankLineUpData lineup;//我方阵容
    [CCAsyncResponse]
    public RankLineUpData lineupGuest;//对方阵容
    [CCAsyncResponse]
    public Card[] lineupGuestCards;//阵容中对方所有卡牌属性
    [CCAsyncResponse]
    public Card[] lineupCards;//阵容中所有卡牌属性

    public QueryPataMatchChallengerInfo()
    {
        route = "game.pataMatchHandler.queryPataMatchChallengerInfo";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21828))
        {
            IFix.WrappersManagerImpl.GetPatch(21828).__Gen_Wrap_2(this);
            return;
        }
    }
}
