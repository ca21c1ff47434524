/*
 * Reports a finished tower match on the overMatch route. It sends the stage id, goals, club info
 * string and card ids, and receives the updated stage and buff ids.
 */
using UnityEngine;

public class PRIVORATowerOverMatchWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int stepId = -99; //关卡id
    [PRIVORAAsyncRequest]
    public int ball = -99;//进球数
    [PRIVORAAsyncResponse]
    public PRIVORATowerInfo step;
    [PRIVORAAsyncResponse]
    public int[] buffArray;
    [PRIVORAAsyncRequest]
    public string clubInfoStr;
    [PRIVORAAsyncRequest]
    public int[] cardIdArray;
    public PRIVORATowerOverMatchWrapper()
    {
        route = "game.towerMatchHandler.overMatch";
    }
    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(9036))
        {
            IFix.WrappersManagerImpl.GetPatch(9036).__Gen_Wrap_2(this);
            return;
        }
        // After the base sync, the player club's tower buffs are cleared and its buffArray set to
        // null, so finishing a match drops the chosen buffs. A registered IFix patch 9036 replaces
        // both steps.
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.clearTowerBuffs();
        DFCGM.current.PRIVORAPlayerClub.buffArray = null;
    }
}
