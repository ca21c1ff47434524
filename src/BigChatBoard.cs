/*
 * Runs the full-size chat panel: tab buttons switch among world, union, big horn, system, news
 * flash, private and league-match channels, and each switch sets currentChannel_, points the
 * scroll rect at that tab's content and calls load. load decides whether the input row may be used
 * (resetShowTip) and starts a coroutine that turns the channel's queued ChatData into sentence
 * rows through reloadChats. Update polls the IM queue of the current channel every frame and calls
 * load when it is not empty, unless the shared busy flag is set; every reload coroutine waits for
 * busy to clear and holds it while running, so rebuilds do not overlap. Typed text goes through
 * OnInputEnd to either a GM command or addChatInfos, which tags it with a channel id built from
 * area id, channel name and, for union, society id. Dragging past the top asks the IM for older
 * history when ChatLimitConfig still allows more.
 */
using UnityEngine.Events;
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using System.Linq;

/// <summary>
/// Members used here without a declaration, such as busy, currentContentTrans_, scrollRect_,
/// chatLimitConfigs_, tabButtons_ and resizeHeight, come from SmallChatBoard.
/// </summary>
public class BigChatBoard : SmallChatBoard {

	/// <summary>
	/// Moved by OnTabClick to sit directly before the scroll content in sibling order.
	/// </summary>
	[SerializeField]protected RectTransform backgroundGray_;
	[SerializeField]private Button sendButton_;
	[SerializeField]private Button emjButton_;
	[SerializeField]private Button buttonSysSet_;
	[SerializeField]private InputField inputFieldText_;
	[SerializeField]private Button btnBQ_;
	[SerializeField]private GameObject btnMic_;
	/// <summary>
	/// Shown and hidden together with sendButton_ by resetShowTip, depending on whether the player
	/// may speak in the channel.
	/// </summary>
	[SerializeField]private GameObject chatInput_;
	/// <summary>
	/// Holds the localized reason text whenever the input row is hidden.
	/// </summary>
	[SerializeField]private Text showTip_;
	/// <summary>
	/// Clicking it calls load; resetUnReadNum reveals it together with the count in unReadNumText_.
	/// </summary>
	[SerializeField]private Button checkUnReadButton_;
	[SerializeField]private Text unReadNumText_;
	/// <summary>
	/// Visible only when the big horn channel is selected and the player may speak there.
	/// </summary>
	[SerializeField]private Image bigHornLogo_;
	//好友
	[SerializeField]protected RectTransform friendList_;
	/// <summary>
	/// Parent of the ChatFriendItem rows built by getFriendList; it is emptied before each rebuild.
	/// </summary>
	[SerializeField]protected RectTransform friendContent_;
	/// <summary>
	/// friendChatContent_ receives the private sentence rows from reloadChats instead of
	/// currentContentTrans_.
	/// </summary>
	[SerializeField]protected RectTransform friendChatList_;
	[SerializeField]protected RectTransform friendChatContent_;
	/// <summary>
	/// Set to the first friend's club name each time the friend list loads.
	/// </summary>
	[SerializeField]public Text titleNameText_;
	[SerializeField]public RectTransform offLineRect_;

	/// <summary>
	/// The world and union Images are switched on or off by OpenAndClose from saved ChatDiskData
	/// flags, and their parent Buttons are switched the other way.
	/// </summary>
	[SerializeField]protected Image btn_World;
	[SerializeField]protected Image btn_Union;
	[SerializeField]protected Image btn_System;
	[SerializeField]protected Image btn_League_;
	[SerializeField]protected Button btnRedPack_;
	/// <summary>
	/// The two red-dot objects mirror CCGlobalVariable.notifyChatLeague and notifyChatUnion every
	/// frame through loadRedImage.
	/// </summary>
	[SerializeField]protected GameObject redImageLeague_;
	[SerializeField]protected GameObject redImageUnion_;
	[SerializeField]protected GameObject leftPart_;

	//是否第一次加载闪电贴
	private bool isFirstLoadFlash = true;


	private CCTabButton chatTabUnion_;
	/// <summary>
	/// hideBackward is true while this board is enabled and false once it is disabled.
	/// </summary>
	[SerializeField]protected ChatPanelSwitch chatPanelSwitch_;
	/// <summary>
	/// The tab last clicked; it picks the branch in load and the queue in rstartReloadChat. While
	/// it is null, rstartReloadChat reads the league-match queue.
	/// </summary>
	private ChatTabChannelBase data_;
	/// <summary>
	/// Content of the previously selected tab, kept only long enough for OnTabClick to hide it.
	/// </summary>
	private RectTransform lastSelectContentTrans_;
	/// <summary>
	/// Queue that restartReloadSlideHistoryChat renders as older history.
	/// </summary>
	private CCChatManager<ChatData> slideData_;

	/// <summary>
	/// Selected and unselected sizes are equal, so a tab keeps its size when it becomes selected.
	/// </summary>
	public BigChatBoard():base(){
		selectedSize = new Vector2(68,45);
		unselectedSize = new Vector2(68,45);
	}
	/// <summary>
	/// Channel that the send rules, unread count and row filtering follow. Start sets it from
	/// playerClub.chatChannel and OnTabClick sets it from the clicked tab.
	/// </summary>
	private ChatChannel currentChannel_;
	


	/// <summary>
	/// Re-selects the saved channel tab each time the board is enabled.
	/// </summary>
	private void OnEnable (){
		OpenAndClose();

        if(chatPanelSwitch_ != null){
			chatPanelSwitch_.hideBackward = true;
		}
	}

	/// <summary>
	/// Clears busy and b_friendList. A reload or friend fetch stopped while the board is inactive
	/// would otherwise leave them true, and every later load would wait forever.
	/// </summary>
	private void OnDisable(){
		busy = false;
		b_friendList = false;
		if(chatPanelSwitch_ != null){
			chatPanelSwitch_.hideBackward = false;
		}
	}

	/// <summary>
	/// Wires a click listener on every child tab. lastSelectedBtn_ ends up as the last tab found,
	/// and that tab gets the selected sprite until a click changes it. Clearing
	/// loadSocietyMatchList lets the first union tab click of this board fetch society match data.
	/// </summary>
	protected override void Awake ()
	{

		init();
		tabButtons_ = GetComponentsInChildren<CCTabButton>(); 
		for (int i = 0; i < tabButtons_.Length; ++i) {
			CCTabButton tabBtn = tabButtons_[i]; 
			tabBtn.button = tabBtn.gameObject.GetComponent<Button>();
			// tabBtn is declared inside the loop body, so each lambda captures its own tab rather
			// than the last one.
			tabBtn.button.onClick.AddListener(()=>{ OnTabClick(tabBtn);});
			lastSelectedBtn_ = tabBtn;
		}
		lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = selectedImg;
		buttonSysSet_.onClick.AddListener(loadSysSetBoard);
		btnMic_.gameObject.SetActive(false);
		btnBQ_.gameObject.SetActive(false);
		GM.current.playerClub.loadSocietyMatchList = false;
	}


