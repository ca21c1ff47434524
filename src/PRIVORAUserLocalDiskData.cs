using System.Net.Mime;
using UnityEngine;
using UnityEngine.UI;

#region 本地存储硬盘-玩家数据
/// <summary>
/// Player data on the device. Fields marked PRIVORAAsyncRequest are written by save(), and
/// PRIVORAAsyncResponse fields by saveResponse.
/// </summary>
public class PRIVORAUserLocalDiskData : PRIVORADiskDataBase
{
    //====================抽卡相关==============
    /// <summary>
    /// 首次免费钻石抽卡
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string freeFirstDiamonDrawCard = "";




    /// <summary>
    /// 匹配系统所使用的时间倍数1或2,默认就是1
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string timeScaleNumber= "1";

    //=================公告相关======
    /// <summary>
    /// 每月公告显示数记录
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string currentMonth="0";

    /// <summary>
    /// 新的任务红点主线
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string newTaskMains = "";

    /// <summary>
    /// 新的任务红点日常
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string newTaskDailys = "";

    /// <summary>
    /// 新的任务红点日常领取的红点
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string newTaskRewardDailys = "";



    #region 秘书功能

    /// <summary>
    /// 本地保存服饰列表用于按钮切换
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string localSecretaryCloths = "";
    /// <summary>
    /// Kept apart from localSecretaryCloths so each outfit list can be switched on its own.
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string localSecretaryFashionCloths = "";
    /// <summary>
    /// Outfit list for the male secretary. It starts as an empty string.
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string localSecretaryBoyCloths = "";

    #endregion


    /// <summary>
    /// 教练是否点击过
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string newCoachs = "";
}
#endregion
