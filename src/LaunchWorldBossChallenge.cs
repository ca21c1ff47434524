/*
 * Sends a world boss challenge on launchWorldBossChallenge; it declares no request or response
 * fields, and its sync does only the base work.
 */
using UnityEngine;
/// <summary>
/// 发起世界Boss战
/// </summary>
public class LaunchWorldBossChallenge : SyncToMemoryObject
{
    public LaunchWorldBossChallenge()
    {
        route = "game.societyBossHandler.launchWorldBossChallenge";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21822))
        {
            IFix.WrappersManagerImpl.GetPatch(21822).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
