using System;

/// <summary>
/// A trophy the club holds: how many times it was won, how many of those were claimed and when
/// the last one came.
/// </summary>
public class PRIVORAAsyncHonorRoom : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int honorTypeId;
    [PRIVORAAsyncResponse]
    public int honorNumber;
    [PRIVORAAsyncResponse]
    public int honorReceive;
    [PRIVORAAsyncResponse]
    public DateTime honorTime;

    private PRIVORAHonorRoom honorRoom_;
    /// <summary>
    /// The trophy's table row, looked up again when honorTypeId changes.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORAHonorRoom honorRoomTabs
    {
        get
        {
            if (honorRoom_ == null || honorRoom_.id != honorTypeId)
            {
                honorRoom_ = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(honorTypeId);
            }
            return honorRoom_;
        }
    }
}
