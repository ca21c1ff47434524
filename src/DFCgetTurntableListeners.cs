/// <summary>
/// Info and award messages for the best and sequence turntables. Each info reply adds curRound to
/// the slot list and time range. Each award class sends a turnTableIndex to say which round is
/// being drawn.
/// </summary>
public class DFCgetBestTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int curRound;

    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    public DFCgetBestTurntableInfo()
    {
        route = "game.festivalHandler.getBestTurntableInfo";
    }
}

public class DFCgetBestTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    /// <summary>
    /// Request field: the caller sets it before sync(); the sequence board passes its stored round
    /// here.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int turnTableIndex;

    [PRIVORAAsyncResponse]
    public int paoma;


    public DFCgetBestTurntableAward()
    {
        route = "game.festivalHandler.getBestTurntableAward";
    }
}

public class DFCgetSequenceTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int curRound;

    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    public DFCgetSequenceTurntableInfo()
    {
        route = "game.festivalHandler.getSequenceTurntableInfo";
    }
}

public class DFCgetSequenceTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    /// <summary>
    /// Set before sync(), as PRIVORATurntableSequenceChangeBoard.AwardClick does with corRound_.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int turnTableIndex;

    [PRIVORAAsyncResponse]
    public int paoma;


    public DFCgetSequenceTurntableAward()
    {
        route = "game.festivalHandler.getSequenceTurntableAward";
    }
}
