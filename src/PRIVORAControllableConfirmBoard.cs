using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Defines the <see cref="PRIVORAControllableConfirmBoard" />
/// </summary>
public class PRIVORAControllableConfirmBoard : MonoBehaviour
{
    /// <summary>
    /// Defines the buttonConfirm_
    /// </summary>
    [SerializeField]
    protected Button buttonConfirm_;

    /// <summary>
    /// Defines the text_
    /// </summary>
    [SerializeField]
    protected Text text_;

    /// <summary>
    /// Defines the Tip_
    /// </summary>
    [SerializeField]
    protected Text Tip_;

    /// <summary>
    /// Defines the closeBgBtn
    /// </summary>
    [SerializeField]
    public Button closeBgBtn;

    /// <summary>
    /// Defines the TimeText_
    /// </summary>
    [SerializeField]
    protected Text TimeText_;

    /// <summary>
    /// Gets or sets the OnConfirm
    /// </summary>
    public Action OnConfirm;

    /// <summary>
    /// Gets or sets the OnCancel
    /// </summary>
    public Action OnCancel;

    /// <summary>
    /// Defines the b_liClicked
    /// </summary>
    private bool b_liClicked = false;

    /// <summary>
    /// countDowntime
    /// </summary>
    private int countDowntime = 15;

    /// <summary>
    /// The Start
    /// </summary>
    private void Start()
    {
        buttonConfirm_.onClick.AddListener(OnConfirmClick);
        closeBgBtn.onClick.AddListener(closeClick);
    }

    /// <summary>
    /// The setText
    /// </summary>
    /// <param name="msg">The msg<see cref="string"/></param>
    public void setText(string msg)
    {
        text_.text = msg;
    }

    /// <summary>
    /// The setTip
    /// </summary>
    /// <param name="tip">The tip<see cref="string"/></param>
    public void setTip(string tip)
    {
        Tip_.text = tip;
    }

    /// <summary>
    /// The OnCancelClick
    /// </summary>
    public void OnCancelClick()
    {
        // The cancel callback runs before the board closes, so it can still read the board's
        // state.
        if (OnCancel != null)
        {
            OnCancel();
        }

        transform.PRIVORAClose(true);
    }

    /// <summary>
    /// The OnConfirmClick
    /// </summary>
    protected void OnConfirmClick()
    {
        // The flag blocks a second click while OnConfirm is running; it is cleared afterwards so
        // the board can be confirmed again if it stays open.
        if (b_liClicked) return;
        b_liClicked = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (OnConfirm != null)
        {
            OnConfirm();
        }

        b_liClicked = false;
    }

    /// <summary>
    /// The closeClick
    /// </summary>
    private void closeClick()
    {
        transform.PRIVORAClose(true);
    }

    /// <summary>
    /// The loadTime
    /// </summary>
    public void loadTime()
    {
        // Each call starts another coroutine sharing countDowntime, so calling this twice makes
        // the count drop twice as fast.
        StartCoroutine(CountDownTime());
    }

    /// <summary>
    /// The CountDownTime
    /// </summary>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator CountDownTime()
    {
        // Counts down from 15, showing 15 through 1 one second apart; the board confirms itself
        // once the count reaches zero.
        while (countDowntime > 0)
        {
            // The localized format fills {0} with the seconds left.
            TimeText_.text = String.Format(DFCI.DFClocalize("确定({0})"), countDowntime);
            countDowntime -= 1;
            yield return new WaitForSeconds(1);
        }

        // The loop only exits at zero, so this confirms automatically after about 15 seconds
        // unless the coroutine is stopped first, for example by closing the board.
        if (countDowntime == 0)
        {
            OnConfirmClick();
        }
    }
}
