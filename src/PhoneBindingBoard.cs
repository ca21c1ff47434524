/*
 * Drives a dialog that binds a phone number, password and SMS code to the current account, or
 * removes an existing binding. Start wires the buttons and fetches the binding state. Only after
 * that succeeds does Refresh switch the layout between bind and remove modes and InitTimer start
 * the resend countdown that Update ticks down. Each button handler checks its fields locally,
 * including comparing the typed code with GM.current.playerClub.smscode, then starts a coroutine
 * that sends a request wrapper, calls syncToMemory on success and closes the board. The three
 * is...Exe flags stop a second request of the same kind while one is pending.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;
using LitJson;


public class PhoneBindingBoard : CCMaskBehaviour {

	[SerializeField] protected Button btnClose_;

	[SerializeField] protected Button btnVerificationCode_;
	[SerializeField] protected Text textVerificationCode_;
	[SerializeField] protected Text title_;

	[SerializeField] protected Button btnBind_;
	[SerializeField] protected Button btnRemove_;

	[SerializeField] protected InputField inputPhoneNum_;
	[SerializeField] protected InputField inputPassWord_;
	[SerializeField] protected InputField inputPassWordAgain_;
	[SerializeField] protected InputField inputVerificationCode_;

	[SerializeField] protected GameObject tip_;
	[SerializeField] protected GameObject Desc_;

	/// <summary>
	/// Messages are picked by position: 0–6 and 9 are shown when a check fails, 7 and 8 after a
	/// code request, and 10 and 11 are the unbound and bound titles, so the array needs at least 12
	/// entries.
	/// </summary>
	[SerializeField] protected string[] desc_;

	/// <summary>
	/// timeStart enables ticking in Update, ss holds the whole seconds left before a new code may
	/// be requested, and elapsedTime_ collects frame time toward the next one-second step.
	/// </summary>
	bool timeStart = false;  
	int ss = 0;
	float elapsedTime_;

	void Start () {
		btnClose_.onClick.AddListener (this.closeClick);

		btnVerificationCode_.onClick.AddListener (this.verificationCodeClick);
		btnBind_.onClick.AddListener (this.bindClick);
		btnRemove_.onClick.AddListener (this.removeClick);

		// Refresh and InitTimer run only after this request succeeds; on a server error the board
		// keeps the layout it was built with.
		StartCoroutine (GetBindingState ());
	}

	private IEnumerator GetBindingState(){
		GetBindingStateWrapper wrapper = new GetBindingStateWrapper ();
		wrapper.accountId = CMM.current.user.accountId;
		yield return StartCoroutine (wrapper.sync());
		if(wrapper.hasServerError){
			yield break;
		}
		wrapper.syncToMemory ();
		Refresh ();
		InitTimer ();
	}

	/// <summary>
	/// Each flag is set while its coroutine waits for a request, so repeated clicks start no second
	/// request. It is cleared on server error as well as on success, so the action can be retried.
	/// </summary>
	bool isVerificationCodeExe = false;
	bool isBindExe = false;
	bool isRemoveExe = false;
	/// <summary>
	/// Compares the next allowed send time with the server's current time, both read from
	/// GM.current.playerClub. If the send time lies ahead, the button is greyed and disabled and
	/// the countdown starts: a gap of 59.7 seconds truncates to ss = 59 and shows 59 plus the
	/// suffix. Otherwise the button is re-enabled with the send label.
	/// </summary>
	void InitTimer(){
		DateTime time = GM.current.playerClub.nextSendTime;
		DateTime currentTime = GM.current.playerClub.serverCurrentTime;
		if (time > currentTime) {
			System.TimeSpan ts = time-currentTime;
			ss = (int)ts.TotalSeconds;
			timeStart = true;
			textVerificationCode_.text = ss.ToString().PadLeft(2,'0')+"秒后重发";
			btnVerificationCode_.GetComponent<Image> ().color = Color.black;
			btnVerificationCode_.enabled = false;
		} else {
			textVerificationCode_.text = DFCI.Loginlocalize("发送验证码");
			btnVerificationCode_.GetComponent<Image> ().color = Color.white;
			btnVerificationCode_.enabled = true;
		}
	}

	protected void verificationCodeClick(){
		// The trimmed phone number must be non-empty (message 0) and at least 11 characters
		// (message 1). bindClick and removeClick open with the same pair of checks.
		if (inputPhoneNum_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[0]),1.5f);
			return;
		}
		if (inputPhoneNum_.text.Trim().Length < 11) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[1]),1.5f);
			return;
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (IEVerificationCode());

	}
	protected IEnumerator IEVerificationCode(){
		if (isVerificationCodeExe == true)
			yield break;
		isVerificationCodeExe = true;
		GetVerificationCodeWrapper wrapper = new GetVerificationCodeWrapper ();
		wrapper.phoneNumber = inputPhoneNum_.text.Trim ();
		yield return StartCoroutine (wrapper.sync());
		if(wrapper.hasServerError){
			isVerificationCodeExe = false;
			yield break;
		}
		wrapper.syncToMemory ();
		isVerificationCodeExe = false;
		// InitTimer reads the send time again after syncToMemory, so the countdown restarts
		// whenever that time now lies ahead.
		InitTimer ();
		// alreadySend == 1 picks message 7; any other value picks message 8.
		if (wrapper.alreadySend == 1) {
			CMM.current.ui.showSingletonMessage (l.localize(desc_[7]), 1.5f);	
		} else {
			CMM.current.ui.showSingletonMessage (l.localize(desc_[8]), 1.5f);
		}
	}

	protected void closeClick(){
		UIExtend.CCClose (transform, true);
		CMM.current.playSoundEffect ("Audio/hitButton");
	}

	/// <summary>
	/// The checks run in a fixed order and stop at the first failure with a warning sound and a 1.5
	/// second message: phone, password, repeated password (each at least 6 characters), match, code
	/// present, code equal to the stored smscode.
	/// </summary>
	protected void bindClick(){
		if (inputPhoneNum_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[0]),1.5f);
			return;
		}
		if (inputPhoneNum_.text.Trim().Length < 11) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[1]),1.5f);
			return;
		}
		if (inputPassWord_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[2]),1.5f);
			return;
		}

		if (inputPassWord_.text.Trim().Length < 6) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[3]),1.5f);
			return;
		}

		if (inputPassWordAgain_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[5]),1.5f);
			return;
		}

		if (inputPassWordAgain_.text.Trim().Length < 6) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[3]),1.5f);
			return;
		}
		
		string passWord = inputPassWord_.text.Trim ();
		if (passWord.Length > 0 && inputPassWordAgain_.text.Trim().Equals(passWord) == false) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[4]),1.5f);
			return;
		}

		if (inputVerificationCode_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[6]),1.5f);
			return;
		}

		// The typed code is checked against GM.current.playerClub.smscode here, before any request
		// is sent.
		if(GM.current.playerClub.smscode.Equals(inputVerificationCode_.text.Trim()) == false){
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[9]),1.5f);
			return;
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (IEBind ());
	}
	/// <summary>
	/// Sends the phone number, password, account id and code. On success, if the response carries
	/// an itemGroup, a CommonConfirmBoard is shown and its loadData coroutine is started from this
	/// board before this board closes.
	/// </summary>
	protected IEnumerator IEBind(){
		if (isBindExe == true)
			yield break;
		isBindExe = true;
		PhoneBindingWrapper wrapper = new PhoneBindingWrapper ();
		wrapper.phoneNumber = inputPhoneNum_.text.Trim ();
		wrapper.password = inputPassWord_.text.Trim ();
		wrapper.accountId = CMM.current.user.accountId;
		wrapper.smscode = inputVerificationCode_.text.Trim ();
		yield return StartCoroutine (wrapper.sync());
		if(wrapper.hasServerError){
			isBindExe = false;
			yield break;
		}
		wrapper.syncToMemory ();

		if (wrapper.itemGroup != null) {
			CommonConfirmBoard confirmBoard = CMM.current.ui.show<CommonConfirmBoard> ();
			StartCoroutine (confirmBoard.loadData (wrapper.itemGroup));
		}

		UIExtend.CCClose (transform, true);
		isBindExe = false;
	}

	/// <summary>
	/// Removal needs no password: only the phone number, which Refresh fills and locks in bound
	/// mode, and a code matching the stored smscode are checked.
	/// </summary>
	protected void removeClick(){
		if (inputPhoneNum_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[0]),1.5f);
			return;
		}
		if (inputPhoneNum_.text.Trim().Length < 11) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[1]),1.5f);
			return;
		}
		if (inputVerificationCode_.text.Trim().Length <= 0) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[6]),1.5f);
			return;
		}

		if(GM.current.playerClub.smscode.Equals(inputVerificationCode_.text.Trim()) == false){
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize(desc_[9]),1.5f);
			return;
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (IERemove ());
	}
	/// <summary>
	/// The request carries the account id and code but not the phone number; the board closes only
	/// after a successful sync.
	/// </summary>
	protected IEnumerator IERemove(){
		if (isRemoveExe == true)
			yield break;

		isRemoveExe = true;
		RemoveBindingWrapper wrapper = new RemoveBindingWrapper ();
		wrapper.accountId = CMM.current.user.accountId;
		wrapper.smscode = inputVerificationCode_.text.Trim ();
		yield return StartCoroutine (wrapper.sync());
		if(wrapper.hasServerError){
			isRemoveExe = false;
			yield break;
		}
		wrapper.syncToMemory ();
		isRemoveExe = false;
		UIExtend.CCClose (transform, true);
	}

	/// <summary>
	/// Lays out the board from isBindPhone. A value of 0 shows the bind button, tip, description
	/// and password fields with an empty, editable phone field. A value of 1 shows the remove
	/// button with the stored phone number locked in. Any other value shows neither action button.
	/// </summary>
	void Refresh(){
		// Close appears when the account is bound or bindCount is nonzero, so an unbound account
		// with bindCount 0 gets no close button.
		btnClose_.gameObject.SetActive (GM.current.playerClub.isBindPhone != 0 || GM.current.playerClub.bindCount != 0);
		btnBind_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 0);
		btnRemove_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 1);
		title_.text = GM.current.playerClub.isBindPhone == 0 ? desc_[10] : desc_[11];
		tip_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 0);
		Desc_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 0);
		inputPassWord_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 0);
		inputPassWordAgain_.gameObject.SetActive (GM.current.playerClub.isBindPhone == 0);
		inputPhoneNum_.interactable = GM.current.playerClub.isBindPhone == 0;
		inputPhoneNum_.text = GM.current.playerClub.isBindPhone == 1 ? GM.current.playerClub.phoneNumber : "";
		inputVerificationCode_.text = "";
	}

	/// <summary>
	/// Steps the countdown once per accumulated second. With ss = 3 the label goes 02, 01, 00, and
	/// the tick after 00 stops the timer and restores the send button. PadLeft only pads up to two
	/// digits, so 120 stays 120.
	/// </summary>
	void Update () {  
		if (timeStart == true){  
			elapsedTime_ += Time.deltaTime;  
			if(elapsedTime_ > 1){  
				// Resetting to 0 rather than subtracting one second drops any time that ran past
				// the boundary.
				elapsedTime_ = 0;
				if(ss<=0){
					timeStart = false;
					textVerificationCode_.text = DFCI.Loginlocalize("发送验证码");

					btnVerificationCode_.GetComponent<Image> ().color = Color.white;
					btnVerificationCode_.enabled = true;
				}
				else{
					ss--;
				}  

				if(timeStart){
					textVerificationCode_.text = ss.ToString().PadLeft(2,'0')+DFCI.Loginlocalize ("秒后重发");
				}
			}  
		}

	}   

}
