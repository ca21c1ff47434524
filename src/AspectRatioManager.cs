using UnityEngine;

/// <summary>
/// Keeps the PC window at the game's 16:9 aspect and answers the QQ hall's boss-key requests.
/// </summary>
public class AspectRatioManager : MonoBehaviour
{
    private const string OBJ_NAME = "_AspectRatioManager";
    private const float ASPECT = 16f / 9f;

    private static AspectRatioManager current_;
    public static AspectRatioManager current
    {
        get
        {
            if (null == current_ || !current_)
            {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<AspectRatioManager>();
            }
            return current_;
        }
    }

    /// <summary>
    /// In a window whose size is off 16:9, the height is fitted to the width.
    /// </summary>
    public void init()
    {
        if (Screen.fullScreen || Screen.width <= 0 || Screen.height <= 0)
        {
            return;
        }
        int height = Mathf.RoundToInt(Screen.width / ASPECT);
        if (height != Screen.height)
        {
            Screen.SetResolution(Screen.width, height, false);
        }
    }

    // The boss key shows, hides or raises the player's native window, which this build has no
    // handle to, so these only log the request.
    public void showWindow()
    {
        Debug.Log("AspectRatioManager::showWindow");
    }

    public void hideWindow()
    {
        Debug.Log("AspectRatioManager::hideWindow");
    }

    public void setForegroundWindow()
    {
        Debug.Log("AspectRatioManager::setForegroundWindow");
    }
}
