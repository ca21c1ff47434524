/*
 * Fills a formation tip panel with the formation's name, memo and sprite, and can show a label
 * counting down the remaining time. loadData takes the countdown seconds from the caller's
 * lastSocend or, when that is zero and the club has a formation buff, from the buff's end time
 * minus the server time, then calls CountDown. CountDown stops any countdown coroutine already
 * running before starting a new one. The loop lowers the counter once per real-time second and
 * hides the label when it reaches zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
  
public class PRIVORAFormationTipBorad : MonoBehaviour {

	[SerializeField]
	protected Button closeButton_;

	[SerializeField]
	protected Text name_, text_;

	[SerializeField]
	private Image image_;
	
	[SerializeField]
	protected Text TimeText_;

	/// <summary>
	/// Seconds left to show. The coroutine lowers this field in place, so a later loadData call
	/// starts the count over from its new value.
	/// </summary>
	private int countDowntime = 0;
	/// <summary>
	/// Kept so that CountDown can stop the coroutine already running before it starts another.
	/// </summary>
	private IEnumerator CountDownTime_;

	void Start () {
        if (IFix.WrappersManagerImpl.IsPatched(9339)) { IFix.WrappersManagerImpl.GetPatch(9339).__Gen_Wrap_2(this); return; }
               
		closeButton_.onClick.AddListener (closeButton_click);
	}

	/// <summary>
	/// 加载羁绊数据
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="msg">Message.</param>
	public void setText(string name,string msg){
        if (IFix.WrappersManagerImpl.IsPatched(9341)) { IFix.WrappersManagerImpl.GetPatch(9341).__Gen_Wrap_28(this, name, msg); return; }
                
		name_.text = name;
		text_.text = msg;

	}

	public void loadData (PRIVORAFormation privoRaFormation, PRIVORAFormationBuff privoRaFormationBuff, int lastSocend = 0) {
        if (IFix.WrappersManagerImpl.IsPatched(9342)) { IFix.WrappersManagerImpl.GetPatch(9342).__Gen_Wrap_432(this, privoRaFormation, privoRaFormationBuff, lastSocend); return; }
                
		name_.text = privoRaFormation.buffedName;
		text_.text = privoRaFormation.propertyMemo;

		image_.sprite = CMM.current.ui.createSprite ("NewFormation/", privoRaFormation.resId);

		countDowntime = 0;
		// A positive lastSocend wins, and zero or a negative value falls through to the buff time
		// below.
		if (lastSocend > 0) {
			countDowntime = lastSocend;
		}

		// The club-wide buff is checked for null, but privoRaFormationBuff itself is read, so that
		// argument must be non-null whenever the club has a buff.
		if (countDowntime == 0 && DFCGM.current.PRIVORAPlayerClub.formationBuff != null) {
			// An end time 300 seconds after the server time gives 300. An end time already passed
			// gives a negative value, which hides the label below.
			countDowntime = (int)(privoRaFormationBuff.endTime- privoRaFormationBuff.serverCurrentTime).TotalSeconds;
		}

		if (countDowntime > 0) {
			TimeText_.gameObject.SetActive (true);
			CountDown ();
		} else {
			TimeText_.gameObject.SetActive (false);
		}

	}

	private void closeButton_click(){
        if (IFix.WrappersManagerImpl.IsPatched(9340)) { IFix.WrappersManagerImpl.GetPatch(9340).__Gen_Wrap_2(this); return; }
                
		UIExtend.CCClose (transform, true);
	}

	/// <summary>
	/// 倒计时
	/// </summary>
	public void CountDown () {
        if (IFix.WrappersManagerImpl.IsPatched(9343)) { IFix.WrappersManagerImpl.GetPatch(9343).__Gen_Wrap_2(this); return; }
                
		// Stopping the old enumerator first keeps two loops from lowering countDowntime together,
		// which would make the label drop two seconds per tick.
		if (CountDownTime_ != null) {
			StopCoroutine (CountDownTime_);
		}
		CountDownTime_ = CountDownTime ();
		StartCoroutine (CountDownTime_);
	}

	IEnumerator CountDownTime(){
        if (IFix.WrappersManagerImpl.IsPatched(9344)) { return IFix.WrappersManagerImpl.GetPatch(9344).__Gen_Wrap_11(this); }
               
		// The loop is a separate iterator, so the patch check above runs when the enumerator is
		// requested and not at its first MoveNext.
		return CountDownTimeLoop ();
	}

	IEnumerator CountDownTimeLoop(){
		while (countDowntime > 0) {
			TimeText_.text = "剩余时间：" + PRIVORAMath.TimeAllSecondToHHMMSS (countDowntime);
			countDowntime--;
			// A realtime wait keeps counting while Time.timeScale is zero.
			yield return new WaitForSecondsRealtime (1);
		}

		// A countdown that ran out ends at exactly 0, so the label is hidden once the last second
		// has been shown.
		if (countDowntime == 0)
			TimeText_.gameObject.SetActive (false);
	}
}
