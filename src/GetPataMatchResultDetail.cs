/*
 * Requests one pata match's detail text for a resultId and the opponent's ids; pataMatchDetail
 * starts as an empty string.
 */
using UnityEngine;
/// <summary>
/// 获取帕塔赛事比赛结果详情
/// </summary>
public class GetPataMatchResultDetail : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int resultId;
    [CCAsyncRequest]
    public int otherClubAreaId;
    [CCAsyncRequest]
    public int otherClubId;
    [CCAsyncRequest]
    public int otherNpcId;
    [CCAsyncResponse]
    public string pataMatchDetail = "";

    public GetPataMatchResultDetail()
    {
        route = "game.pataMatchHandler.getPataMatchResultDetail";
    }

    /// <summary>
    /// This override makes no base.syncToMemory call, so without an IFix patch it does nothing.
    /// </summary>
    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21830))
        {
            IFix.WrappersManagerImpl.GetPatch(21830).__Gen_Wrap_2(this);
            return;
        }
    }
}
