using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹出标题: the title board the HUD pops up when a match ends early, with one or two buttons.
/// </summary>
public class PopTitle : MonoBehaviour
{
    [SerializeField]
    private Text title_;
    [SerializeField]
    private Text buttonText_;

    private Action<PopTitle> button0Action_;
    private Action<PopTitle> button1Action_;

    public ReplayPanel.ReplayEndStatus endStatus { get; private set; }

    public void setText(string title, string buttonText, Action<PopTitle> Button0Action,
        ReplayPanel.ReplayEndStatus status = ReplayPanel.ReplayEndStatus.None, Action<PopTitle> Button1Action = null)
    {
        title_.text = title;
        buttonText_.text = buttonText;
        button0Action_ = Button0Action;
        button1Action_ = Button1Action;
        endStatus = status;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The first button runs its action, or only closes the title when it has none.
    /// </summary>
    public void onButton0Click()
    {
        gameObject.SetActive(false);
        if (button0Action_ != null)
        {
            button0Action_(this);
        }
    }

    public void onButton1Click()
    {
        gameObject.SetActive(false);
        if (button1Action_ != null)
        {
            button1Action_(this);
        }
    }
}
