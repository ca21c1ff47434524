/*
 * Lets the player change match speed through the time scale stored on DFCGM, and shows the
 * matching sprite. Start and each accepted click read TIME_SCALE, choose a sprite and copy the
 * value into currentTimeScale. A click also applies it through setTimeScale. While a PvP state is
 * set, the button disables itself and resets the scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Time scale button.
/// </summary>
public class PRIVORATimeScaleButton : PRIVORAButtonClickBehaviour {
	[SerializeField]
	protected Text text_;
	public Image selectedImg;
	public Sprite selected1_4;
	public Sprite selected1_3;
	public Sprite selected1_2;
	public Sprite selected1_0;

	float currentSpeedFactor_ = 1.8f;

	protected override void Awake () {
		// In golden award matches the button is moved 8 units down before the base Awake runs.
		if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards) {
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - 8, transform.localPosition.z);
		}
		base.Awake ();
	}

	private void Start() {
		currentSpeedFactor_ = DFCGM.current.TIME_SCALE;
		setImg();
	}

	private void setImg(){
		text_.text = "";
		// Float values are compared exactly, so only 1.8 and 1.6 get their own sprites. For
		// example, 1.3, 1.0 or any other value falls back to selected1_0.
		if (currentSpeedFactor_ == 1.8f) {
			selectedImg.sprite = selected1_3;
		} else if (currentSpeedFactor_ == 1.6f) {
			selectedImg.sprite = selected1_2;
		} else if (currentSpeedFactor_ == 1.3f) {
			selectedImg.sprite = selected1_0;
		}else{
			selectedImg.sprite = selected1_0;
		}
		PRIVORACoreGameManager.current.currentTimeScale = currentSpeedFactor_;
	}

	void OnEnable(){
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "") {
			gameObject.SetActive (false);
			PRIVORACoreGameManager.current.setTimeScale(1f);
		}
	}
		
	protected override IEnumerator SyncClick () {
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "") {
			yield break;
		}
		// Until guide step 904 is passed, a click only shows a localized message for 1.5 seconds.
		if (DFCGM.current.PRIVORAPlayerClub.passGuide(904) == false) {
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"),1.5f);
			yield break;
		}
		currentSpeedFactor_ = DFCGM.current.TIME_SCALE;
		setImg();
		PRIVORACoreGameManager.current.setTimeScale(currentSpeedFactor_);
		yield return new WaitForEndOfFrame ();
	}
}
