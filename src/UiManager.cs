using UnityEngine;

/// <summary>
/// 界面管理: hands out the match's shared UI panels, shown through the game's UI on first use.
/// </summary>
public class UiManager
{
    private static UiManager current_;

    public static UiManager current
    {
        get
        {
            if (current_ == null)
            {
                current_ = new UiManager();
            }
            return current_;
        }
    }

    private AlertPanel alertPanel_;

    public AlertPanel getAlertPanel()
    {
        if (alertPanel_ == null)
        {
            alertPanel_ = CMM.current.ui.show<AlertPanel>();
        }
        return alertPanel_;
    }
}
