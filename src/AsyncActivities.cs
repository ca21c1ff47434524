/// <summary>
/// Network entity whose response fills an activity task's id, state, item group and VIP need.
/// rechargeId and costCount stay at -99 until a response sets them.
/// </summary>
public class AsyncActivities:CCAsyncNetEntity{
    public AsyncActivities():base(){}
    [CCAsyncResponse]
    public int taskId;
    [CCAsyncResponse]
    public ActiveState state;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;
    [CCAsyncResponse]
    public int vipNeed;
    [CCAsyncResponse]
    public int rechargeId=-99;
    [CCAsyncResponse]
    public int costCount=-99;
}
