using UnityEngine;

/// <summary>
/// Asks the Android TalkingData AdTracking plugin for its device id and OS version. This PC build
/// carries no Android plugin, so, as in JpushManager, the native requests have empty bodies.
/// </summary>
public class AdTrackingReciveManager : MonoBehaviour
{
    private static AdTrackingReciveManager current_;
    private const string OBJ_NAME = "_AdTrackingReciveManager";

    public static AdTrackingReciveManager current
    {
        get
        {
            if (!current_)
            {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<AdTrackingReciveManager>();
            }
            return current_;
        }
    }

    public void AdTrackingtdidAndroid()
    {

    }

    public void AdTrackingOSVersionAndroid()
    {

    }
}
