/// <summary>
/// Activity time lookups for the best and sequence turntables: the caller sends an activityId and
/// reads back startTime and endTime strings.
/// </summary>
public class DFCgetBestTurntableActivityInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    /// <summary>
    /// Request field, so it must be assigned before sync().
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;

    public DFCgetBestTurntableActivityInfoWrapper()
    {
        this.route = "game.festivalHandler.bestTurnTableActivityInfo";
    }

    /// <summary>
    /// Overrides only to call the base sync with nothing added.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class DFCgetSequenceTurntableActivityInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    [PRIVORAAsyncRequest]
    public int activityId;

    public DFCgetSequenceTurntableActivityInfoWrapper()
    {
        this.route = "game.festivalHandler.sequenceTurnTableActivityInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
