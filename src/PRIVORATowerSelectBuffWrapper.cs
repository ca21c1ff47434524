/*
 * Sends the chosen buff id and stage id on the selectBuff route and receives the stage info and
 * buff ids; syncToMemory runs the IFix patch 9037 instead of the base sync when that patch is
 * registered.
 */
using UnityEngine;

public class PRIVORATowerSelectBuffWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATowerInfo step; // 关卡信息
    [PRIVORAAsyncResponse]
    public int[] buffArray;
    [PRIVORAAsyncRequest]
    public int buffId = -99;// 选择的BuffId
    [PRIVORAAsyncRequest]
    public int stepId = -99; // 关卡
    public PRIVORATowerSelectBuffWrapper()
    {
        route = "game.towerMatchHandler.selectBuff";
    }
    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(9037))
        {
            IFix.WrappersManagerImpl.GetPatch(9037).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
