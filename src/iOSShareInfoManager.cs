/*
 * Builds the path to ScreenshotImage.png under persistentDataPath and passes it with the timeline
 * flag to PushImagePath. Exceptions are logged, not thrown.
 */
using UnityEngine;
public class iOSShareInfoManager : MonoBehaviour
{
    private static void PushImagePath(string imagePath, bool isTimeline)
    {
    }

    public static void GetPushImagePathStr( bool isTimeline )
    {
        string imagePath = Application.persistentDataPath + "/ScreenshotImage.png";
        try
        {
            PushImagePath(imagePath, isTimeline);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
