/// <summary>
/// One entry in the red-pack activity list: a club's name and id, its reward item group, an amount,
/// a rank, and badge and border ids.
/// </summary>
public class PRIVORARedPackActivityRecord : PRIVORAAsyncNetEntity {

    [PRIVORAAsyncResponse]
    public string clubName;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup reward;

    [PRIVORAAsyncResponse]
    public int amount = -99;

    [PRIVORAAsyncResponse]
    public int rank = -99;

    [PRIVORAAsyncResponse]
    public int badgeId = -99;

    [PRIVORAAsyncResponse]
    public int borderId = -99;

    [PRIVORAAsyncResponse]
    public int clubId = -99;
}
