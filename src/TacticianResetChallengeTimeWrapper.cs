/*
 * Asks tacticianResetChallengeTime to reset the challenge time for a cupMatch and receives
 * resetChallengeTime, which starts at CCObj.default_time. The sync does only the base work.
 */
using System;
using UnityEngine;

/// <summary>
/// 重置战术大师挑战时间
/// </summary>
public class TacticianResetChallengeTimeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cupMatch = -99;

    [CCAsyncResponse]
    public DateTime resetChallengeTime = CCObj.default_time;


    public TacticianResetChallengeTimeWrapper()
    {
        route = "game.tacticianHandler.tacticianResetChallengeTime";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21838))
        {
            IFix.WrappersManagerImpl.GetPatch(21838).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
