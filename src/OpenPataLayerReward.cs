/*
 * Claims the reward for a pata layerId via openPataLayerReward and receives an itemGroup. The sync
 * never calls the base method, so without an IFix patch it does nothing.
 */
using UnityEngine;

/// <summary>
/// 完成关卡拿取奖励
/// </summary>
public class OpenPataLayerReward : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup itemGroup;
    [CCAsyncRequest]
    public int layerId;

    public OpenPataLayerReward()
    {
        route = "game.pataMatchHandler.openPataLayerReward";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21831))
        {
            IFix.WrappersManagerImpl.GetPatch(21831).__Gen_Wrap_2(this);
            return;
        }
    }
}
