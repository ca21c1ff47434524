/*
 * Request object for the closeOneOnOne match route; syncing to memory does nothing beyond the base
 * behaviour.
 */
using IFix;

public class PRIVORACloseOneOnOneWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORACloseOneOnOneWrapper()
    {
        route = "game.matchHandler.closeOneOnOne";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
