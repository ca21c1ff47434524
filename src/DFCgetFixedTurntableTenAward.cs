/// <summary>
/// Fixed turntable draw requests: the single draw reads back one resultId and paoma, the ten-draw
/// class below reads arrays of both.
/// </summary>
public class DFCgetFixedTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    [PRIVORAAsyncResponse]
    public int paoma;

    public DFCgetFixedTurntableAward()
    {
        route = "game.festivalHandler.getFixedTurntableAward";
    }
}

/// <summary>
/// Shares one itemGroup across all ten results.
/// </summary>
public class DFCgetFixedTurntableTenAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int[] resultId;

    [PRIVORAAsyncResponse]
    public int[] paoma;

    public DFCgetFixedTurntableTenAward()
    {
        route = "game.festivalHandler.getFixedTurntableTenAward";
    }
}
