/// <summary>
/// A trophy the club holds: how many times it was won, how many of those were claimed and when
/// the last one came.
/// </summary>
public class AsyncHonorRoom : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int typeId;
    [CCAsyncResponse]
    public int number;
    [CCAsyncResponse]
    public int receive;
    [CCAsyncResponse]
    public System.DateTime time;

    private HonorRoom honorRoom_;
    /// <summary>
    /// The trophy's table row, looked up again when typeId changes.
    /// </summary>
    [CCIgnore]
    public HonorRoom honorRoomTabs
    {
        get
        {
            if (honorRoom_ == null || honorRoom_.id != typeId)
            {
                honorRoom_ = CCEntityFactory.create<HonorRoom>(typeId);
            }
            return honorRoom_;
        }
    }
}
