/*
 * Confirmation dialog with tip and message texts. Clicking plays the button sound, invokes
 * OnConfirm, then closes the board through UIDFCExtend.PRIVORAClose with true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class PRIVORAOnlyConfirmBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text Tip_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button OnConfirmButton_;
    public Action OnConfirm;
    void Start()
    {
        OnConfirmButton_.onClick.AddListener(Click);
    }
    protected void Click()
    {

        StartCoroutine(SyncClick());
    }
    protected IEnumerator SyncClick()
    {
        OnClick();
        yield return new WaitForEndOfFrame();
    }
    public void setText(string msg)
    {
        text_.text = msg;
    }
    public void setTip(string tip)
    {
        Tip_.text = tip;
    }
    /// <summary>
    /// Set and cleared within the same synchronous call, so it only blocks re-entry triggered from
    /// inside OnConfirm.
    /// </summary>
    private bool b_liClicked = false;
    protected void OnClick()
    {
        if (b_liClicked)
        {
            return;
        }
        b_liClicked = true;
        //按钮Audio
        CMM.current.playSoundEffect("Audio/hitButton");

        if (OnConfirm != null)
        {
            OnConfirm();
        }
        b_liClicked = false;
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
}
