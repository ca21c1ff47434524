/*
 * Shows a status message for a server code, relabels its single button according to that code, and
 * on click runs a recovery action chosen by the same code. A caller sets the code through setCode,
 * which also arms a countdown for code 300. Once armed, Update ticks the countdown down and
 * presses the button itself when it expires. Click runs OnClick first, then moves the board
 * off-screen and closes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ServerErrorBoard : CCMaskBehaviour {
	[SerializeField] protected Text text_;
	[SerializeField] protected Text errorLogText_;
	[SerializeField] protected Button button_;
	bool isCountTime = false;
	protected int code_;
    void Start() {
		button_.onClick.AddListener(new UnityEngine.Events.UnityAction(Click));
    }

	/// <summary>
	/// The label steps run in order, so later ones overwrite earlier ones. Code 475 first gets
	/// "确定", then "重试". Code 0 leaves the button label as it was.
	/// </summary>
	public virtual void setCode(int code = 0) {
		text_.text = KOFStatusCode.messageByCode(code);
		code_ = code;
		isCountTime = false;
		if (code != 0) {
			button_.GetComponentInChildren<Text>().text = l.localize("确定");
		}
		switch (code) {
		case 300:
		case 475:
		case 476:
			// Of the three retry codes, only 300 starts the automatic countdown; 475 and 476 wait
			// for a manual press.
			if (code == 300) isCountTime = true;
			button_.GetComponentInChildren<Text>().text = l.localize("重试");
			break;
		default:
			break;
		}

		if (code == 3336 || code == 3340) {
			button_.GetComponentInChildren<Text>().text = l.localize("刷新");
		}
	}
	protected void Click() {
		isCountTime = false;
		StartCoroutine(SyncClick());
    }

	Vector3 you_cannot_see_me = new Vector3(10000, 10000, 0);
	/// <summary>
	/// OnClick runs before the board is hidden. The Unity null check skips the hide-and-close step
	/// if OnClick's handling has already destroyed this board.
	/// </summary>
	protected IEnumerator SyncClick() {
		OnClick();
		if (this != null) {
			// Moving the board far outside the visible area hides it at once, before CCClose runs.
			transform.localPosition = you_cannot_see_me;
			UIExtend.CCClose(transform, true);
		}
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// The codes are tested in order and each matching branch returns. Only a code that matches no
	/// branch reaches ClearErrorAndResponseMessage, and code 0 is one of those.
	/// </summary>
	protected virtual void OnClick() {
		if (code_ == 475 || code_ == 476) {
			CCPomeloManager.current.ResendMessage();
            return;
        }
        if (code_ == 603 || code_ == 604) {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
			GM.current.im.gtImLogOut();
			GM.current.resetLastShowBoard();
            return;
        }
        if (code_ == 478) {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Splash);
            return;
        }
        if (code_ == 500)
		{
			CCPomeloManager.current.ResendMessage ();
			return;
		}
        if (code_ == 300) {
            CCPomeloManager.current.TimeOutResendMessage();
            return;
        }
		if (code_ == 3336 || code_ == 3340)
		{
			CCPomeloManager.current.ClearAllMessage();
			QualifyingBoard.Instance.OnUpdateClick();
			return;
		}
		if (code_ == 3338)
		{
			CCPomeloManager.current.ClearAllMessage();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			return;
		}
		if (code_ == 3133)
		{
			CCPomeloManager.current.ClearAllMessage();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			return;
		}
		if (code_ == 3021)
		{
			CCPomeloManager.current.ClearAllMessage();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			return;
		}
		 if (code_ == 1003) {
            CCPomeloManager.current.ResendMessage();
            return;
        }
        if (code_ == 3478) {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            return;
        }
		
        CCPomeloManager.current.ClearErrorAndResponseMessage();

	}

	/// <summary>
	/// Seconds left on the auto-retry countdown; it starts at 3.
	/// </summary>
	float detal = 3;
	/// <summary>
	/// Each frame subtracts GM.current.deltaTime. Traced from 3: at 2.5 the label shows "(3)", at
	/// 1.5 it shows "(2)", at 0.5 it shows "(1)", and once the value is at or below 0 it clicks.
	/// </summary>
	void Update() {
		if (isCountTime && button_ != null && button_.GetComponentInChildren<Text>() != null){
			detal -= GM.current.deltaTime;
			if (detal > 2) {
				button_.GetComponentInChildren<Text>().text = l.localize("重试") + "(3)";
			} else if (detal > 1) {
				button_.GetComponentInChildren<Text>().text = l.localize("重试") + "(2)";
			} else if (detal > 0) {
				button_.GetComponentInChildren<Text>().text = l.localize("重试") + "(1)";
			} else {
				// The flag is cleared before Click, so the countdown fires only once even though
				// Click clears it as well.
				isCountTime = false;
				Click();
			}
		} 
	}
}
