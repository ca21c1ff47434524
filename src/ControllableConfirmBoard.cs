/*
 * Confirmation box that wires its own confirm button in Start. Confirm plays a click sound and
 * runs OnConfirm but leaves the box open, while OnCancelClick runs OnCancel and then closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllableConfirmBoard : MonoBehaviour
{

    [SerializeField]
    protected Button buttonConfirm_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Text Tip_;

    public System.Action OnConfirm;
    public System.Action OnCancel;

    private bool b_liClicked;

    void Start()
    {
        buttonConfirm_.onClick.AddListener(OnConfirmClick);
    }

    public void setText(string msg)
    {
        text_.text = msg;
    }

    public void setTip(string tip)
    {
        Tip_.text = tip;
    }

    public void OnCancelClick()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }
        UIExtend.CCClose(transform);
    }

    protected void OnConfirmClick()
    {
        // Ignores a nested confirm while OnConfirm is running; the flag clears when it returns.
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
}
