/*
 * Asks the server on the startMatch route to begin a practice match, sending the practice level
 * and id. No response fields are declared, and syncToMemory only defers to the base.
 */
using IFix.Core;
using UnityEngine;

public class PRIVORAStartChallengePracticeWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// 练习模式级别
    /// </summary>
    [PRIVORAAsyncRequest]
    public PracticeLevel practiceLevel;

    /// <summary>
    /// 训练模式ID
    /// </summary>
    [PRIVORAAsyncRequest]
    public int practiceId;

    public PRIVORAStartChallengePracticeWrapper()
    {
        route = "game.practiceMatchHandler.startMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
