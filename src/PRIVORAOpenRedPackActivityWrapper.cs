/// <summary>
/// Calls the openRedPackActivity route, declares no request fields, and holds the returned item
/// group.
/// </summary>
public class PRIVORAOpenRedPackActivityWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORAOpenRedPackActivityWrapper() {
        route = "game.redPackHandler.openRedPackActivity";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
