/// <summary>
/// Disk-saved user state kept entirely as strings, with every field marked as both request and
/// response. It includes comma-separated per-index flags, a time-scale multiplier defaulting to
/// "1", a stored month defaulting to "0", and clothing selections; the other fields default to
/// empty strings.
/// </summary>
public class UserLocalDiskData : DiskDataBase
{
    [CCAsyncRequest, CCAsyncResponse]
    public string freeFirstDiamonDrawCard = ""; //免费钻石抽卡第一次是否领取，逗号分隔，序号依次为0\1\2，已领用为1，未领用为0

    [CCAsyncRequest, CCAsyncResponse]
    public string timeScaleNumber = "1"; //加速倍数

    [CCAsyncRequest, CCAsyncResponse]
    public string currentMonth = "0"; //保存本地存储的月份

    [CCAsyncRequest, CCAsyncResponse]
    public string newTaskMains = ""; //本地保存的最新的主线任务奖励是否已达成，逗号分隔

    [CCAsyncRequest, CCAsyncResponse]
    public string newTaskDailys = ""; //本地保存的最新的每日任务奖励是否已达成，逗号分隔

    [CCAsyncRequest,CCAsyncResponse]
    public string newTaskRewardDailys = ""; //本地每日任务奖励是否领取，逗号分割
    
    [CCAsyncRequest,CCAsyncResponse]
    public string localSecretaryCloths = "";
    
    [CCAsyncRequest,CCAsyncResponse]
    public string localSecretaryFashionCloths = "";

    [CCAsyncRequest,CCAsyncResponse]
    public string localSecretaryBoyCloths = ""; //存储用户点击的时装，格式[男款,女款]
}
