using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 比赛界面: the match's on-screen summary text (half time and full time), its status bar and the
/// title it pops up when a match ends early. One board, shown through the game's UI on first use.
/// </summary>
public class HUD : MonoBehaviour
{
    private static HUD current_;

    public static HUD current
    {
        get
        {
            if (current_ == null)
            {
                current_ = CMM.current.ui.show<HUD>();
            }
            return current_;
        }
    }

    [SerializeField]
    private Text desTitle_;
    [SerializeField]
    private Text desText_;
    [SerializeField]
    private GameObject statusBar_;

    private PopTitle popTitle_;

    void Awake()
    {
        current_ = this;
    }

    void OnDestroy()
    {
        if (current_ == this)
        {
            current_ = null;
        }
    }

    /// <summary>
    /// Shows a title with its lines below it, one line each.
    /// </summary>
    public void writeDesText(string title, string[] lines)
    {
        desTitle_.text = title;
        desText_.text = string.Join("\n", lines);
        desTitle_.gameObject.SetActive(true);
        desText_.gameObject.SetActive(true);
    }

    public void setActiveStatusBar(bool active)
    {
        statusBar_.SetActive(active);
    }

    public PopTitle getPopTitle()
    {
        if (popTitle_ == null)
        {
            popTitle_ = CMM.current.ui.show<PopTitle>();
        }
        return popTitle_;
    }

    /// <summary>
    /// Ends the match at the current score (the rest of the time is skipped).
    /// </summary>
    public void skipRestTime()
    {
        CoreGameManager.current.skipTimeOut();
    }
}
