/*
 * Confirmation dialog built on ServerError. OnClick overrides the base click handler: it plays a
 * click sound and runs OnConfirm without closing. OnCancelClick runs OnCancel and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmBoard : ServerError
{
    public System.Action OnConfirm;
    public System.Action OnCancel;
    [SerializeField]
    protected Text Tip_;

    private bool b_liClicked;

    public void setText(string msg)
    {
        text_.text = msg;
    }

    public void setTip(string tip)
    {
        Tip_.text = tip;
    }

    protected override void OnClick()
    {
        // Blocks a nested OnClick while OnConfirm is still running; the flag clears once OnConfirm
        // returns.
        if (b_liClicked)
            return;
        b_liClicked = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (OnConfirm != null)
        {
            OnConfirm();
        }
        b_liClicked = false;
    }

    public void OnCancelClick()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }
        UIExtend.CCClose(transform);
    }
}
