using UnityEngine;

/// <summary>
/// The match screen board that holds the time panel. It is shown from Prefabs/UI/CoreGame/ the
/// first time it is asked for and stays current while it exists.
/// </summary>
public class PRIVORAGameUI : MonoBehaviour
{
    private static PRIVORAGameUI current_;

    public static PRIVORAGameUI current
    {
        get
        {
            if (current_ == null)
            {
                current_ = CMM.current.ui.show<PRIVORAGameUI>("Prefabs/UI/CoreGame/");
            }
            return current_;
        }
    }

    public PRIVORATimePanel timePanel;

    private void Awake()
    {
        current_ = this;
        if (timePanel == null)
        {
            timePanel = GetComponentInChildren<PRIVORATimePanel>(true);
        }
    }

    private void OnDestroy()
    {
        if (current_ == this)
        {
            current_ = null;
        }
    }
}
