/*
 * Confirmation board whose message and tip text are set by callers; a handled click plays a sound,
 * then invokes OnConfirm.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SingleConfirmBoard : ServerError {
	public Action OnConfirm;
	[SerializeField] protected Text Tip_;
    bool b_liClicked = false;
	public void setText(string msg) {
		text_.text = msg;
	}
	public void setTip(string tip) {
		Tip_.text = tip;
	}

	protected override void OnClick() {
        // The flag drops a re-entrant click while OnConfirm is running and is reset afterwards.
        if (b_liClicked)
            return;

        b_liClicked = true;
                CMM.current.playSoundEffect("Audio/hitButton");
		if (OnConfirm != null) OnConfirm();
        b_liClicked = false;
    }
}
