/// <summary>
/// 异步的教练属性值
/// </summary>
public class AsyncCoach : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int expireTime;

    private Coach coach_;
    /// <summary>
    /// Builds the Coach for the inherited id on first read, then returns that same instance even if
    /// id changes.
    /// </summary>
    [CCIgnore]
    public Coach coach {
        get {
            if (coach_ == null)
            {
                coach_ = CCEntityFactory.create<Coach>(id);
            }
            return coach_;
        }
    }
}
