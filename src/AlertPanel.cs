using UnityEngine;

/// <summary>
/// 提示面板: shows a short alert message over the match. While a message is up the panel counts as
/// busy (isActionFinished), and boards that come after it wait.
/// </summary>
public class AlertPanel : MonoBehaviour
{
    // How long a message stays up, as the game's floating messages do.
    private const float showTime = 1.5f;

    private float shownAt_ = float.MinValue;

    /// <summary>
    /// True while the last message is still on screen.
    /// </summary>
    public bool isActionFinished
    {
        get { return Time.unscaledTime - shownAt_ < showTime; }
    }

    public void alertMessage(string message)
    {
        shownAt_ = Time.unscaledTime;
        CMM.current.ui.showMessage(message);
    }
}
