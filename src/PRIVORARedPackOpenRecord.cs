/// <summary>
/// One club's take from a pack; an isBest of 1 lights the best mark in the detail list.
/// </summary>
public class PRIVORARedPackOpenRecord : PRIVORAAsyncNetEntity {

    [PRIVORAAsyncResponse]
    public string clubName;

    [PRIVORAAsyncResponse]
    public int diamond = -99;

    [PRIVORAAsyncResponse]
    public int isBest = -99;

}
