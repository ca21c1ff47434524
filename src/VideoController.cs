using UnityEngine;

/// <summary>
/// 画面标题: the title banner over the match picture (shown for the guild world-boss match).
/// </summary>
public class VideoController : MonoBehaviour
{
    private static VideoController current_;

    public static VideoController current
    {
        get
        {
            if (current_ == null)
            {
                current_ = CMM.current.ui.show<VideoController>();
            }
            return current_;
        }
    }

    [SerializeField]
    private GameObject tile_;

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

    public void ShowTile(bool show)
    {
        tile_.SetActive(show);
    }
}
