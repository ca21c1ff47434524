/*
 * Queries getSocietyMatchChampion for the isChampion flag, which starts at -99, outside both
 * listed values, until it is set; the sync does only the base work.
 */
using UnityEngine;
/// <summary>
/// 获取公会联赛是否击败冠军
/// </summary>
public class GetSocietyMatchChampionWrapper : SyncToMemoryObject {
    [CCAsyncResponse]
    public int isChampion = -99;//0:不是；1：击败

    public GetSocietyMatchChampionWrapper()
    {
        route = "game.societyHandler.getSocietyMatchChampion";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21820))
        {
            IFix.WrappersManagerImpl.GetPatch(21820).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
