/*
 * Reports a finished practice match on the overMatch route, sending the level, practice id and
 * both goal counts. The response fills myBorderId. The goal fields and myBorderId default to -99,
 * so any that are never set go out or stay as -99 rather than 0.
 */
using IFix.Core;
using UnityEngine;

public class PRIVORAPracticeOverMatchWrapper : PRIVORASyncToMemoryObject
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

    /// <summary>
    /// 己方进球数
    /// </summary>
    [PRIVORAAsyncRequest]
    public int ourGoal = -99;

    /// <summary>
    /// 对方进球数
    /// </summary>
    [PRIVORAAsyncRequest]
    public int npcGoal = -99;

    /// <summary>
    /// 当前关卡ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int myBorderId = -99;

    public PRIVORAPracticeOverMatchWrapper()
    {
        route = "game.practiceMatchHandler.overMatch";
    }

    /// <summary>
    /// Adds nothing beyond the base sync.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
