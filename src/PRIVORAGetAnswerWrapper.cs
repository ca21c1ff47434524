/*
 * Wrapper for route game.taskDailyHandler.getAnswer that sends type and receives answer counts, an
 * award and an item group. Every int field starts at -99 until a response fills it.
 */
using UnityEngine;

public class PRIVORAGetAnswerWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int totalNum = -99;
    [PRIVORAAsyncResponse]
    public int total = -99;
    [PRIVORAAsyncResponse]
    public int right = -99;
    [PRIVORAAsyncResponse]
    public int award = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORAGetAnswerWrapper()
    {
        this.route = "game.taskDailyHandler.getAnswer";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
