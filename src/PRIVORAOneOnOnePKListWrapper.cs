/// <summary>
/// Response holder for an array of one-on-one pairings, without its own sync logic.
/// </summary>
public class PRIVORAOneOnOnePKListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePKInfo[] oneOnOnePkInfos;
}
