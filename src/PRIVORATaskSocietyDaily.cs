
///社团每日完成任务纪录
public class PRIVORATaskSocietyDaily : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Only response fields: the server's progress for one daily task.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int taskId;        //任务id
    [PRIVORAAsyncResponse]
    public int progress;      //进度
}
