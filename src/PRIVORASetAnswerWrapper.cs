/*
 * Wrapper for route game.taskDailyHandler.setAnswer that sends type and right and receives total,
 * right, award and an item group. right is both sent and received, and the other ints start at
 * -99.
 */
using UnityEngine;

public class PRIVORASetAnswerWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int total = -99;
    [PRIVORAAsyncResponse][PRIVORAAsyncRequest]
    public int right;
    [PRIVORAAsyncResponse]
    public int award = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORASetAnswerWrapper()
    {
        this.route = "game.taskDailyHandler.setAnswer";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
