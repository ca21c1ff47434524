/*
 * The wrapper requests the practice step info on its route. The response fills gamePractice with
 * the current round for each of the low, mid and high levels.
 */
using IFix.Core;
using UnityEngine;

public class PRIVORAPracticeInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAPracticeInfo gamePractice;

    public PRIVORAPracticeInfoWrapper()
    {
        route = "game.practiceMatchHandler.getStepInfo";
    }

    /// <summary>
    /// The override only defers to the base, so syncing behaves exactly as in the base class.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class PRIVORAPracticeInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 低级第几轮
    /// </summary>
    [PRIVORAAsyncResponse]
    public int lowRound;

    /// <summary>
    /// 中级第几轮
    /// </summary>
    [PRIVORAAsyncResponse]
    public int midRound;

    /// <summary>
    /// 高级第几轮
    /// </summary>
    [PRIVORAAsyncResponse]
    public int highRound;
}
