/// <summary>
/// Opens the colored eggs coloredEggIds; the reply carries what was gained.
/// </summary>
public class PRIVORAOpenAllColoredEggWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] coloredEggIds;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORAOpenAllColoredEggWrapper()
    {
        route = "game.matchHandler.openAllColoredEgg";
    }
}
