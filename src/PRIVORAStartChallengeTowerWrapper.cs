/*
 * Request object for the tower startMatch route, carrying stepId and activityId marked
 * PRIVORAIgnore; syncToMemory runs the IFix patch 9035 instead of the base sync when that patch is
 * registered.
 */
using UnityEngine;

public class PRIVORAStartChallengeTowerWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAIgnore]
    public int stepId; // 挑战
    [PRIVORAIgnore]
    public int activityId;// 活动ID
    public PRIVORAStartChallengeTowerWrapper()
    {
        route = "game.towerMatchHandler.startMatch";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(9035))
        {
            IFix.WrappersManagerImpl.GetPatch(9035).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
