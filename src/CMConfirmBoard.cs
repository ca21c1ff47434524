/*
 * Confirmation dialog: its button runs OnConfirm, disables CMM.current.touchAstrict and closes the
 * dialog through UIDFCExtend.PRIVORAClose, while OnCancelClick runs OnCancel and closes it the
 * same way. setText and setTip fill the labels before showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;


public class CMConfirmBoard : MonoBehaviour { 
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button button_;

    public Action OnConfirm;
    public Action OnCancel;

    [SerializeField]
    protected Text Tip_;

    void Start() {
        button_.onClick.AddListener(Click);
    }
    protected void Click() {
        StartCoroutine(SyncClick());
    }
	/// <summary>
	/// Set only while OnConfirm runs, so a second click raised from inside that callback returns
	/// early.
	/// </summary>
	private bool b_liClicked=false;
    protected IEnumerator SyncClick() {

        OnClick();
        CMM.current.touchAstrict.disable();
        UIDFCExtend.PRIVORAClose(transform);
        yield return new WaitForEndOfFrame();
    }
	public void setText(string msg) {
		text_.text = msg;
	}

    public void setTip(string tip) {
        Tip_.text = tip;
    }
    protected void OnClick() {
        if (b_liClicked) {
            return;
        }
		b_liClicked = true;
		if (null != OnConfirm) {
			OnConfirm();
        }
		b_liClicked = false;
    }
    public void OnCancelClick() {
        if (null != OnCancel) {
            OnCancel();
        }
        UIDFCExtend.PRIVORAClose(transform);
    }
}
