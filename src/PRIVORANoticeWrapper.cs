/*
 * Request with no parameters that fetches the internal notices as an array of notice entities.
 */
using UnityEngine;

/// <summary>
/// 获取内部公告
/// </summary>
public class PRIVORANoticeWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORANotice[] notices;
    public PRIVORANoticeWrapper()
    {
        route = "game.settingHandler.getInteriorNotice";
    }
}
