/*
 * Request wrapper for route game.taskDailyHandler.getAnswerAward; it sends type, which starts at
 * -99, and has an itemGroup response field.
 */
using UnityEngine;

public class DFCgetAnswerAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public DFCgetAnswerAward()
    {
        this.route = "game.taskDailyHandler.getAnswerAward";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
