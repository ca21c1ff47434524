/// <summary>
/// Response holder for an array of one-on-one player entries, without its own sync logic.
/// </summary>
public class PRIVORAOneOnOnePlayerListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePlayerInfo[] oneOnOnePlayerInfos;
}