	// Use this for initialization
	IEnumerator Start ()
	{
		// Waits frame by frame until the player club exists, because the channel and every send
		// path read it.
		while (GM.current.playerClub == null) {
			yield return new WaitForEndOfFrame();
		}
		currentChannel_ = GM.current.playerClub.chatChannel;
		resetShowTip(currentChannel_);
		scrollRect_.onValueChanged.AddListener (onScrollChange);
		checkUnReadButton_.onClick.AddListener (onCheckUnReadClick);
		sendButton_.onClick.AddListener (OnInputEnd);
		btnRedPack_.onClick.AddListener (OnSendRedPacket);	
		friendList_.gameObject.SetActive(false);
	}

	/// <summary>
	/// The flag is set before the request, so a later union click does not start a second fetch,
	/// even after a server error. Only when open is 1 and stage is 4 does it look at the teams: for
	/// each team whose curStage is 5 it fetches ready info, copies both societies' names, league
	/// points and support club ids into societyMatch, and starts rstartReloadSocietyMatch to post
	/// the result row.
	/// </summary>
	IEnumerator LoadSocietyMatch ()
	{
		GM.current.playerClub.loadSocietyMatchList = true;
		GetSocietyMatchStatusWrapper wrapper = new GetSocietyMatchStatusWrapper ();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		if (wrapper.open == 1 && wrapper.teams != null && wrapper.teams.Length > 0) {
			if (wrapper.stage == 4) {
				for (int i = 0, imax = wrapper.teams.Length; i < imax; i++) {
					if (wrapper.teams [i].curStage == 5) {
						GetSocietyMatchReadyInfoWrapper readyWrapper = new GetSocietyMatchReadyInfoWrapper ();
						readyWrapper.teamId = wrapper.teams [i].teamId;
						yield return StartCoroutine (readyWrapper.sync ());
						if (readyWrapper.hasServerError) {
							yield break;
						}
						readyWrapper.syncToMemory ();
						GM.current.playerClub.societyMatch.societyName = GM.current.playerClub.society.name;
						GM.current.playerClub.societyMatch.societyNameVs = readyWrapper.oppositeSociety.name;
						GM.current.playerClub.societyMatch.societyScore = readyWrapper.mySocietyLeaguePoints;
						GM.current.playerClub.societyMatch.societyScoreVs = readyWrapper.oppositeSociety.societyLeaguePoints;
						GM.current.playerClub.societyMatch.supportClubId = GM.current.playerClub.society.supportClubId;
						GM.current.playerClub.societyMatch.supportClubIdVs = readyWrapper.oppositeSociety.supportClubId;
						StartCoroutine(rstartReloadSocietyMatch());
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes the listeners that Start and Awake attached to the send, unread, red packet and
	/// settings buttons.
	/// </summary>
	void OnDestroy(){
		scrollRect_.onValueChanged.RemoveListener (onScrollChange);
		checkUnReadButton_.onClick.RemoveListener (onCheckUnReadClick);
		sendButton_.onClick.RemoveListener (OnInputEnd);
		btnRedPack_.onClick.RemoveListener (OnSendRedPacket);
		buttonSysSet_.onClick.RemoveListener (loadSysSetBoard);
	}

	/// <summary>
	/// Closes the loading avatar once the IM is no longer loading, and refreshes the red dots even
	/// while busy. After that it returns while busy or while the current channel's queue is empty.
	/// A channel that none of the branches names, such as SystemHorse, falls through to load every
	/// frame.
	/// </summary>
	void Update ()
	{
		if (GM.current == null || GM.current.im == null) {
			return;
		}

		if (!GM.current.im.loadingBusy && loadingAvatar_ != null) {
			UIExtend.CCClose(loadingAvatar_.transform);
		}


		

		loadRedImage();

		if (busy) {
			return;
		}
		if (currentChannel_ == ChatChannel.Wolrd) {
			if (GM.current.im.worldChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.Union) {
			if (GM.current.im.unionChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.BigHorn) {
			if (GM.current.im.bigHornChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.System) {
			if (GM.current.im.systemChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.NewsFlash) {
			if (GM.current.im.flashChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.Private) {
			if (GM.current.im.P2PChannelChats.count <= 0) {
				return;
			}
		} else if (currentChannel_ == ChatChannel.LeagueMatch) {
			if (GM.current.im.leagueMatchChannelChats.count <= 0) {
				return;
			}
		}
		load ();
	}

	/// <summary>
	/// History is requested only when all of these hold: more than 8 rows, content taller than the
	/// viewport (scrollbar size at most 0.98), a bottom-to-top bar at value 1, upward velocity, and
	/// the IM not already loading. Config slots 2, 3, 4 and 5 hold the limits for world, union, big
	/// horn and league match. For example, world stops asking once worldSlideCount reaches
	/// configs[2].receiveNumber. A request sets loadingBusy and shows a LoadingAvatar, which Update
	/// closes when loading ends.
	/// </summary>
	public override void onScrollChange(Vector2 v)
	{
		
		if (isScroll && scrollRect_.content.childCount > 8) {
			if (scrollbar_.size > 0.98f) {
				return;
			}
			if (scrollbar_.direction == Scrollbar.Direction.BottomToTop) {
				if (scrollbar_.value == 1) {
					if (scrollRect_.velocity.y <= 0){
						return;
					}
					if  (GM.current.im.loadingBusy){
						return;
					}
					if (scrollbar_.value != 1){
						return;
					}
					
					bool needLoadHistoryOutline = false;
					if (currentChannel_ == ChatChannel.Wolrd) {
						if (GM.current.im != null && GM.current.im.bigChatPanelCanGetHistory){
							ChatLimitConfig[] configs = CCEntityFactory.createBySource<ChatLimitConfig> ();
							if(configs.Length >= 3 && configs[2].receiveNumber > GM.current.im.worldSlideCount){
								needLoadHistoryOutline = true;
								GM.current.im.GetSlideHistory ();
							}
						}
					} else if (currentChannel_ == ChatChannel.Union) {
						if (GM.current.playerClub != null && GM.current.playerClub.IsJointUnion() && GM.current.im.hasLoginUnion && GM.current.im.bigChatPanelCanGetHistory){
							ChatLimitConfig[] configs = CCEntityFactory.createBySource<ChatLimitConfig> ();
							if(configs.Length >= 4 && configs[3].receiveNumber > GM.current.im.unionSlideCount){
								needLoadHistoryOutline = true;
								GM.current.im.GetSlideUnionHistory ();
							}
						}
					}else if (currentChannel_ == ChatChannel.BigHorn) {
						if (GM.current.im != null &&  GM.current.im.bigChatPanelCanGetHistory){
							ChatLimitConfig[] configs = CCEntityFactory.createBySource<ChatLimitConfig> ();
							if(configs.Length >= 5 && configs[4].receiveNumber > GM.current.im.bigHornSlideCount){
								needLoadHistoryOutline = true;
								GM.current.im.GetSlideBigHornHistory ();
							}
						}
					}else if (currentChannel_ == ChatChannel.LeagueMatch) {
						if (GM.current.im != null &&  GM.current.im.bigChatPanelCanGetHistory){
							ChatLimitConfig[] configs = CCEntityFactory.createBySource<ChatLimitConfig> ();
							if(configs.Length >= 6 && configs[5].receiveNumber > GM.current.im.leagueMatchSlideCount){
								needLoadHistoryOutline = true;
								GM.current.im.GetSlideLeagueMatchHistory ();
							}
						}
					}
						
					if (needLoadHistoryOutline) {
						GM.current.im.loadingBusy = true;
						loadingAvatar_ = CMM.current.ui.show<LoadingAvatar>(loadingRoot_);
						needLoadSlideHistory = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the channel id as area id and enum name joined by "=". With area 3, world gives
	/// "3=Wolrd" and union in society 12 gives "3=Union=12". A big horn message goes through the
	/// first-use confirmation, or through the recharge prompt when the player has fewer than 50
	/// diamonds. League text is wrapped in IMLeagueChannelMsg JSON with isServerMsg 0, which
	/// reloadChats parses back. System and news flash send nothing.
	/// </summary>
	private void addChatInfos (string content)
	{
		if (currentChannel_ == ChatChannel.Wolrd) {
			string channelId = GM.current.playerClub.getAreaId ().ToString () + "=" + (ChatChannel.Wolrd).ToString ();
			GM.current.im.addChat (new ChatData{
				message = content, 
				userNickName = GM.current.playerClub.name, 
				channel = currentChannel_, 
				channelId = channelId
			}, false);
		} else if (currentChannel_ == ChatChannel.Union) {
			string channelId = GM.current.playerClub.getAreaId ().ToString () + "=" + ChatChannel.Union.ToString () + "="
				+ GM.current.playerClub.societyId.ToString();
			GM.current.im.addChat (new ChatData{
				message = content, 
				userNickName = GM.current.playerClub.name, 
				channel = currentChannel_, 
				channelId = channelId
			}, false);
		} else if (currentChannel_ == ChatChannel.BigHorn) {
			if (GM.current.im.isFirstBigHorn) {
				onFirstBigHorn(content);
			} else if (GM.current.playerClub.diamond < 50) {
				onDiamondIsLow ();
			} else { 
				string channelId = GM.current.playerClub.getAreaId ().ToString () + "=" + (ChatChannel.BigHorn).ToString ();
				GM.current.im.addChat (new ChatData{
					message = content, 
					userNickName = GM.current.playerClub.name, 
					channel = currentChannel_, 
					channelId = channelId
				}, false);
			}
		}
		else if (currentChannel_ == ChatChannel.Private)
		{
			string channelId = GM.current.playerClub.getAreaId().ToString() + "=" + (ChatChannel.Private).ToString();
			GM.current.im.addChat(new ChatData
				{
					message = content,
					userNickName = GM.current.playerClub.name,
					channel = currentChannel_,
					channelId = channelId
				}, false);
		}else if (currentChannel_ == ChatChannel.LeagueMatch) {
			string channelId = GM.current.playerClub.getAreaId ().ToString () + "=" + (ChatChannel.LeagueMatch).ToString ();
			
			IMLeagueChannelMsg msg = new IMLeagueChannelMsg ();
			msg.leagueMatchId = GM.current.playerClub.leagueMatchId;
			msg.isServerMsg = 0;
			msg.msgMemo = content;
			GM.current.im.addChat (new ChatData{
				message = msg.ToRequestJson().ToString(),
				userNickName = GM.current.playerClub.name, 
				channel = currentChannel_, 
				channelId = channelId
			}, false);
		}

	}

	//首次发送大喇叭信息
	private void onFirstBigHorn(string content)
	{
		// Diamonds are checked again inside the confirm callback, since the count can change while
		// the dialog is open. isFirstBigHorn is cleared when the request starts, not when the
		// server answers.
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石发送消息吗?"), 50), "").OnConfirm = () =>
		{
			if (GM.current.playerClub.diamond < 50)
			{
				onDiamondIsLow();
				
			}
			else
			{
				StartCoroutine(reqHigHornFirstWrapper(content));
				GM.current.im.isFirstBigHorn = false;
			}
		};
	}

	//钻石不足
	private void onDiamondIsLow()
	{
		CMM.current.playSoundEffect("Audio/waringEffect");
		// Plays the warning sound and offers to open the diamond recharge board.
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("您的钻石数量不足，确定前往充值页面吗?")), "").OnConfirm = () =>
		{
			CMM.current.ui.showScale<RechargeDiamondBoard>();
		};
	}

	//请求第一次发送大喇叭
	IEnumerator reqHigHornFirstWrapper(string bigHornInfo)
	{
		// The message is added to the chat only after the first-big-horn server call returns
		// without error. channelId always names BigHorn, while the ChatData channel is whatever
		// currentChannel_ is when the call completes.
		while (GM.current.playerClub == null)
		{
			yield return new WaitForEndOfFrame();
		}
		FirstBigHornWrapper wrapper = new FirstBigHornWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		string channelId = GM.current.playerClub.getAreaId().ToString() + "=" + (ChatChannel.BigHorn).ToString();
		GM.current.im.addChat(new ChatData{
			message = bigHornInfo, 
			userNickName = GM.current.playerClub.name, 
			channel = currentChannel_, 
			channelId = channelId
		}, false);
	}



	/// <summary>
	/// Plays the click sound, clears the field and sends the trimmed text. Empty or whitespace-only
	/// input only shows the warning.
	/// </summary>
	private void  onSendClick ()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		string content = inputFieldText_.text.Trim ();
		inputFieldText_.text = "";
		if (content.Length > 0) {
			addChatInfos (content); 
		} else {
			CMM.current.ui.showSingletonMessage (l.localize("输入的信息不能为空"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
		}
	}

	public void onCheckUnReadClick ()
	{
		load();
	}

	/// <summary>
	/// Shows the unread button and count only when the current channel has queued chats. A count of
	/// zero leaves the button and its text unchanged.
	/// </summary>
	private void resetUnReadNum ()
	{
		int unreadCount = 0;
		if (currentChannel_ == ChatChannel.Wolrd) {
			unreadCount = GM.current.im.worldChannelChats.count;
		} else if (currentChannel_ == ChatChannel.Union) {
			unreadCount = GM.current.im.unionChannelChats.count;
		} else if (currentChannel_ == ChatChannel.BigHorn) {
			unreadCount = GM.current.im.bigHornChannelChats.count;
		} else if (currentChannel_ == ChatChannel.System) {
			unreadCount = GM.current.im.systemChannelChats.count;
		} else if (currentChannel_ == ChatChannel.NewsFlash) {
			unreadCount = GM.current.im.flashChannelChats.count;
		} else if (currentChannel_ == ChatChannel.Private) {
			unreadCount = GM.current.im.P2PChannelChats.count;
		} else if (currentChannel_ == ChatChannel.LeagueMatch) {
			unreadCount = GM.current.im.leagueMatchChannelChats.count;
		}
		if (unreadCount > 0) {
			if (!checkUnReadButton_.gameObject.activeSelf) {
				checkUnReadButton_.gameObject.SetActive (true);
			}
			unReadNumText_.text = string.Format ("您有{0}条未读消息", unreadCount);
		}
	}

	/// <summary>
	/// For each channel, either shows the input row or hides it and shows a localized reason. Big
	/// horn and world need IsMatchLevel(0) and no talk ban; union needs membership and a union
	/// login; league match needs no ban. System and news flash never allow input. News flash
	/// returns early, so the red packet button keeps its state; otherwise that button shows only in
	/// Union when societyId is not -1.
	/// </summary>
	private void resetShowTip (ChatChannel clickChannel)
	{
		string tipStr = "";
		if (clickChannel == ChatChannel.BigHorn) {
			if (!GM.current.playerClub.IsMatchLevel (0)) {
				tipStr = "需要达到20级才可在大喇叭频道发言！";
			} else if (GM.current.playerClub.IsFobidenTalk()) {
				tipStr = string.Format ( "你已被禁言至{0}", GM.current.playerClub.prohibitTalkStr);
			}
			if (string.IsNullOrEmpty (tipStr)) {
				sendButton_.gameObject.SetActive (true);
				chatInput_.gameObject.SetActive (true);
				bigHornLogo_.gameObject.SetActive (true);
				btnMic_.gameObject.SetActive (false);
				btnBQ_.gameObject.SetActive (false);
				showTip_.gameObject.SetActive (false);
			} else {
				sendButton_.gameObject.SetActive (false);
				chatInput_.gameObject.SetActive (false);
				bigHornLogo_.gameObject.SetActive (false);
				btnMic_.gameObject.SetActive (false);
				btnBQ_.gameObject.SetActive (false);
				showTip_.gameObject.SetActive (true);
				showTip_.text = string.Format (l.localize(tipStr));
			}

		} else if (clickChannel == ChatChannel.System){
			tipStr = "此频道不能发言，请切换至其他频道发言";
			sendButton_.gameObject.SetActive (false);
			chatInput_.gameObject.SetActive (false);
			bigHornLogo_.gameObject.SetActive (false);
			btnMic_.gameObject.SetActive (false);
			btnBQ_.gameObject.SetActive (false);					
			showTip_.gameObject.SetActive (true);
			showTip_.text = string.Format (l.localize(tipStr));
		}else if (clickChannel == ChatChannel.NewsFlash){
			tipStr = "快讯信息！";
			sendButton_.gameObject.SetActive (false);
			chatInput_.gameObject.SetActive (false);
			bigHornLogo_.gameObject.SetActive (false);
			btnMic_.gameObject.SetActive (false);
			btnBQ_.gameObject.SetActive (false);			
			showTip_.gameObject.SetActive (true);
			showTip_.text = string.Format (l.localize(tipStr));
			return;
		}else{
			if (clickChannel == ChatChannel.Wolrd) {
				if (!GM.current.playerClub.IsMatchLevel (0)) {
					tipStr = "需要达到20级才可在世界频道发言！";
				} else if (GM.current.playerClub.IsFobidenTalk()) {
					tipStr = string.Format ( "你已被禁言至{0}", GM.current.playerClub.prohibitTalkStr);
				}
				if (string.IsNullOrEmpty (tipStr)) {
					sendButton_.gameObject.SetActive (true);
					chatInput_.gameObject.SetActive (true);
					bigHornLogo_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (false);
				} else {
					sendButton_.gameObject.SetActive (false);
					chatInput_.gameObject.SetActive (false);
					bigHornLogo_.gameObject.SetActive (false);
					btnMic_.gameObject.SetActive (false);
					btnBQ_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (true);
					showTip_.text = string.Format (l.localize(tipStr));
				}
			} else if (clickChannel == ChatChannel.Union){
				if (!GM.current.playerClub.IsJointUnion()) {
					tipStr = "需要先加入公会！";
					CMM.current.playSoundEffect("Audio/waringEffect");
				}else if (!GM.current.im.hasLoginUnion) {
					tipStr = "需要先登录公会！";
					CMM.current.playSoundEffect("Audio/waringEffect");
				}
				if (string.IsNullOrEmpty (tipStr)) {
					sendButton_.gameObject.SetActive (true);
					chatInput_.gameObject.SetActive (true);
					bigHornLogo_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (false);
				} else {
					sendButton_.gameObject.SetActive (false);
					chatInput_.gameObject.SetActive (false);
					bigHornLogo_.gameObject.SetActive (false);
					btnMic_.gameObject.SetActive (false);
					btnBQ_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (true);
					showTip_.text = string.Format (l.localize(tipStr));
				}
			}else if (clickChannel == ChatChannel.LeagueMatch){
				if (GM.current.playerClub.IsFobidenTalk()) {
					tipStr = string.Format ( "你已被禁言至{0}", GM.current.playerClub.prohibitTalkStr);
				}
				if (string.IsNullOrEmpty (tipStr)) {
					sendButton_.gameObject.SetActive (true);
					chatInput_.gameObject.SetActive (true);
					bigHornLogo_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (false);
				} else {
					sendButton_.gameObject.SetActive (false);
					chatInput_.gameObject.SetActive (false);
					bigHornLogo_.gameObject.SetActive (false);
					showTip_.gameObject.SetActive (true);
					showTip_.text = string.Format (l.localize(tipStr));
				}

			}
		}

		btnRedPack_.gameObject.SetActive((GM.current.playerClub.societyId != -1) && clickChannel == ChatChannel.Union);
	}

	private void ReloadSocietyMatch(){
		// Starts the society match fetch unless one has already started since Awake cleared the
		// flag.
		if (!GM.current.playerClub.loadSocietyMatchList)
		{
			StartCoroutine(LoadSocietyMatch());
		}
	}
	
	/// <summary>
	/// Waits for busy, then posts one union row whose expand holds "="-separated fields: club id,
	/// name, badge, border, five empty fields, and the match result string. The result string is
	/// cleared after the row is built, so the same result is posted only once. When societyMatch is
	/// null it only takes and releases busy.
	/// </summary>
	protected IEnumerator rstartReloadSocietyMatch() 
	{
		while (busy) {
			yield return null;
		}
		busy = true;
		if (GM.current.playerClub.societyMatch != null) {
			CCChatManager<ChatData> tempData = new CCChatManager<ChatData> ();
			string channelId = GM.current.playerClub.getAreaId ().ToString () + "=" + ChatChannel.Union.ToString () + "=" + GM.current.playerClub.societyId.ToString();
			string expandStr = GM.current.playerClub.id.ToString () + "=" + GM.current.playerClub.name + "=" 
				+ GM.current.playerClub.badgeId + "=" + GM.current.playerClub.borderId + "=" + string.Empty 
					+ "=" + string.Empty + "=" + string.Empty + "=" + string.Empty + "=" + string.Empty 
					+ "=" + GM.current.playerClub.societyMatchResultStr;
			ChatData data = new ChatData { 
				message = string.Empty, 
				userNickName = GM.current.playerClub.name, 
				channel = ChatChannel.Union, 
				channelId = channelId, 
				expand = expandStr
			};
			tempData.add (data);
			GM.current.playerClub.societyMatchResultStr = string.Empty;
			yield return StartCoroutine (reloadChats (tempData, false, true, false));
		}
		busy = false;
	}

	/// <summary>
	/// Consumes ShowRedPackList, so the packet list is rendered once each time the flag is set.
	/// </summary>
	private void ReloadRedPack()
	{
		if(GM.current.playerClub.ShowRedPackList)
		{
			StartCoroutine(rstartReloadRedPack());
			GM.current.playerClub.ShowRedPackList = false;
		}
	}
	
	/// <summary>
	/// Turns every RedPack into a union row. The packet's RedPackMsg JSON is the eighth "=" field
	/// of expand, and its clubIdArr holds only this club's id, so reloadChats' recipient check
	/// accepts it. Type 0 uses the plain memo; any other type uses the "come and grab it" memo.
	/// </summary>
	protected IEnumerator rstartReloadRedPack() 
	{
		while (busy) {
			yield return null;
		}
		busy = true;
		if (GM.current.playerClub.redPacks != null) {
			RedPack[] redpacks = GM.current.playerClub.redPacks;
			CCChatManager<ChatData> tempData = new CCChatManager<ChatData> ();
			for (int i = 0, imax = redpacks.Length; i < imax; i ++) {
				string unionChannelId = GM.current.playerClub.getAreaId ().ToString () + "=" + (ChatChannel.Union).ToString () + "=" + GM.current.playerClub.societyId.ToString ();
				
				RedPackMsg m = new RedPackMsg();
				m.redPackId = redpacks[i].id;
				m.state = redpacks[i].state;
				m.clubState = redpacks[i].clubState;
				m.clubIdArr = new int[]{GM.current.playerClub.id};
				m.word = redpacks[i].content;
				string widgetData = JsonMapper.ToJson(m);
				
				string memo = redpacks[i].type == 0 ? "我发送了一个红包" : "我发送了一个红包，快来抢啊";
				string senderInfo = redpacks[i].sendClubId + "=" + redpacks[i].sendClubName + "=" + redpacks[i].badgeId + "=" + redpacks[i].borderId + "=" + string.Empty
					+ "=" + redpacks[i].vipLevel.ToString() + "=" + redpacks[i].worldRank + "=" + widgetData + "=" + redpacks[i].societyPrivilegeId + "=" + string.Empty;
				
				ChatData data = new ChatData { message = memo, userNickName = redpacks[i].sendClubName, channel = ChatChannel.Union, channelId = unionChannelId, expand = senderInfo };
				tempData.add (data);
			}
			yield return StartCoroutine (reloadChats (tempData, false, true, false));
		}
		busy = false;
	}

	/// <summary>
	/// Public hook that re-applies the input-row rules for the current channel.
	/// </summary>
	public void loaded ()
	{
		resetShowTip (currentChannel_);
	}

	/// <summary>
	/// News flash loads the remote flash list into the current content. Private swaps the channel
	/// content for the friend list and friend chat and loads both. Every other channel, including a
	/// null data_, shows the channel content and reloads its queue.
	/// </summary>
	protected override void load()
	{				
		resetShowTip (currentChannel_);
		if (data_ != null && data_.channel == ChatChannel.NewsFlash) {
			friendList_.gameObject.SetActive(false);
			friendChatList_.gameObject.SetActive(false);
			StartCoroutine(loadNewsFlashData (currentContentTrans_));
		}else if(data_ != null && data_.channel == ChatChannel.Private) {
			currentContentTrans_.gameObject.SetActive(false);
			friendList_.gameObject.SetActive(true);
			friendChatList_.gameObject.SetActive(true);
			StartCoroutine (getFriendList ());
			StartCoroutine (rstartReloadChat ());
		}else {
			currentContentTrans_.gameObject.SetActive(true);
			friendList_.gameObject.SetActive(false);
			friendChatList_.gameObject.SetActive(false);
			StartCoroutine (rstartReloadChat ());

		}
	}

	/// <summary>
	/// Runs every frame from Update, so the dots follow the global flags without delay.
	/// </summary>
	protected override void loadRedImage ()
	{
		redImageUnion_.SetActive (CCGlobalVariable.notifyChatUnion);
		redImageLeague_.SetActive (CCGlobalVariable.notifyChatLeague);
	}

	/// <summary>
	/// Stops overlapping friend fetches; it is cleared on server error, on completion and in
	/// OnDisable.
	/// </summary>
	private bool b_friendList = false;
	/// <summary>
	/// After a successful fetch it rebuilds every friend row. The first friend becomes the default
	/// chat target (voice user id, challenge club id and title). An empty list clears the rows but
	/// leaves the previous target and title in place.
	/// </summary>
	IEnumerator getFriendList(){
		if (b_friendList) {
			yield break;
		}
		b_friendList = true;
		GetFriendsWrapper w = new GetFriendsWrapper();
		yield return StartCoroutine (w.sync ());
		if (w.hasServerError) {
			b_friendList = false;
			yield break;
		}
		w.syncToMemory ();
		UIExtend.CCRemoveAllChildren(friendContent_);
		// The offline section is hidden once per list; a row that turns out to be offline shows it again.
		offLineRect_.gameObject.SetActive(false);
		if (w.friends.Length > 0) {
			GM.current.playerClub.yunvaFriendUserId = w.friends [0].yunvaUserId;
			GM.current.playerClub.challengeFriendClubId = w.friends [0].friendClubId;
			titleNameText_.text = w.friends[0].clubName;
			for (int i = 0, j = w.friends.Length; i < j ; i++) {
				AsyncFriend friend = w.friends[i];
				var friendItem= CMM.current.ui.show<ChatFriendItem>(friendContent_);
				friendItem.parentBoard_ = this.transform;
				friendItem.loadData(friend);
			}
		}
		b_friendList = false;
		yield break;
	}

	/// <summary>
	/// Holds busy while reloadChats renders the selected tab's channelDatas in reverse order
	/// without resetting scroll position.
	/// </summary>
	protected override IEnumerator rstartReloadChat() 
	{
		while (busy) {
			yield return null;
		}
		busy = true;
		CCChatManager<ChatData> tempData;
		if (data_ == null) {
			tempData = GM.current.im.leagueMatchChannelChats;
		} else {
			tempData = data_.channelDatas();
		}
		yield return StartCoroutine (reloadChats (tempData, false, true, false));
		busy = false;
	}

	/// <summary>
	/// Renders slideData_ with scroll position reset and history mode on, then clears
	/// needLoadSlideHistory. It does not take busy.
	/// </summary>
	protected override IEnumerator restartReloadSlideHistoryChat()
	{
		CCChatManager<ChatData> tempData  = slideData_;
		yield return StartCoroutine(reloadChats(tempData, true, false, true));
		needLoadSlideHistory = false;
	}


	//刷新新闻聊天数据
	private IEnumerator loadNewsFlashData(RectTransform content)
	{
		// Fetches Flash.txt over HTTP from serverHost/channelType only until one load succeeds
		// with at least one entry, so a failed or empty fetch is retried on the next load. Each
		// entry becomes a NewsFlashChatSentence from "system". The content is switched off for one
		// frame and back on afterwards.
		if (isFirstLoadFlash) {
			//第一次进入新闻聊天界面
			string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/" + "Flash.txt";
			WWW www = new WWW(url);
			yield return www;
			if (www.isDone && www.error == null) {
				NewsFlash[] newsflashs = CCEntityFactory.createBySource<NewsFlash> (url, www.text);
				if (newsflashs.Length > 0) {
					UIExtend.CCRemoveAllChildren(content);
					for (int i = 0, j = newsflashs.Length; i < j; i ++) {
						NewsFlash newFlash = newsflashs [i];
						ChatData tempData = new ChatData ();
						tempData.message = newFlash.memo;
						tempData.channel = ChatChannel.NewsFlash;
						tempData.userNickName = "system";
						NewsFlashChatSentence sentence = CMM.current.ui.show<NewsFlashChatSentence> (content, true, false);
						sentence.loadData (tempData);
					}
					currentContentTrans_.gameObject.SetActive(false);
					yield return new WaitForEndOfFrame();
					currentContentTrans_.gameObject.SetActive(true);
					isFirstLoadFlash = false;
				}
			}
		}
	}

	/// <summary>
	/// Runs in three passes. First it trims old rows, keeping a count taken from config slot 2 for
	/// world, slot 3 for union, and 0 otherwise. Next it pre-screens union entries in a snapshot.
	/// Last it renders count rows taken with datas.next(), waiting 0.1 s after each, and finishes
	/// with resizeHeight.
	/// </summary>
	protected override IEnumerator reloadChats (CCChatManager<ChatData> datas, bool isResetYPos, bool reverse, bool isLoadSlideHistory ) 
	{
		int historyCount = 0;
		if (currentChannel_ == ChatChannel.Wolrd) {
			historyCount = chatLimitConfigs_[2].receiveNumber;
		} else if(currentChannel_ == ChatChannel.Union) {
			historyCount = chatLimitConfigs_[3].receiveNumber;
		}
		
		if (currentContentTrans_.childCount > 1) {
			// The loop bound uses childCount as first read, but each closed index childCount - i -
			// 1 uses the current count. Each close is followed by a frame wait.
			for (int i = currentContentTrans_.childCount - 1; i > historyCount; i --) {
				UIExtend.CCClose(currentContentTrans_.GetChild(currentContentTrans_.childCount - i - 1).transform, false);
				yield return new WaitForEndOfFrame();
			}
		}
		
		if (datas == null || datas.count <= 0) { 
			yield break;
		}
		ChatData[] chatsStatic = datas.toArray ();
		
		for (int i = 0, imax = chatsStatic.Length; i < imax; i ++) {
			ChatData tempData = chatsStatic [i];
			if (tempData != null) {
				// Calls datas.next() for each union entry it rejects: another society, empty
				// expand, a red packet not addressed to this club, or one already shown. Accepted
				// packet ids go into hadShowRedPackIDs, so a packet appears only once per player
				// club.
				if (GM.current.playerClub.getUnionName (tempData.channelId.ToString ()) == ChatChannel.Union.ToString ()) {
					if (GM.current.playerClub.societyId.ToString() != GM.current.playerClub.getUnionId(tempData.channelId.ToString()) || tempData.expand == "") {
						datas.next();
						continue;
					}

					string redPackStr = GM.current.playerClub.getRedPackStr(tempData.expand);
					if(!string.IsNullOrEmpty(redPackStr))
					{
						RedPackMsg m = JsonMapper.ToObject<RedPackMsg>(redPackStr);
						if(!m.clubIdArr.Contains(GM.current.playerClub.id))
						{
							datas.next();
							continue;
						}

						if(GM.current.playerClub.hadShowRedPackIDs.Contains(m.redPackId)){
							datas.next();
							continue;
						}
						GM.current.playerClub.hadShowRedPackIDs.Add(m.redPackId);
					}

					yield return new WaitForEndOfFrame();
				}
			}
		}
		
		currentContentTrans_.gameObject.SetActive(true);
		int cachedHeight = 0;//计算总高度
		int curItemCnt = 0;
		int count = datas.count;
		for (var i = count - 1; i >= 0; i --) {
			ChatData tempData = datas.next();
			if (tempData != null) {
				string channelName = GM.current.playerClub.getUnionName (tempData.channelId.ToString ());
				string serverId = GM.current.playerClub.getUnionServer(tempData.channelId.ToString());
				// Skips entries whose channel id carries a server part that differs from this area
				// id.
				if (serverId.Length > 0 && int.Parse(serverId) != GM.current.playerClub.getAreaId()) {
					continue;
				}
				if (channelName == ChatChannel.Wolrd.ToString ()) {
					// Rows whose expand club id equals this club's id use the Self prefab, so the
					// player's own lines look different.
					if (GM.current.playerClub.getClubId (tempData.expand) == GM.current.playerClub.id.ToString() ) {
						CMM.current.ui.show<WorldChatSentenceSelf> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					} else {
						CMM.current.ui.show<WorldChatSentence> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					}
					if (chatLimitConfigs_.Length >= 6) {
						// Height budget is unSideSave plus reveryAddNumLimit times the slide
						// count, read only when at least 6 configs exist. For example, 600 + 100 ×
						// 2 = 800. The last rendered row decides cachedHeight and curItemCnt.
						cachedHeight = chatLimitConfigs_[2].unSideSave + chatLimitConfigs_[2].reveryAddNumLimit * GM.current.im.worldSlideCount;
					}
					curItemCnt = GM.current.im.worldSlideCount;
				} else if (channelName == ChatChannel.System.ToString ()) {
					CMM.current.ui.show<SystemChatSentence> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					if (chatLimitConfigs_.Length >= 6) {
						cachedHeight = chatLimitConfigs_[1].unSideSave + chatLimitConfigs_[1].reveryAddNumLimit * GM.current.im.systemSlideCount;
					}
					curItemCnt = GM.current.im.systemSlideCount;
				} else if (channelName == ChatChannel.BigHorn.ToString ()) {
					if (GM.current.playerClub.getClubId (tempData.expand) == GM.current.playerClub.id.ToString()) {
						CMM.current.ui.show<BigHornChatSentenceSelf> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					} else {
						CMM.current.ui.show<BigHornChatSentence> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					}
					if (chatLimitConfigs_.Length >= 6) {
						cachedHeight = chatLimitConfigs_[4].unSideSave + chatLimitConfigs_[4].reveryAddNumLimit * GM.current.im.bigHornSlideCount;
					}
					curItemCnt = GM.current.im.bigHornSlideCount;
				} else if (channelName == ChatChannel.SystemHorse.ToString ()) {
					CMM.current.ui.show<SysHorseChatSentence> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					if (chatLimitConfigs_.Length >= 6) {
						cachedHeight = chatLimitConfigs_[1].unSideSave + chatLimitConfigs_[1].reveryAddNumLimit * GM.current.im.systemSlideCount;
					}
					curItemCnt = GM.current.im.systemSlideCount;
				} else if (channelName == ChatChannel.Union.ToString ()) {
					if (GM.current.playerClub.societyId.ToString() != GM.current.playerClub.getUnionId(tempData.channelId.ToString()) || tempData.expand == "") {
						// A union row from another society or with empty expand ends the whole
						// coroutine, so later rows and the resize are skipped.
						yield break;
					}

					if (GM.current.playerClub.getClubId (tempData.expand) == GM.current.playerClub.id.ToString()) {
						CMM.current.ui.show<UnionChatSentenceSelf> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					} else {
						CMM.current.ui.show<UnionChatSentence> (currentContentTrans_, isResetYPos, reverse).loadData (tempData);
					}
					if (chatLimitConfigs_.Length >= 6) {
						cachedHeight = chatLimitConfigs_[3].unSideSave + chatLimitConfigs_[3].reveryAddNumLimit * GM.current.im.unionSlideCount;
					}
					curItemCnt = GM.current.im.unionSlideCount;

				} else if (channelName == ChatChannel.Private.ToString ()){
					if (GM.current.playerClub.getClubId (tempData.expand) == GM.current.playerClub.id.ToString()) {
						CMM.current.ui.show<FriendChatSentenceSelf> (friendChatContent_, isResetYPos, reverse).loadData (tempData);
					} else {
						CMM.current.ui.show<FriendChatSentence> (friendChatContent_, isResetYPos, reverse).loadData (tempData);
					}

				} else if (channelName == ChatChannel.LeagueMatch.ToString ()) {
					// League text is JSON with msgMemo, isServerMsg and leagueMatchId, colored
					// with ChatConfig 9. A player message (isServerMsg 0) shows only for the
					// player's own league match; 1 shows as a system row. Empty text ends the
					// coroutine.
					string _color = ChatConfig.getConfig(9).textColor;

					tempData.setChannel(ChatChannel.LeagueMatch);
					string jsonMsg = tempData.getChatText();
					if(string.IsNullOrEmpty(jsonMsg)){
						yield break;
					}
					JsonData _json = JsonMapper.ToObject(jsonMsg);
					string text = string.Format("<color={0}>{1}</color>",_color,_json["msgMemo"].ToString());
					int _serverMsg = int.Parse(_json["isServerMsg"].ToString());
					if(_serverMsg == 0){
						if(int.Parse(_json["leagueMatchId"].ToString()) == GM.current.playerClub.leagueMatchId) {
							if (GM.current.playerClub.getClubId (tempData.expand) == GM.current.playerClub.id.ToString()) {
								CMM.current.ui.show<LeagueChatSentenceSelf> (currentContentTrans_, isResetYPos, reverse).loadText (tempData, text);
							} else {
								CMM.current.ui.show<LeagueChatSentence> (currentContentTrans_, isResetYPos, reverse).loadText (tempData, text);
							}
							if (chatLimitConfigs_.Length >= 6) {
								cachedHeight = chatLimitConfigs_[5].unSideSave 
									+ chatLimitConfigs_[5].reveryAddNumLimit * GM.current.im.leagueMatchSlideCount;
							}
							curItemCnt = GM.current.im.leagueMatchSlideCount;
						}
					}else if(_serverMsg == 1){
						CMM.current.ui.show<LeagueChatSentenceSystem> (currentContentTrans_, isResetYPos, reverse).loadText (tempData, text);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForEndOfFrame();
		// Both contents stay hidden while resizeHeight applies cachedHeight and are shown again
		// one frame later.
		currentContentTrans_.gameObject.SetActive(false);
		friendChatContent_.gameObject.SetActive(false);
		
		resizeHeight(currentContentTrans_, cachedHeight, isLoadSlideHistory, true, curItemCnt );
		yield return new WaitForEndOfFrame();
		friendChatContent_.gameObject.SetActive(true);
		currentContentTrans_.gameObject.SetActive(true);
		
	}

	/// <summary>
	/// Reads ChatDiskData stored under "{channelId}_{areaId}_{accountId}_ChatDiskData", using
	/// defaults if none is saved. A flag of 1 hides the tab's Image and enables its Button; any
	/// other value does the opposite. Only a saved union or world channel is re-selected.
	/// </summary>
	protected void OpenAndClose ()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		//恢复开关
		ChatDiskData diskData = DiskDataFactory.createFromDisk<ChatDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_ChatDiskData");
		if (diskData == null) {
			diskData = new  ChatDiskData();
		}
		if (diskData.flagOfWorldChannel == 1) {
			btn_World.GetComponent<Image>().enabled = false;
			btn_World.GetComponentInParent<Button>().enabled = true;
		} else {
			btn_World.GetComponent<Image>().enabled = true;
			btn_World.GetComponentInParent<Button>().enabled = false;
		}
		if (diskData.flagOfUnionChannel == 1) {
			btn_Union.GetComponent<Image>().enabled = false;
			btn_Union.GetComponentInParent<Button>().enabled = true;
		} else {
			btn_Union.GetComponent<Image>().enabled = true;
			btn_Union.GetComponentInParent<Button>().enabled = false;
		}
		
		if(GM.current.playerClub.chatChannel == ChatChannel.Union){
			OnTabClick(GetComponentInChildren<ChatTabUnion>());
		}else if(GM.current.playerClub.chatChannel == ChatChannel.Wolrd){			
			OnTabClick(GetComponentInChildren<ChatTabWorld>());
		}
	}
	
	/// <summary>
	/// The news flash tab only shows a "not open yet" message. Opening union or league clears its
	/// red dot. The clicked tab goes to the end of its siblings, and the background is placed just
	/// before the new scroll content. The channel is saved to playerClub.chatChannel, so reopening
	/// the board restores it.
	/// </summary>
	protected override void OnTabClick (CCTabButton tabBtn){
		CMM.current.playSoundEffect("Audio/hitButton");
		ChatTabChannelBase clickedTabBtn = tabBtn as ChatTabChannelBase;
		if(clickedTabBtn.channel == ChatChannel.NewsFlash){
			CMM.current.ui.showSingletonMessage (l.localize("暂未开放，敬请期待"), 1.5f);
			return;
		}
		if (clickedTabBtn.channel == ChatChannel.Union) {
			CCGlobalVariable.notifyChatUnion =false;
		}
		if (clickedTabBtn.channel == ChatChannel.LeagueMatch) {
			CCGlobalVariable.notifyChatLeague =false;
		}
		
		if(lastSelectedBtn_ != null){
			lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = unselectedImg;
			lastSelectedBtn_.gameObject.GetComponentInChildren<Text>().color = unselectedColor;
		}
		tabBtn.gameObject.GetComponent<Image>().sprite = selectedImg;
		tabBtn.gameObject.GetComponentInChildren<Text>().color = selectedColor;

		listTrans_.SetAsLastSibling ();
		tabBtn.transform.SetAsLastSibling ();
		lastSelectedBtn_ = tabBtn;
		GM.current.playerClub.chatChannel = clickedTabBtn.channel;

		listTrans_.SetAsFirstSibling ();
		backgroundGray_.transform.SetSiblingIndex(scrollRect_.content.GetSiblingIndex () - 1);

		if(clickedTabBtn != null){
			data_ = clickedTabBtn;
			lastSelectContentTrans_ = currentContentTrans_;
			if (lastSelectContentTrans_ != null) {
				lastSelectContentTrans_.gameObject.SetActive(false);
			}
			currentContentTrans_ = data_.getCurrentRectTransform();
			if (currentContentTrans_ != null) {
				currentContentTrans_.gameObject.SetActive (true);
				currentContentTrans_.transform.SetAsLastSibling ();
				scrollRect_.content = currentContentTrans_;
				currentChannel_ = data_.channel;
				load();
			}
		}

		// On union it empties the content when the player is not in a union, resets the red packet
		// tip, and then loads red packets and society match data.
		if (clickedTabBtn.channel == ChatChannel.Union) {
			Part_RedPacket remind = transform.parent.parent.GetComponentInChildren<Part_RedPacket>();
			if (!GM.current.playerClub.IsJointUnion()) {
				UIExtend.CCRemoveAllChildren(currentContentTrans_);
			}
			if (remind != null) {
				remind.ResetRedPackTip();
			}
			ReloadRedPack();
			ReloadSocietyMatch();
		}
	}

	
	/// <summary>
	/// A leading "GM " or "gm " is removed (3 characters), so "GM addgold 5" becomes "addgold 5".
	/// It runs as a command only for a GM player. For anyone else the stripped text is sent as
	/// chat, and mixed case such as "Gm " is not treated as a prefix.
	/// </summary>
	public void OnInputEnd ()
	{
		string content = inputFieldText_.text.Trim ();
		inputFieldText_.text = "";
		
		bool isGMCommends =  false;
		if (content.Length > 0) {
			if (content.StartsWith("GM ") || content.StartsWith("GM ".ToLower())) {
				isGMCommends = true;
				content = content.Remove(0, 3);
			}
			if (isGMCommends && GM.current.playerClub.isGM()) {
				StartCoroutine(sendGMCommed(content));
			} else{
				addChatInfos (content); 
			}
		} else {
			CMM.current.ui.showSingletonMessage (l.localize("输入的信息不能为空"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
		}
	}

	public IEnumerator sendGMCommed(string cmd)
	{
		// Waits until GM.current.sendGMCommed finishes with the command text.
		yield return StartCoroutine(GM.current.sendGMCommed(cmd));
	}

	private void OnSendRedPacket(){
		CMM.current.playSoundEffect("Audio/hitButton");
		// A societyPrivilegeId below 3 opens the send board; anything else opens the record board
		// under the parent transform.
		if (GM.current.playerClub.societyPrivilegeId < 3) {
			CMM.current.ui.show<SendRedPacketBoard> ();
		} else {
			CMM.current.ui.show<RedPacketRecordBoard>(transform.parent);
		}
	}
}
