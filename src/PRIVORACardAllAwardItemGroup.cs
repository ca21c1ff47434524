/// <summary>
/// Server response with a task id, award state, item group and cost count; costCount starts at -99.
/// </summary>
public class PRIVORACardAllAwardItemGroup : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int taskId;
    [PRIVORAAsyncResponse]
    public PRIVORACardAllAwardState state;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;
    [PRIVORAAsyncResponse]
    public int costCount = -99;
}
