/*
 * Runs the 1V1 waiting board. Start builds two player items and starts a coroutine that fills them
 * as the club data's oneOnOnePlayerInfos array grows, then counts ten seconds once both entries
 * exist. FixedUpdate counts real seconds: once the count passes assignOneOnOneWaitTime it polls
 * the server, and after five seconds it re-shows a close button hidden by HideBackBtn. A push
 * event, a pending notifyClubEntryQualifyMatch value or a poll returning a positive roomId all
 * reach loadDataLoading, which sets isServer to stop the filling loop and opens the loading board.
 * Closing asks for confirmation, then cancels matching on the server.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PRIVORAOneOnOnePlayerInfoBorad : PRIVORAMaskBehaviour 
{

	[SerializeField]
	protected Text title_;
	[SerializeField]
	protected Text countDownTxt;
	[SerializeField]
	protected Button ruleButton_;
	[SerializeField]
	protected GameObject lineUpButtonFx_;
	[SerializeField]
	protected Button lineUpButton_;
	[SerializeField]
	protected RectTransform contentTrans_;
	[SerializeField]
	protected GameObject countDownObj;
	[SerializeField]
	protected Button closeBtn_;

	PRIVORAOneOnOnePlayerItem[] privoRaOneOnOnePlayerItems;
	PRIVORAOneOnOnePlayerInfo[] privoRaOneOnOnePlayerInfos;
	/// <summary>
	/// Set by HideBackBtn; FixedUpdate clears it when it re-shows the close button.
	/// </summary>
	bool hideBack ; 
	bool startime;
	float times;
	int countDowntime;
	/// <summary>
	/// Count of filled slots (0 to 2); never reset, so a later LoadData call resumes from it.
	/// </summary>
	int showIndex;
	bool enterGame;
	/// <summary>
	/// Set by loadDataLoading; ends IELoadPlayer's loop and stops FixedUpdate from reopening the
	/// loading board each tick.
	/// </summary>
	bool isServer;
	/// <summary>
	/// Keeps a second cancel request from starting while one is running.
	/// </summary>
	bool isMyCancel;

	/// <summary>
	/// Whole seconds of realtimeSinceStartup at pause, and seconds elapsed on resume.
	/// </summary>
	int gameHTtime = 0;
	int startHTtime = 0;

	/// <summary>
	/// Both push listeners are removed by name in OnDestroy.
	/// </summary>
	void Awake () {
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener ("notifyClubEntryQualifyMatch", onDataChanged);
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener ("reStoreGame", reStoreGameData);

		ruleButton_.onClick.AddListener (RuleClick);
		lineUpButton_.onClick.AddListener (LineupClick);
		closeBtn_.onClick.AddListener (closeClick);
	}

	public void HideBackBtn () {
		hideBack = true;
		closeBtn_.gameObject.SetActive (false);
	}
	// Use this for initialization
	void Start () {
		times = 0;
		startime = true;
		LoadData ();
	}

	/// <summary>
	/// Each time the accumulated unscaled time passes one second, countDowntime rises and the
	/// leftover fraction is dropped. Example: a wait time of 30000 ms divides to 30, so the poll
	/// fires at count 31. startime then turns false, which also stops the close-button check. A
	/// wait time of zero or less never polls.
	/// </summary>
	void FixedUpdate()
	{
		if (startime) {
			times += Time.fixedUnscaledDeltaTime;;
			if (times > 1.0f) {
				countDowntime++;
				times = 0;
			}
			if (countDowntime > DFCGM.current.PRIVORAPlayerClub.assignOneOnOneWaitTime / 1000 && DFCGM.current.PRIVORAPlayerClub.assignOneOnOneWaitTime > 0)
			{
				reStoreGameData();
				startime = false;
			}
			if (hideBack && countDowntime >= 5)
			{
				hideBack = false;
				closeBtn_.gameObject.SetActive (true);
			}
		}
		// Checked even after the timer stops; loadDataLoading clears the value and sets isServer,
		// so this runs at most once.
		if (DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch != null && !isServer) {
			loadDataLoading();
		}
	}

	public void LoadData () {
		// Items are built once and reused while the array holds two entries.
		if (privoRaOneOnOnePlayerItems == null || privoRaOneOnOnePlayerItems.Length != 2) {
			privoRaOneOnOnePlayerItems = new PRIVORAOneOnOnePlayerItem[2];
			UIDFCExtend.PRIVORARemoveAllChildren (contentTrans_);
			for (int i = 0; i < 2; i++) {
				var privoRaOneOnOnePlayerItem = CMM.current.ui.show<PRIVORAOneOnOnePlayerItem> ("Prefabs/UI/Hotspot/OneOnOne/", contentTrans_); 
				privoRaOneOnOnePlayerItems [i] = privoRaOneOnOnePlayerItem;
			}
		}
		StartCoroutine (IELoadPlayer ());
	}

	IEnumerator IELoadPlayer () {

		// Each pass either fills the next slot without yielding, or shows the waiting text four
		// times at a quarter second apart, adding a dot each step, before rereading the array.
		while (showIndex < 2 && !this.isServer)
		{
			privoRaOneOnOnePlayerInfos = DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos;
			// Checking the length lets entries arrive one at a time.
			if (privoRaOneOnOnePlayerInfos != null && privoRaOneOnOnePlayerInfos.Length > showIndex && privoRaOneOnOnePlayerItems.Length > showIndex) {
				privoRaOneOnOnePlayerItems [showIndex].LoadData (privoRaOneOnOnePlayerInfos [showIndex], 1.5F);
				countDownTxt.text = privoRaOneOnOnePlayerInfos [showIndex].clubName + "俱乐部进入";
				CMM.current.playSoundEffect ("Audio/Qualify/addStar");
				showIndex++;
				continue;
			}

			string lockStr = "等待俱乐部进入";
			for (int i = 0; i < 4; i++)
			{
				countDownTxt.text = lockStr;
				if (enterGame)
				{
					lockStr = null;
					break;
				}
				yield return new WaitForSecondsRealtime (0.25f);
				lockStr += ".";
			}
			lockStr = null;
		}
		// Runs only with exactly two entries. From 10 down to 4 the seconds are shown as text. For
		// the last three, the text is cleared and countDownObj is shown. A timer sound plays each
		// real second.
		if (DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos != null && DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos.Length == 2) {
			for (int i = 10; i > 0; i--)
			{
				if (i > 3)
				{
					countDownTxt.text = string.Format ("比赛开始倒计时{0}秒", i);
				}
				else {
					countDownTxt.text = "";
					if (!countDownObj.activeSelf)
					{
						countDownObj.SetActive (true);
					}
				}
				CMM.current.playSoundEffect("Audio/Qualify/timer");
				yield return new WaitForSecondsRealtime (1);
			}
			countDownObj.SetActive (false);
		}
	}

	void onDataChanged () {
		enterGame = true;
		loadDataLoading ();
	}

	/// <summary>
	/// notifyClubEntryQualifyMatch is cleared last so FixedUpdate's check turns false.
	/// </summary>
	void loadDataLoading () {
		isServer = true;
		lineUpButtonFx_.SetActive (false);
		DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
		GMEManager.current.ExitRoom ();
		CMM.current.ui.show<PRIVORAOneOnOneLoadingBoard> ("Prefabs/UI/Hotspot/OneOnOne/", CMM.current.uiStay.transform);
		DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = null;
	}

	public void RuleClick () {
		CMM.current.playSoundEffect("Audio/hitButton");
		var privoRaRoleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard> ("Prefabs/Common/");
		privoRaRoleBoard.load (PRIVORARuleType.PRIVORAOneOnOne);
		privoRaRoleBoard.setTitleText (DFCI.DFClocalize ("1V1单挑赛规则"));
	}

	/// <summary>
	/// Once enterOneOnOne is set, only a warning is shown. Otherwise the board opens and serverTime
	/// is stored as lastShowTime. Example: channel 3, area 12, account 456 reads from
	/// "3_12_456_PRIVORAOneOnOneData", or starts a new record when none exists.
	/// </summary>
	void LineupClick () {
		if (DFCGM.current.PRIVORAPlayerClub.enterOneOnOne) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage ("比赛就绪，无法更换阵型！", 1.5F);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		var privoRaSetLineUpBoard = CMM.current.ui.show<PRIVORASetLineUpBoard> ("Prefabs/UI/Guild/");
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.OneOnOne) {
			privoRaSetLineUpBoard.SetLineUpType (PRIVORALineUpType.OneOnOneNormal);
		}
		lineUpButtonFx_.SetActive (false);
		string keyData = string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		var oneOnOneData = PRIVORADiskDataFactory.createFromDisk<PRIVORAOneOnOneData> (keyData + "_PRIVORAOneOnOneData");
		if (oneOnOneData == null) {
			oneOnOneData = new PRIVORAOneOnOneData ();
		}
		oneOnOneData.lastShowTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString ();
		oneOnOneData.saveResponse (keyData);
	}

	/// <summary>
	/// Refused once two players are present; otherwise cancelling waits for confirmation.
	/// </summary>
	void closeClick () {
		if (DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos != null && DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos.Length == 2) {
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage ("已匹配到对手，无法退出！", 1.5F);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		string name = string.Format (DFCI.DFClocalize ("确定要退出1V1单挑赛?"));
		CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard> ("Prefabs/Common/", name, "").OnConfirm = () => {
			StartCoroutine (IEcancelClick()) ;
		};
	}
	/// <summary>
	/// On a server error the flag resets and the board stays. A nonnegative signUpResult clears the
	/// wait state and player list, then closes the board; a negative one leaves it open.
	/// </summary>
	public IEnumerator IEcancelClick() {
		if (isMyCancel) {
			yield break;
		}
		isMyCancel = true;
		var privoRaCancelMatchingWrapper = new PRIVORACancelMatchingWrapper ();
		privoRaCancelMatchingWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine (privoRaCancelMatchingWrapper.sync ());
		if (privoRaCancelMatchingWrapper.hasServerError) {
			isMyCancel = false;
			yield break;
		}
		privoRaCancelMatchingWrapper.syncToMemory ();
		if (privoRaCancelMatchingWrapper.signUpResult >= 0)
		{
			DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
			DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos = null;
			UIDFCExtend.PRIVORAClose (transform, true);
		}
		isMyCancel = false;
	}

	/// <summary>
	/// Skips removal when DFCGM is not alive or has no club data.
	/// </summary>
	void OnDestroy () {
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener ("notifyClubEntryQualifyMatch");
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener ("reStoreGame");
		}
	}


	/// <summary>
	/// Example: pausing at 100.7 s stores 100, and resuming at 105.2 s gives 105 - 100 = 5, which
	/// is over 3, so the server is polled. A gap of exactly 3 is not.
	/// </summary>
	public void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			startHTtime = (int)Time.realtimeSinceStartup;
		}
		else
		{
			gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
			if (gameHTtime > 3)
			{
				reStoreGameData();
			}
		}
	}

	void reStoreGameData()
	{
		StartCoroutine(IEOnPause());
	}

	/// <summary>
	/// A server error ends quietly; only a positive roomId moves on to the loading board.
	/// </summary>
	IEnumerator IEOnPause()
	{
		var each = new notifyClubEntryQualifyMatch ();
		yield return StartCoroutine(each.sync());
		if (each.hasServerError)
		{
			yield break;
		}
		each.syncToMemory();

		if (each.roomId > 0)
		{
			loadDataLoading();
		}
	}
}
