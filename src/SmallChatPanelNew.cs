/*
 * A small chat panel that shows one channel's messages at a time and sends the player's text to
 * the selected channel. Tab clicks swap which content transform the scroll view shows, record the
 * channel in `GM.current.playerClub.chatChannel` and restart a coroutine that reloads that tab's
 * chats. Typed text is trimmed and cleaned, and lines starting with "GM " are routed to a GM
 * command. Other text goes to `GM.current.im.addChat` with a channel id of the form
 * "areaId=ChannelName". Scrolling to the top can request older world or league history, guarded by
 * `loadingBusy` and `needLoadSlideHistory`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SmallChatPanelNew : SmallChatBoard {
     

	[SerializeField] Button sendButton_;
	[SerializeField] InputField inputFieldText_;
	[SerializeField] GameObject btnMic_;
	[SerializeField] GameObject chatInput_;
	[SerializeField] GameObject redImageUnion_;
	[SerializeField] GameObject redImageWorld_;

	CCTabButton chatTabUnion_;
	ChatTabSmallChannelBase data_;

	RectTransform lastSelectContentTrans_;
	CCChatManager<ChatData> slideData_;
	Animator animator_;

	/// <summary>
	/// Starts on the world channel; the enum member is used as spelled, "Wolrd".
	/// </summary>
	ChatChannel currentChannel_ = ChatChannel.Wolrd;

	/// <summary>
	/// Awake runs before OnEnable, so setting the stored channel to world here makes the first
	/// OnEnable open the world tab.
	/// </summary>
	protected override void Awake () {
		init ();
		tabButtons_ = GetComponentsInChildren<CCTabButton>();

		for(int i = 0 ; i < tabButtons_.Length;i ++) {
			// A fresh local on each pass, so each listener captures its own tab rather than the
			// loop variable.
			CCTabButton tabBtn = tabButtons_[i];
			tabBtn.button = tabBtn.gameObject.GetComponent<Button>();
			tabBtn.button.onClick.AddListener(()=>OnTabClick(tabBtn));
			// After the loop this holds the last tab found, so the first OnTabClick has a previous
			// tab to deselect.
			lastSelectedBtn_ = tabBtn;
		}

		GM.current.playerClub.chatChannel = ChatChannel.Wolrd;
	}

	IEnumerator Start() {

		yield return new WaitForEndOfFrame();

		// Stops without wiring listeners when there is no player club yet.
		if(GM.current.playerClub == null)
			yield break;

		init ();
		currentChannel_ = ChatChannel.Wolrd;
		resetShowTip(currentChannel_);
		isLock = false;
		scrollRect_.onValueChanged.AddListener(onScrollChange);
		sendButton_.onClick.AddListener(OnInputEnd);
		OnTabClick(GetComponentInChildren<ChatTabSmallWorld>());

	}

	/// <summary>
	/// Restores the tab from the stored channel each time the panel is shown; any other stored
	/// channel leaves the current tab as it is.
	/// </summary>
	private void OnEnable(){
		
		if(GM.current.playerClub.chatChannel == ChatChannel.Union){
			OnTabClick(GetComponentInChildren<ChatTabSmallUnion>());
		}else if(GM.current.playerClub.chatChannel == ChatChannel.Wolrd){
            OnTabClick(GetComponentInChildren<ChatTabSmallWorld>());
        }


    }

    /// <summary>
    /// Coroutines on this object stop when it is disabled, so these flags would otherwise stay set.
    /// </summary>
    private void OnDisable(){
		busy = false;
		GM.current.im.isGetHistorying = false;
    }

    /// <summary>
    /// Removes exactly the two listeners added in Start.
    /// </summary>
    void OnDestroy() {
		scrollRect_.onValueChanged.RemoveListener(onScrollChange);
		sendButton_.onClick.RemoveListener(OnInputEnd);
	}

	/// <summary>
	/// Raises the scroll change event.
	/// </summary>
	/// <param name="v">V.</param>
	public override void onScrollChange (Vector2 v) {
		// Acts only with more than 8 messages and when the view shows at most 98% of the content.
		// For example, a scrollbar size of 0.5 means half is visible.
		if (isScroll && scrollRect_.content.childCount > 8 && scrollbar_.size <= 0.98f) {
			if (scrollbar_.direction == Scrollbar.Direction.BottomToTop) {
				// With bottom-to-top direction a value of 1 is the top. Any other position calls
				// onCheckUnReadClick, which clears isLock and reloads the channel.
				if (scrollbar_.value!=1) {
					onCheckUnReadClick ();
				} else {
					// Only a positive vertical velocity continues; zero or negative returns
					// without fetching.
					if (scrollRect_.velocity.y <= 0) {
						return;
					}
					if (GM.current.im.loadingBusy) {
						return;
					}
					if (scrollbar_.value!=1) {
						return;
					}
					bool can = false;
					// 下翻 读取 世界聊天消息
					if (currentChannel_ == ChatChannel.Wolrd && GM.current.im != null && GM.current.im.bigChatPanelCanGetHistory) {
						// World history uses config row index 2. It fetches while that row's
						// receiveNumber exceeds worldSlideCount, for example 100 > 40.
						ChatLimitConfig[] chatLimit = CCEntityFactory.createBySource<ChatLimitConfig>();
						if (chatLimit.Length >= 3 && chatLimit[2].receiveNumber > GM.current.im.worldSlideCount) {
							can = true;
							GM.current.im.GetSlideHistory ();
						}
					}
					// 下翻 读取 俱乐部联赛聊天消息
					Debug.Log("currentChannel_ : " + currentChannel_);
					// League history uses config row index 5, so at least 6 rows are needed.
					if (currentChannel_ == ChatChannel.LeagueMatch && GM.current.im != null && GM.current.im.bigChatPanelCanGetHistory) {
						ChatLimitConfig[] chatLimit = CCEntityFactory.createBySource<ChatLimitConfig>();
						if (chatLimit.Length >= 6 && chatLimit[5].receiveNumber > GM.current.im.leagueMatchSlideCount) {
							can = true;
							GM.current.im.GetSlideLeagueMatchHistory ();
						}
					}
					// Setting loadingBusy makes later scroll events return early.
					// needLoadSlideHistory stays set until restartReloadSlideHistoryChat clears
					// it.
					if(can){
						GM.current.im.loadingBusy = true;
						loadingAvatar_ =  CMM.current.ui.show<LoadingAvatar>(loadingRoot_);
						needLoadSlideHistory = true;
					}
				}
			}
		}
	}



	/// <summary>
	/// Channel ids read "areaId=ChannelName", for example area 7 in world gives "7=Wolrd". Channels
	/// other than these four send nothing.
	/// </summary>
	void addChatInfos(string content) {
		
		if ( currentChannel_ == ChatChannel.Wolrd) {

			string channelId = string.Format ("{0}={1}",GM.current.playerClub.getAreaId (),ChatChannel.Wolrd.ToString ());

			GM.current.im.addChat( new ChatData {
				message = content,
				userNickName = GM.current.playerClub.name,
				channel = currentChannel_,
				channelId = channelId
			},false);

		}else if(currentChannel_ == ChatChannel.Union){

			string channelId = string.Format ("{0}={1}",GM.current.playerClub.getAreaId (),ChatChannel.Union.ToString ());

			GM.current.im.addChat( new ChatData {
				message = content,
				userNickName = GM.current.playerClub.name,
				channel = currentChannel_,
				channelId = channelId
			},false);

		}else if(currentChannel_ == ChatChannel.TianTi){
			string channelId = string.Format ("{0}={1}",GM.current.playerClub.getAreaId (),ChatChannel.TianTi.ToString ());

			GM.current.im.addChat( new ChatData {
				message = content,
				userNickName = GM.current.playerClub.name,
				channel = currentChannel_,
				channelId = channelId
			},false);
		} else if (currentChannel_ == ChatChannel.LeagueMatch) {
			string channelId = string.Format ("{0}={1}",GM.current.playerClub.getAreaId (),ChatChannel.LeagueMatch.ToString ());

			GM.current.im.addChat( new ChatData {
				message = content,
				userNickName = GM.current.playerClub.name,
				channel = currentChannel_,
				channelId = channelId
			},false);
		}

	}

	/// <summary>
	/// The cost of 50 diamonds is checked when the player confirms, not when the dialog opens.
	/// isFirstBigHorn is cleared as soon as the request starts.
	/// </summary>
	private void onFirstBigHorn(string content) {
		CMM.current.ui.show<ConfirmBoard> ("Prefabs/UI/DynamicReading/", string.Format(l.localize ("你要花费{0}钻石发送消息吗?"),50), "").OnConfirm = () => 
		{
			if(GM.current.playerClub.diamond < 50){
				onDiamondIsLow();
				return;
			}
			StartCoroutine(reqHigHornFirstWrapper(content));
			GM.current.im.isFirstBigHorn = false;
		};
	}

	private void onDiamondIsLow() {
		CMM.current.playSoundEffect ("Audio/waringEffect");
		CMM.current.ui.show<ConfirmBoard> ("Prefabs/UI/DynamicReading/", string.Format(l.localize("您的钻石数量不足，确定前往充值页面吗?")), "").OnConfirm = () => 
		{
			CMM.current.ui.showScale<RechargeDiamondBoard>();
		};
	}

	/// <summary>
	/// Syncs the first-horn request and stops on a server error. The message's channelId uses
	/// BigHorn, while its channel field carries the selected tab.
	/// </summary>
	IEnumerator reqHigHornFirstWrapper(string  bigHornInfo ) {

		yield return new WaitForEndOfFrame ();

		if(GM.current.playerClub == null)
			yield break;

		FirstBigHornWrapper bigHornFirstWraper;
		{
			bigHornFirstWraper  = new FirstBigHornWrapper();
			yield return StartCoroutine (bigHornFirstWraper.sync ());

			if (bigHornFirstWraper.hasServerError)
				yield break;

			bigHornFirstWraper.syncToMemory (); 
		}

		string channelId = string.Format ("{0}={1}",GM.current.playerClub.getAreaId (),ChatChannel.BigHorn.ToString ());
		GM.current.im.addChat( new ChatData {
			message = bigHornInfo,
			userNickName = GM.current.playerClub.name,
			channel = currentChannel_,
			channelId = channelId
		}, false);

	}

	/// <summary>
	/// Clears the field before checking the text, so empty input still resets it. Unlike
	/// OnInputEnd, it does not strip newlines or handle GM commands.
	/// </summary>
	private void onSendClick() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		string content = inputFieldText_.text.Trim();
		inputFieldText_.text = "";
		if(content.Length > 0 ) {
			addChatInfos( content );
		}else {
			CMM.current.ui.showSingletonMessage (l.localize ("输入的信息不能为空"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
		}
	}

	private void onLockClick(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		// Unlocking immediately reloads the current channel.
		isLock = !isLock;
		if (!isLock) {
			onCheckUnReadClick ();
		}
	}

	public bool isLock {
		private set;
		get;
	}

	public void onCheckUnReadClick() {
		isLock = false;
		load ();
	}

	private void resetUnReadNum() {
	}

	/// <summary>
	/// For the world channel, the send button, input and mic are hidden whichever tip results.
	/// Other channels leave these controls unchanged.
	/// </summary>
	private void resetShowTip(ChatChannel clickChannel) {
		string tip = "";
		if (clickChannel == ChatChannel.Wolrd) {
			if (!GM.current.playerClub.IsMatchLevel (0)) {
				tip = "需要达到20级才可在世界频道发言！";
			} else if (GM.current.playerClub.IsFobidenTalk ()) {
				tip = string.Format ("你已被禁言至{0}", GM.current.playerClub.prohibitTalkStr);
			} 

			if (string.IsNullOrEmpty (tip)) {
				sendButton_.gameObject.SetActive (false);
				chatInput_.gameObject.SetActive (false);
				btnMic_.gameObject.SetActive (false);
			} else {
				sendButton_.gameObject.SetActive (false);
				chatInput_.gameObject.SetActive (false);
				btnMic_.gameObject.SetActive (false);
			}
		}
	}

	public void loadUnion() {
		// Looks up the union tab once and caches it for later calls.
		if (chatTabUnion_ == null) {
			chatTabUnion_ = GetComponentInChildren<ChatTabUnion> ();
		} 
		OnTabClick (chatTabUnion_);
	}

	public void loaded() {
		resetShowTip (currentChannel_);
	}

	protected override void load() {
		
		resetShowTip(currentChannel_);
		StartCoroutine(rstartReloadChat());
	}

	protected override IEnumerator rstartReloadChat() {
		// busy stays true for the whole reload. It is also cleared in OnDisable in case the
		// coroutine is cut short.
		busy = true;

		CCChatManager<ChatData> data;
		// Falls back to the league match chats when no tab has been selected yet.
		if (data_ == null) {
			data = GM.current.im.leagueMatchChannelChats;
		} else {
			data = data_.channelDatas ();
		}
		yield return StartCoroutine (reloadChats ( data ,false,true,false));
		busy = false;
	}


	protected override void OnTabClick(CCTabButton tabBtn) {
		CMM.current.playSoundEffect ("Audio/hitButton");

		if (lastSelectedBtn_ != null) {
			(lastSelectedBtn_ as ChatTabSmallChannelBase).lastSelectImage ();
		}
		// The selected tab is moved to the front and the list behind the tabs.
		tabBtn.transform.SetAsLastSibling ();
		lastSelectedBtn_ = tabBtn;
		listTrans_.SetAsFirstSibling ();

		ChatTabSmallChannelBase channelBase = tabBtn as ChatTabSmallChannelBase;
		channelBase.selectImage ();

		if (channelBase.channel == ChatChannel.Union) {
			CCGlobalVariable.notifyChatUnion = false;
		}else if(channelBase.channel == ChatChannel.Wolrd){
			CCGlobalVariable.notifyChatWorld = false;
		}else if(channelBase.channel == ChatChannel.LeagueMatch){
			CCGlobalVariable.notifyChatLeague = false;
		}

		// Recorded before the reload so OnEnable can restore this tab later.
		GM.current.playerClub.chatChannel = channelBase.channel;
		if (channelBase != null) {
			data_ = channelBase;
			lastSelectContentTrans_ = currentContentTrans_;
			if (lastSelectContentTrans_ != null) {
				lastSelectContentTrans_.gameObject.SetActive (false);
			}
			currentContentTrans_ = data_.getCurrentRectTransform();
            
			// If the tab has no content transform, the previous content stays hidden and no reload
			// happens.
			if (currentContentTrans_ != null) {
				currentContentTrans_.gameObject.SetActive (true);
				currentContentTrans_.transform.SetAsLastSibling ();
				scrollRect_.content = currentContentTrans_;
				currentChannel_ = data_.channel;
				load ();
			}
		}

	}

	protected override void loadRedImage() {
		// Only union and world have badges here; the league flag has none.
		redImageUnion_.SetActive (CCGlobalVariable.notifyChatUnion);
		redImageWorld_.SetActive (CCGlobalVariable.notifyChatWorld);
	}


	protected override IEnumerator restartReloadSlideHistoryChat() {
		CCChatManager<ChatData> data = slideData_;
		yield return StartCoroutine ( reloadChats (data,false,false,true));
		// Cleared after the reload finishes, ending the wait started in onScrollChange.
		needLoadSlideHistory = false;
	}

    public void OnInputEnd() {
		string tempMsg = inputFieldText_.text.Trim();

        //检验一下输入的字符串中有没有回车符，有就给替换掉
		if (tempMsg.IndexOf("\n") != -1)
		{
			tempMsg = tempMsg.Replace ("\n", "");
		}

		inputFieldText_.text ="";

		bool checkGMWord = false;
		if (tempMsg.Length > 0) {

			// 判断输入中是否含有GM
			if (tempMsg.StartsWith ("GM ")
			    || tempMsg.StartsWith ("GM ".ToLower ())) {
				checkGMWord = true;
				tempMsg = tempMsg.Remove (0, 3);
			}
				
			// sendGMCommed (GMKeyword :cmd)
			if (checkGMWord && GM.current.playerClub.isGM ()) {
				StartCoroutine (sendGMCommed (tempMsg));
				return;
			}

			addChatInfos (tempMsg);

		} else {
			CMM.current.ui.showSingletonMessage(l.localize ("输入的信息不能为空"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
		}
	}

	/// <summary>
	/// Waits for the shared GM command request to finish.
	/// </summary>
	public IEnumerator sendGMCommed(string cmd) {
		yield return StartCoroutine (GM.current.sendGMCommed (cmd));

	}

}
