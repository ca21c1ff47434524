/*
 * Shows a confirm dialog whose loadData sets the message and title and hides the cancel button.
 * Confirm plays a click sound, runs OnConfirm if it is assigned and closes the board; cancel runs
 * OnCancel if it is assigned and closes the board.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoginConfirmBoard : CCMaskBehaviour
{
    public Action OnConfirm;
    public Action OnCancel;

    [SerializeField]
    protected Text Tip_;

    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button OnConfirmButton_;

    [SerializeField]
    protected Button OnCancelButton_;

    private bool b_liClicked;

    private void Start()
    {
        OnConfirmButton_.onClick.AddListener(OnClick);
        OnCancelButton_.onClick.AddListener(OnCancelClick);
    }

    public void loadData(string msg, string tip = "提示", bool isCancel = false)
    {
        text_.text = msg;
        Tip_.text = tip;
        OnCancelButton_.gameObject.SetActive(false);
    }

    protected void OnClick()
    {
        // The flag only blocks a nested call made while OnConfirm runs. If OnConfirm throws, the
        // flag stays set and later clicks are ignored.
        if (b_liClicked)
        {
            return;
        }
        else
        {
            b_liClicked = true;
            CMM.current.playSoundEffect("Audio/hitButton");
            if (OnConfirm != null)
            {
                OnConfirm();
            }
            b_liClicked = false;

            this.transform.CCClose(true);
        }
    }

    public void OnCancelClick()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }
        this.transform.CCClose(true);

    }
}
