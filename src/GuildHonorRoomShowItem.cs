/*
 * Fills one honor-room row from an AsyncSocietyHonorRoom record. When the row's button is shown,
 * it lets the player confirm and send the row's cup id to the server as the guild's cup icon, then
 * closes the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildHonorRoomShowItem : CCMaskBehaviour {
	
	[SerializeField]
	private Text countText_;

	[SerializeField]
	private Text scoresText_;

	[SerializeField]
	private Text scoresOneText_;

	[SerializeField]
	private Text matchText_;

	[SerializeField]
	private Text timeText_;

	[SerializeField]
	private Button setBtn_;

	/// <summary>
	/// Set in onload and read in IESetClick, so onload must run before the button is pressed; it
	/// stays 0 until then.
	/// </summary>
	private int cupId_ = 0;

	private void Start()
	{
		setBtn_.onClick.AddListener (setClick);
	}

	public void onload(AsyncSocietyHonorRoom asyncHonorRoom,bool canClick)
	{
		cupId_ = asyncHonorRoom.typeId;
		countText_.text = asyncHonorRoom.number.ToString ();
		matchText_.text = asyncHonorRoom.honorRoomTabs.name;
		timeText_.text = string.Format ("最近获得{0}-{1}-{2}", asyncHonorRoom.time.Year, asyncHonorRoom.time.Month, asyncHonorRoom.time.Day);
		// The total is the per-cup score times the count, for example a score of 50 with number 3
		// shows 150.
		scoresText_.text = (asyncHonorRoom.honorRoomTabs.score * asyncHonorRoom.number).ToString ();
		scoresOneText_.text = asyncHonorRoom.honorRoomTabs.score.ToString ();
		setBtn_.gameObject.SetActive (canClick);
	}

	private void setClick()
	{
		// Only societyPrivilegeId values below 3 get the confirm dialog; any other value gets the
		// refusal message instead.
		if (GM.current.playerClub.societyPrivilegeId < 3)
			CMM.current.ui.show<ConfirmBoard> ("Prefabs/UI/DynamicReading/", string.Format (l.localize ("你确定要将此奖杯设置在公会名片页吗?")), "").OnConfirm = () => {
				StartCoroutine(IESetClick());
			};
		else
			CMM.current.ui.showSingletonMessage ("只能由会长或副会长设置", 1.5f);
	}

	private IEnumerator IESetClick()
	{

		var res = new setHonorCupIconWrapper ();
		res.cupIconId = cupId_;
		yield return StartCoroutine (res.sync ());
		// On a server error the board stays open and nothing is synced to memory.
		if(res.hasServerError)
		{
			yield break;
		}
		res.syncToMemory();
		UIExtend.CCClose (transform);
	}
}
