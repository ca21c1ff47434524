/*
 * Builds the screenshot path under Application.persistentDataPath and passes it with a timeline
 * flag to PushImagePath, logging any exception.
 */
using System;
using UnityEngine;

public class DFCIOSShareInfoManager : MonoBehaviour
{
    #region 设置分享的图片路径
    private static void PushImagePath(string imagePath, bool isTimeline)
    {
    }
    //分享截图
    public static void GetPushImagePathStr(bool isTimeline)
    {
        string filePath = Application.persistentDataPath + "/PRIVORAScreenshotImage.png";
        try
        {
            PushImagePath(filePath, isTimeline);
        }
        catch (Exception ex)
        {
            // Only the message is logged and the exception goes no further, so callers carry on.
            Debug.LogError(ex.Message);
        }
    }
    #endregion
}
