/*
 * Runs the login screen. On start it reads the saved login to choose a server type and shows that
 * server's name, colored by its state. The enter button then starts one of two coroutines, one for
 * PRIVORA servers and one for the other server type. Each coroutine turns away maintenance, update
 * and uncertified real-name states with a dialog. It then waits for the account gate, signs a
 * token, saves the login record and login history to disk, and connects to the game gate. Per-path
 * busy flags keep a second tap from starting another run. Update polls two flags on the shared
 * manager to swap the enter-game board and the login box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Button enterGameButton_;

	[SerializeField]
	protected Button chooseServerButton_;

	[SerializeField]
	protected Text serverNameText_;

	[SerializeField]
	protected Button severtextBtn_;

	[SerializeField]
	protected Text versionText_;

	[SerializeField]
	protected GameObject enterGameButtonBoard_;

	[SerializeField]
	protected GameObject loginBoxBoard_;

	[SerializeField]
	protected Button changeAccount_;

	[SerializeField]
	protected Button noticeButton_;

	[SerializeField]
	protected Button pactUserButton_;

	[SerializeField]
	protected Button pactPrivacyButton_;

	[SerializeField]
	public Toggle pactToggle_;

	[SerializeField]
	protected GameObject tipText_;

	public GameObject bg_;

	public GameObject bgShenHe_;

	public GameObject videoPlayer_;

	public GameObject videoPlayerImg_;

	public Animator boardAnimator_;

	/// <summary>
	/// Re-entry guard for OnEnterPRIVORAGameClick. It is set when a run starts and cleared on early
	/// exits, on a user error code, or by a dialog's confirm callback.
	/// </summary>
	private bool DFCbusy;

	/// <summary>
	/// Adds up Time.deltaTime while a coroutine waits for a gate connection, and is reset to zero
	/// before each waiting sequence.
	/// </summary>
	private float detal;

	/// <summary>
	/// Re-entry guard for OnEnterGameClick. It is cleared before most exits; on the real-name exit
	/// only the dialog's confirm callback clears it.
	/// </summary>
	private bool busy;

	/// <summary>
	/// In debug state the static background is hidden and the video player and its image are shown;
	/// otherwise the scene's own setup is left as it is.
	/// </summary>
	private void Awake()
	{
		if (CMM.current.getDebugState())
		{
			bg_.SetActive(false);
			videoPlayer_.SetActive(true);
			videoPlayerImg_.SetActive(true);
		}
	}

	/// <summary>
	/// Runs as a coroutine. It hides the change-account, choose-server and pact controls and moves
	/// the server text and enter buttons down 60 local units. Listeners are attached only after a
	/// 0.1 second wait, so taps during that delay do nothing.
	/// </summary>
	private IEnumerator Start()
	{
		if (CMM.current.privoraServer != null && CMM.current.privoraServer.state == CMServerState.Update)
		{
			// If the PRIVORA server already reports Update, the update dialog appears at once,
			// before any button is wired.
			CMM.current.ui.showPRIVORAScale<PRIVORAUpdateConfirmBoard>("Prefabs/Common/", string.Format(l.localize("{0}"), CMM.current.privoraServer.meno), "");
		}
		changeAccount_.gameObject.SetActive(false);
		chooseServerButton_.gameObject.SetActive(false);
		severtextBtn_.gameObject.transform.localPosition += new Vector3(0f, -60f, 0f);
		enterGameButton_.gameObject.transform.localPosition += new Vector3(0f, -60f, 0f);
		pactUserButton_.transform.parent.gameObject.SetActive(false);
		pactToggle_.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		enterGameButton_.onClick.AddListener(enterGameClick);
		chooseServerButton_.onClick.AddListener(chooseServerClick);
		noticeButton_.onClick.AddListener(noticeClick);
		// A null result is treated as "no saved login" by the branch below.
		CMUserDiskData loginData = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
		bool isPRIVORA = false;
		// A saved login decides the server type. Without one, the legal state decides: UnLegal
		// falls back to KOF, and anything else selects PRIVORA.
		if (loginData != null)
		{
			// Restores disk data for the saved channel, area and account, then takes the server
			// type from the saved record.
			string channelId = CMM.current.GetChannelIdByLoginType(loginData.type);
			CMM.current.CheckDiskData(channelId, loginData.areaId, loginData.accountId);
			CMM.current.playBackgroudMusic("Audio/loginVoice");
			isPRIVORA = (loginData.serverType == CMServerType.PRIVORA);
			CMM.current.currentServerType = loginData.serverType;
		}
		else
		{
			CMM.current.playBackgroudMusic("Audio/loginVoice");
			// Only the branch without a saved login forces the background music to loop at full
			// volume.
			CMM.current.backgroudMusic.loop = true;
			CMM.current.backgroudMusic.volume = 1f;
			if (CMM.current.openState.LegalState == OpenState.State.UnLegal)
			{
				CMM.current.currentServerType = CMServerType.KOF;
			}
			else
			{
				CMM.current.currentServerType = CMServerType.PRIVORA;
				isPRIVORA = true;
			}
		}
		CMM.current.playSoundEffect("Audio/logon");
		CMM.current.playSoundEffectBackup1("Audio/loginbegin");
		// The flag mirrors the server type chosen above, so the label shows the same server that
		// enterGameClick will use.
		if (isPRIVORA)
		{
			serverNameText_.text = getColorText(CMM.current.privoraServer.state, CMM.current.privoraServer.name);
		}
		else
		{
			serverNameText_.text = getColorText(CMM.current.server.state, CMM.current.server.name);
		}
	}

	/// <summary>
	/// Wraps the name in a rich-text color tag. Normal and Update give white, Full gives red, and
	/// every other state, including Maintenance, gives yellow. Example: (Full, "S1") gives
	/// "&lt;color=#FF0000&gt;S1&lt;/color&gt;".
	/// </summary>
	public string getColorText(CMServerState state, string serverName)
	{
		string result = "";
		if (state == CMServerState.Normal)
		{
			result = string.Format("<color=#FFFFFF>{0}</color>", serverName);
		}
		else if (state == CMServerState.Update)
		{
			result = string.Format("<color=#FFFFFF>{0}</color>", serverName);
		}
		else if (state == CMServerState.Full)
		{
			result = string.Format("<color=#FF0000>{0}</color>", serverName);
		}
		else
		{
			result = string.Format("<color=#FFFF00>{0}</color>", serverName);
		}
		return result;
	}

	/// <summary>
	/// Sets currentServerType from CMM.current.server, which enterGameClick reads to pick its path,
	/// then redraws the label from that server.
	/// </summary>
	public void refreshServer()
	{
		CMM.current.currentServerType = CMM.current.server.serverType;
		serverNameText_.text = getColorText(CMM.current.server.state, CMM.current.server.name);
	}

	/// <summary>
	/// The PRIVORA counterpart of refreshServer: it takes the type, state and name from
	/// privoraServer.
	/// </summary>
	public void refreshPRIVORAServer()
	{
		CMM.current.currentServerType = CMM.current.privoraServer.serverType;
		serverNameText_.text = getColorText(CMM.current.privoraServer.state, CMM.current.privoraServer.name);
	}

	/// <summary>
	/// Loads game config with argument 1 for WeChat logins and 0 otherwise, clears the
	/// change-account flag, and starts the coroutine that matches currentServerType.
	/// </summary>
	protected void enterGameClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (CMM.current.loginType == CMLoginType.WeChat)
		{
			CMM.current.readGameConfig(1);
		}
		else
		{
			CMM.current.readGameConfig(0);
		}
		CMM.current.isPRIVORAChangeAccount = false;
		if (CMM.current.currentServerType == CMServerType.PRIVORA)
		{
			StartCoroutine(OnEnterPRIVORAGameClick());
		}
		else
		{
			StartCoroutine(OnEnterGameClick());
		}
	}

	/// <summary>
	/// Entry path for PRIVORA servers. DFCbusy blocks re-entry, so a second tap while a run is active
	/// ends at once.
	/// </summary>
	protected IEnumerator OnEnterPRIVORAGameClick()
	{
		// Only a tap arriving while DFCbusy is clear gets past here; any other tap takes the else
		// branch and ends.
		if (!DFCbusy)
		{
			DFCbusy = true;
			bool inMaintenance = false;
			CMServerState state = CMM.current.privoraServer.state;
			// For Maintenance, the dialog is shown and the flag is cleared right away below, so a
			// new tap is accepted even while the dialog is open.
			if (state == CMServerState.Maintenance)
			{
				inMaintenance = true;
				CMM.current.ui.showPRIVORAScale<PRIVORAOnlyConfirmBoard>("Prefabs/Common/", string.Format(l.localize("{0}"), CMM.current.privoraServer.meno), "").OnConfirm = delegate
				{
					DFCbusy = false;
				};
			}
			if (inMaintenance)
			{
				DFCbusy = false;
				yield break;
			}
			// The real-name check is skipped in debug state and for visitor logins. On this exit
			// DFCbusy stays set until the dialog's confirm callback clears it.
			if (!CMM.current.getDebugState() && !CMM.current.realNameCertify && CMM.current.loginType != CMLoginType.Visitor)
			{
				CMM.current.ui.showPRIVORAScale<CMConfirmBoard>("CMPrefabs/CMCommon/", string.Format(l.localize("{0}"), "实名验证后登陆游戏"), "").OnConfirm = delegate
				{
					DFCbusy = false;
				};
				yield break;
			}
			if (state == CMServerState.Update)
			{
				CMM.current.ui.showPRIVORAScale<PRIVORAUpdateConfirmBoard>("Prefabs/Common/", string.Format(l.localize("{0}"), CMM.current.privoraServer.meno), "");
				DFCbusy = false;
				yield break;
			}
			CMM.current.chooseAccountServer();
			detal = 0f;
		}
		else
		{
			yield break;
		}
		// Polls once per frame with no timeout, so the coroutine waits here until the account gate
		// reports connected.
		while (!CMM.current.getConnectGateState())
		{
			detal += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		string value = CMM.current.deviceUniqueIdentifier;
		string value2 = CMM.current.getCuid();
		string value3 = CMM.current.gameConfig.channelId;
		int currentServerId = CMM.current.privoraServer.id;
		// The token is signed with the device id, channel id, cuid and PRIVORA server id. It
		// completes before the board is hidden and the loading board shown.
		yield return StartCoroutine(CMM.current.signToken(value, value3, value2, currentServerId));
		enterGameButtonBoard_.SetActive(false);
		if (DFCGM.current.PRIVORAPlayerClub != null)
		{
			DFCGM.current.PRIVORAPlayerClub.enterGame = false;
		}
		CMM.current.soundEffectBackup1.Stop();
		DFCGM.current.playFirstEnterGameMainActor = PlayMainActorState.FirstEneter;
		PRIVORALoadingBoard privoraLoadingBoard = CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
		yield return new WaitForSeconds(0.7f);
		// The user error code is read only after the 0.7 second wait. A nonzero code clears
		// DFCbusy, logs, and ends the run.
		if (CMM.current.user.errorCode != 0)
		{
			DFCbusy = false;
			Debug.Log(string.Format("LogonController::tryEntry CMM.current.user.errorCode: {0}", CMM.current.user.errorCode));
			yield break;
		}
		else
		{
			DFCGM.current.readConfig();
			DFCGM.current.chatManager.Init();
			CMUserDiskData cMUserDiskData = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
			// With no saved record, a new one is built and isFirstForGM is set. Account logins
			// store the user name, Phone logins the phone number, and Visitor or WeChat logins
			// neither; the record is then saved.
			if (cMUserDiskData == null)
			{
				cMUserDiskData = new CMUserDiskData();
				if (CMM.current.loginType != CMLoginType.Visitor && CMM.current.loginType != CMLoginType.WeChat)
				{
					if (CMM.current.loginType == CMLoginType.Account)
					{
						cMUserDiskData.uname = CMM.current.channelNewData.uname;
					}
					else if (CMM.current.loginType == CMLoginType.Phone)
					{
						cMUserDiskData.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
					}
				}
				cMUserDiskData.cuid = CMM.current.user.cuid;
				cMUserDiskData.channelId = CMM.current.user.channelId;
				cMUserDiskData.areaId = CMM.current.user.areaId;
				cMUserDiskData.serverType = CMM.current.currentServerType;
				cMUserDiskData.accountId = CMM.current.user.accountId;
				cMUserDiskData.tk = CMM.current.user.tk;
				cMUserDiskData.type = CMM.current.loginType;
				CMM.current.isFirstForGM = true;
				cMUserDiskData.save();
			}
			else
			{
				// For an existing record, only the field for the current login type is replaced,
				// the other one is kept, and all server and token fields are overwritten.
				if (CMM.current.loginType != CMLoginType.Visitor && CMM.current.loginType != CMLoginType.WeChat)
				{
					if (CMM.current.loginType == CMLoginType.Account)
					{
						cMUserDiskData.uname = CMM.current.channelNewData.uname;
						string phoneNumber = cMUserDiskData.phoneNumber;
						cMUserDiskData.phoneNumber = phoneNumber;
					}
					else if (CMM.current.loginType == CMLoginType.Phone)
					{
						string uname = cMUserDiskData.uname;
						cMUserDiskData.uname = uname;
						cMUserDiskData.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
					}
				}
				cMUserDiskData.cuid = CMM.current.user.cuid;
				cMUserDiskData.channelId = CMM.current.user.channelId;
				cMUserDiskData.areaId = CMM.current.user.areaId;
				cMUserDiskData.serverType = CMM.current.currentServerType;
				cMUserDiskData.accountId = CMM.current.user.accountId;
				cMUserDiskData.tk = CMM.current.user.tk;
				cMUserDiskData.type = CMM.current.loginType;
				cMUserDiskData.save();
			}
			// Order: the record is saved first, then DFCGM restores disk data from its ids, then
			// login history is updated, and finally the loading board loads its first data.
			DFCGM.current.CheckDiskData(cMUserDiskData.channelId, cMUserDiskData.areaId, cMUserDiskData.accountId);
			UserLoginData();
			privoraLoadingBoard.loadFirstDate();
			if (CMM.current.privoraServer.debug != CMDebugState.Http)
			{
				// Outside Http debug state, server ids 30000 through 40000 take the host from the
				// user's game server IP. Example: id 30500 with gameServerPort "9000" ends up with
				// port 9000. An empty port keeps the existing one, and a non-numeric port makes
				// Convert.ToInt32 throw.
				if (CMM.current.privoraServer.id >= 30000 && CMM.current.privoraServer.id <= 40000)
				{
					CMM.current.privoraServer.host = CMM.current.user.gameServerIp;
					if (!string.IsNullOrEmpty(CMM.current.user.gameServerPort))
					{
						CMM.current.privoraServer.port = Convert.ToInt32(CMM.current.user.gameServerPort);
					}
					Debug.Log("server id is " + CMM.current.privoraServer.id + " change host:" + CMM.current.privoraServer.host + " port:" + CMM.current.privoraServer.port);
				}
			}
			else
			{
				// In Http debug state the debug state is passed to the pomelo manager and the iOS
				// review flag is set, with host and port left unchanged.
				PRIVORAPomeloManager.current.setUseDebugState(CMM.current.privoraServer.debug);
				DFCGM.current.setIOSReviewTrue();
			}
			PRIVORAPomeloManager.current.ConnectGate(CMM.current.privoraServer.host, CMM.current.privoraServer.port);
		}
		// A second frame-by-frame wait, this time for the game gate on DFCGM, comes before the
		// login confirm board opens under the uiStay transform.
		while (!DFCGM.current.getConnectGateState())
		{
			detal += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		CMM.current.ui.showPRIVORAScale<PRIVORALoginConfirmBoard>("Prefabs/Common/", CMM.current.uiStay.gameObject.transform);
	}

	/// <summary>
	/// Entry path for non-PRIVORA servers. It differs from the PRIVORA path in order: the Update check
	/// comes before the real-name check, and a full-server check follows the gate connection.
	/// </summary>
	protected IEnumerator OnEnterGameClick()
	{
		// Called before the busy check, so every tap, even a rejected one, reloads the config. It
		// is called again after the token is signed.
		GM.current.readConfig();
		if (!busy)
		{
			busy = true;
			bool inMaintenance = false;
			CMServerState state = CMM.current.server.state;
			// For Maintenance, a TipsBoard is shown and busy is cleared at once, as on the PRIVORA
			// path.
			if (state == CMServerState.Maintenance)
			{
				inMaintenance = true;
				CMM.current.ui.show<TipsBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("{0}"), CMM.current.server.meno), "").OnConfirm = delegate
				{
					busy = false;
				};
			}
			if (inMaintenance)
			{
				busy = false;
				yield break;
			}
			if (state == CMServerState.Update)
			{
				CMM.current.ui.show<UpdateTipsBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("{0}"), CMM.current.server.meno), "");
				busy = false;
				yield break;
			}
			// On this exit busy stays set until the dialog's confirm callback clears it.
			if (!CMM.current.getDebugState() && !CMM.current.realNameCertify && CMM.current.loginType != CMLoginType.Visitor)
			{
				CMM.current.ui.showPRIVORAScale<CMConfirmBoard>("CMPrefabs/CMCommon/", string.Format(l.localize("{0}"), "实名验证后登陆游戏"), "").OnConfirm = delegate
				{
					busy = false;
				};
				yield break;
			}
			CMM.current.chooseAccountServer();
			detal = 0f;
		}
		else
		{
			yield break;
		}
		while (!CMM.current.getConnectGateState())
		{
			detal += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		string value = CMM.current.deviceUniqueIdentifier;
		string value2 = CMM.current.getCuid();
		string value3 = CMM.current.gameConfig.channelId;
		int currentServerId = CMM.current.server.id;
		// Signs the token with the non-PRIVORA server id. The same id is later passed to
		// GM.current.enterGame.
		yield return StartCoroutine(CMM.current.signToken(value, value3, value2, currentServerId));
		GM.current.readConfig();
		// This flag stays true from here until after the 0.7 second loading wait below.
		GM.current.b_isLogonServerBusy_ = true;
		GM.current.noviceServer = CCEntityFactory.createBySource<NoviceServer>("Data/Tables/NoviceServer");
		CCPomeloManager.current.ConnectGate(CMM.current.server.host, CMM.current.server.port);
		// detal is reset so it measures only the game gate wait that follows.
		detal = 0f;
		while (!GM.current.getConnectGateState())
		{
			detal += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// Asks the server for its user count. A server error ends the run with busy cleared and no
		// dialog.
		GetServerUserNumWrapper getServerUserNumWrapper = new GetServerUserNumWrapper();
		yield return StartCoroutine(getServerUserNumWrapper.sync());
		if (getServerUserNumWrapper.hasServerError)
		{
			busy = false;
			yield break;
		}
		// An isEnterGame value of 0 shows a server-full tip whose confirm opens the server
		// chooser. busy is cleared both at once and in the callback.
		if (getServerUserNumWrapper.isEnterGame == 0)
		{
			CMM.current.ui.show<TipsBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("{0}"), "当前服务器爆满，请选择其他服务器"), "").OnConfirm = delegate
			{
				CMM.current.ui.showPRIVORAScale<LoginChooseServerBoard>("Prefabs/UI/DynamicReading/");
				busy = false;
			};
			busy = false;
			yield break;
		}
		enterGameButtonBoard_.SetActive(false);
		if (GM.current.playerClub != null)
		{
			GM.current.playerClub.enterGame = false;
		}
		LoadingBoard loadingBoard = CMM.current.ui.show<LoadingBoard>("Prefabs/UI/DynamicReading/");
		yield return new WaitForSeconds(0.7f);
		GM.current.b_isLogonServerBusy_ = false;
		// A nonzero user error code hides the loading board and logs. Control then reaches the
		// busy reset at the end.
		if (CMM.current.user.errorCode != 0)
		{
			loadingBoard.gameObject.SetActive(false);
			busy = false;
			Debug.Log(string.Format("LogonController::tryEntry CMM.current.user.errorCode: {0}", CMM.current.user.errorCode));
		}
		else
		{
			// actorId is captured from accountId before the disk record is written and is passed
			// to enterGame.
			int actorId = CMM.current.user.accountId;
			CMUserDiskData lastoridata = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
			// Builds or updates the saved record by the same rules as the PRIVORA path.
			if (lastoridata == null)
			{
				lastoridata = new CMUserDiskData();
				if (CMM.current.loginType != CMLoginType.Visitor && CMM.current.loginType != CMLoginType.WeChat)
				{
					if (CMM.current.loginType == CMLoginType.Account)
					{
						lastoridata.uname = CMM.current.channelNewData.uname;
					}
					else if (CMM.current.loginType == CMLoginType.Phone)
					{
						lastoridata.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
					}
				}
				lastoridata.cuid = CMM.current.user.cuid;
				lastoridata.channelId = CMM.current.user.channelId;
				lastoridata.areaId = CMM.current.user.areaId;
				lastoridata.serverType = CMM.current.currentServerType;
				lastoridata.accountId = CMM.current.user.accountId;
				lastoridata.tk = CMM.current.user.tk;
				lastoridata.type = CMM.current.loginType;
				CMM.current.isFirstForGM = true;
				lastoridata.save();
			}
			else
			{
				if (CMM.current.loginType != CMLoginType.Visitor && CMM.current.loginType != CMLoginType.WeChat)
				{
					if (CMM.current.loginType == CMLoginType.Account)
					{
						lastoridata.uname = CMM.current.channelNewData.uname;
						string phoneNumber2 = lastoridata.phoneNumber;
						lastoridata.phoneNumber = phoneNumber2;
					}
					else if (CMM.current.loginType == CMLoginType.Phone)
					{
						string uname2 = lastoridata.uname;
						lastoridata.uname = uname2;
						lastoridata.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
					}
				}
				lastoridata.cuid = CMM.current.user.cuid;
				lastoridata.channelId = CMM.current.user.channelId;
				lastoridata.areaId = CMM.current.user.areaId;
				lastoridata.serverType = CMM.current.currentServerType;
				lastoridata.accountId = CMM.current.user.accountId;
				lastoridata.tk = CMM.current.user.tk;
				lastoridata.type = CMM.current.loginType;
				lastoridata.save();
			}
			GM.current.CheckDiskData(lastoridata.channelId, lastoridata.areaId, lastoridata.accountId);
			UserLoginData();
			loadingBoard.loadFirstDate();
			detal = 0f;
			// Waits for enterGame to finish. A null player club afterwards hides the loading board
			// and ends the run.
			yield return StartCoroutine(GM.current.enterGame(actorId, currentServerId));
			if (GM.current.playerClub == null)
			{
				busy = false;
				loadingBoard.gameObject.SetActive(false);
				yield break;
			}
			// Sends a BI request with the steam id and device type 3. The reply's currency goes to
			// the SDK manager, and its newServerId is saved into the record, which is written a
			// second time.
			setBIiPhoneIDFA setBIipoiiddfa = new setBIiPhoneIDFA();
			setBIipoiiddfa.steamId = CCSDKManager.current.getSteamId();
			setBIipoiiddfa.deviceType = 3;
			yield return StartCoroutine(setBIipoiiddfa.sync());
			CCSDKManager.current.setCurrency(setBIipoiiddfa.currency);
			lastoridata.newAreaId = setBIipoiiddfa.newServerId;
			lastoridata.save();
			// Three outcomes: an error code ends with the board hidden, a new club sets up a guide
			// match, and an existing club goes to the community scene.
			if (GM.current.playerClub.errorCode != 0)
			{
				loadingBoard.gameObject.SetActive(false);
				busy = false;
				Debug.Log(string.Format("LogonController::enterGame GM.current.playerClub.errorCode: {0}", GM.current.playerClub.errorCode));
			}
			else if (GM.current.playerClub.isNewClub())
			{
				// For a new club, NPC guide lineups 4001 and 4002 become teams A and B, the match
				// type is set to Guide, and the CoreGame scene is loaded.
				NPCTeamGuide lineup = CCEntityFactory.create<NPCTeamGuide>(4001);
				TeamData teamData = new TeamData();
				teamData.name = "南美明星";
				teamData.badgeId = 159;
				teamData.jerseyId = lineup.jerseyId;
				teamData.borderId = 1;
				// Team A's points come from its lineup's coach, while team B's are fixed at 100
				// below.
				int value4 = CCEntityFactory.create<Coach>(lineup.coachId).points;
				teamData.points = value4;
				teamData.lineup = lineup;
				teamData.totalAbility = teamData.lineup.getTotalAbillity();
				GM.current.playerClub.teamDataA = teamData;
				CoreGameManager.currentMatchType = MatchType.Guide;
				NPCTeamGuide lineup2 = CCEntityFactory.create<NPCTeamGuide>(4002);
				TeamData teamData2 = new TeamData();
				teamData2.name = "欧洲明星";
				teamData2.badgeId = 160;
				teamData2.jerseyId = lineup2.jerseyId;
				// When both jerseys share a color type, team B switches to its jersey's backupId.
				// For example, two jerseys of the same color type leave team B wearing the backup.
				if (teamData.jersey.colorType == teamData2.jersey.colorType)
				{
					teamData2.jerseyId = teamData2.jersey.backupId;
				}
				teamData2.borderId = 1;
				teamData2.points = 100;
				teamData2.lineup = lineup2;
				teamData2.totalAbility = teamData2.lineup.getTotalAbillity();
				GM.current.playerClub.teamDataB = teamData2;
				// LoadingBusy is set before channel data is submitted and the scene load starts.
				GM.current.playerClub.LoadingBusy = true;
				CMM.current.sumitChannelData(UPayGameGloableParams.LOGIN_GAME_TAG);
				CMM.current.uploadSDKLogInfo();
				CMM.current.LoadSceneLevel(CMSceneLevel.CoreGame);
			}
			else
			{
				// For an existing club, isLoginEnter is set before the community scene load, and
				// the IM login is called after the load is requested.
				GM.current.playerClub.isLoginEnter = true;
				CMM.current.sumitChannelData(UPayGameGloableParams.LOGIN_GAME_TAG);
				CMM.current.uploadSDKLogInfo();
				CMM.current.LoadSceneLevel(CMSceneLevel.Community);
				GM.current.im.gtImLogin();
			}
			lastoridata = null;
			setBIipoiiddfa = null;
		}
		// Reached after both the error branch and the success branch; busy is cleared, then the
		// coroutine waits one more frame.
		busy = false;
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Opens the server chooser and plays the click sound.
	/// </summary>
	protected void chooseServerClick()
	{
		CMM.current.ui.showPRIVORAScale<LoginChooseServerBoard>("Prefabs/UI/DynamicReading/");
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	/// <summary>
	/// Polls two one-shot flags on each frame. Each flag is reset before it is acted on, so it
	/// takes effect once per set. If both are set in the same frame, the second check wins and the
	/// login box ends up shown. loginBoxBoard_ may be null and is checked first.
	/// </summary>
	private void Update()
	{
		if (CMM.current != null && CMM.current.isEnterSelectServer)
		{
			CMM.current.isEnterSelectServer = false;
			enterGameButtonBoard_.SetActive(true);
			if (loginBoxBoard_ != null)
			{
				loginBoxBoard_.SetActive(false);
			}
		}
		if (CMM.current != null && CMM.current.isLoginBox)
		{
			CMM.current.isLoginBox = false;
			enterGameButtonBoard_.SetActive(false);
			if (loginBoxBoard_ != null)
			{
				loginBoxBoard_.SetActive(true);
			}
		}
	}

	public void LBQueryUpdate()
	{
	}

	/// <summary>
	/// Sets isLoginBox, which Update consumes on a later frame to show the login box, and sets
	/// isSwitch.
	/// </summary>
	private void changeAccountClick()
	{
		CMM.current.isLoginBox = true;
		CMM.current.isSwitch = true;
	}

	/// <summary>
	/// Plays the click sound and opens the notice board in show-only mode.
	/// </summary>
	private void noticeClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.showPRIVORAScale<LoginGameNoticeBoard>().OnlyShow(true);
	}

	/// <summary>
	/// Keeps the saved login history. It does nothing for WeChat; otherwise it rebuilds the list in
	/// its stored order, updates a matching entry in place, or appends a new one.
	/// </summary>
	private void UserLoginData()
	{
		if (CMM.current.loginType != CMLoginType.WeChat)
		{
			CMUserDiskLoginData cMUserDiskLoginData = CMDiskDataFactory.createFromDisk<CMUserDiskLoginData>("CMUserDiskLoginData");
			Queue<CMLoginData> queue = new Queue<CMLoginData>();
			bool isNewLogin = true;
			if (cMUserDiskLoginData != null && cMUserDiskLoginData.loginData != null)
			{
				for (int i = 0; i < cMUserDiskLoginData.loginData.Length; i++)
				{
					CMLoginData cMLoginData = cMUserDiskLoginData.loginData[i];
					// Account logins match an entry by name and Phone logins by phone number. A
					// match refreshes the token, type and tick-string time.
					if (CMM.current.loginType == CMLoginType.Account && cMLoginData.name.Equals(CMM.current.channelNewData.uname))
					{
						cMLoginData.name = CMM.current.channelNewData.uname;
						cMLoginData.tk = CMM.current.user.tk;
						cMLoginData.type = CMLoginType.Account;
						DateTime dateTime = new DateTime(Convert.ToInt64(cMLoginData.time));
						// isFirstForGM compares only the day of the month. Example: an entry
						// stored on the 5th of one month and a login on the 5th of the next month
						// gives false. A non-numeric stored time makes Convert.ToInt64 throw.
						CMM.current.isFirstForGM = (DateTime.Now.Day != dateTime.Day);
						cMLoginData.time = DateTime.Now.Ticks.ToString();
						isNewLogin = false;
					}
					if (CMM.current.loginType == CMLoginType.Phone && cMLoginData.phoneNumber.Equals(CMM.current.channelPhoneData.phoneNumber))
					{
						cMLoginData.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
						cMLoginData.tk = CMM.current.user.tk;
						cMLoginData.type = CMLoginType.Phone;
						DateTime dateTime2 = new DateTime(Convert.ToInt64(cMLoginData.time));
						CMM.current.isFirstForGM = (DateTime.Now.Day != dateTime2.Day);
						cMLoginData.time = DateTime.Now.Ticks.ToString();
						isNewLogin = false;
					}
					queue.Enqueue(cMLoginData);
				}
				// With no match, a new entry stamped with the current ticks is added at the end
				// and isFirstForGM is set. For a Visitor login neither name nor phone is filled.
				if (isNewLogin)
				{
					CMLoginData cMLoginData2 = new CMLoginData();
					if (CMM.current.loginType == CMLoginType.Account)
					{
						cMLoginData2.name = CMM.current.channelNewData.uname;
					}
					else if (CMM.current.loginType == CMLoginType.Phone)
					{
						cMLoginData2.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
					}
					cMLoginData2.type = CMM.current.loginType;
					cMLoginData2.tk = CMM.current.user.tk;
					cMLoginData2.time = DateTime.Now.Ticks.ToString();
					CMM.current.isFirstForGM = true;
					queue.Enqueue(cMLoginData2);
				}
			}
			else
			{
				// With no saved file or no entry array, a new container is created holding just
				// this one entry.
				cMUserDiskLoginData = new CMUserDiskLoginData();
				CMLoginData cMLoginData3 = new CMLoginData();
				if (CMM.current.loginType == CMLoginType.Account)
				{
					cMLoginData3.name = CMM.current.channelNewData.uname;
				}
				else if (CMM.current.loginType == CMLoginType.Phone)
				{
					cMLoginData3.phoneNumber = CMM.current.channelPhoneData.phoneNumber;
				}
				cMLoginData3.type = CMM.current.loginType;
				cMLoginData3.tk = CMM.current.user.tk;
				cMLoginData3.time = DateTime.Now.Ticks.ToString();
				CMM.current.isFirstForGM = true;
				queue.Enqueue(cMLoginData3);
			}
			// The array keeps the queue's order, with existing entries first and any new entry
			// last. It is saved whether or not anything changed.
			cMUserDiskLoginData.loginData = queue.ToArray();
			cMUserDiskLoginData.save();
			queue.Clear();
		}
	}

	/// <summary>
	/// Opens the user agreement board with NewOrOldUser(true).
	/// </summary>
	protected void pactUserClick()
	{
		CMM.current.ui.show<GamePactBoard>().NewOrOldUser(true);
	}

	/// <summary>
	/// Opens the privacy agreement board with NewOrOldUser(true).
	/// </summary>
	protected void pactPricaryClick()
	{
		CMM.current.ui.show<GamePactPrivacyBoard>().NewOrOldUser(true);
	}
}
