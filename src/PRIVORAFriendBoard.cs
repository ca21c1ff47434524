/*
 * Drives a three-tab friend panel: game friends, recommendations with search, and pending
 * applications. Each tab button starts a coroutine. The coroutine first sets which bottom bars,
 * refresh button and selected markers are visible, then syncs a request wrapper and stores the
 * result with syncToMemory. It then clears content_ and adds one item prefab per returned entry.
 * Each coroutine has its own busy flag, set before the request and cleared on every exit, so a
 * repeat click during a pending request is dropped. The application tab collects applicant ids
 * into allFriendIds, which the agree-all and reject-all buttons send back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class PRIVORAFriendBoard : PRIVORAMaskBehaviour,IDFCRedPoint {

	[SerializeField] protected Image redImage;
	[SerializeField] protected Button applyFriendButton_;
	[SerializeField] protected Button addFriendButton_;
	[SerializeField] protected Button myFriendButton_;
	[SerializeField] protected Transform applyFriendButtonSelected_;
	[SerializeField] protected Transform addFriendButtonSelected_;
	[SerializeField] protected Transform myFriendButtonSelected_;
	[SerializeField] protected GameObject leftImageButtons_;
	[SerializeField] protected GameObject rightBoard_;
	[SerializeField] protected RectTransform content_;
	[SerializeField] protected RectTransform bottomSearch_;
	[SerializeField] protected Button serachButton_;
	[SerializeField] protected InputField searchInput_;
	[SerializeField] protected Text inputText_;
	[SerializeField] protected RectTransform bottomOneButton_;
	[SerializeField] protected Button buttonAgreeAll_;
	[SerializeField] protected Button buttonRejectAll_;
	[SerializeField] protected Button buttonRefresh_;
	[SerializeField] protected Text levelGameText_;
	[SerializeField] protected Text titleText_;
	PRIVORAGetFriendsWrapper getFriendsWrapper_;

	//好友上限
	int maxFriendsNumber_ = 100;
	/// <summary>
	/// Ids sent by agree-all and reject-all. A null value means there is nothing to act on, and
	/// both click handlers check for it before starting a request.
	/// </summary>
	int[] allFriendIds;
	List<int> allFriendIdsList = new List<int>();

	//按钮点击限制开关
	bool b_isClicked;
	bool b_isRecommendClicked;
	bool b_isRefreshClicked;
	bool b_isApplyClicked;
	bool b_isSearchClicked;
	bool b_isAgreeAllClicked;
	bool b_isRejectAllClicked;
	 
	void Awake() {

	}
	/// <summary>
	/// The panel opens on the friend tab. The search and approval bars of the other tabs are
	/// hidden, getFriendList loads the list, and ShowRedPoint sets the badge from the stored red
	/// point state.
	/// </summary>
	void Start () {
		//为按钮添加点击事件
		applyFriendButton_.onClick.AddListener (applyFriendButton_click);
		addFriendButton_.onClick.AddListener (addFriendButton_click);
		myFriendButton_.onClick.AddListener (myFriendButton_click);
		
		//搜索按钮的点击事件
		serachButton_.onClick.AddListener (serachButton_click);
		//全部同意按钮的点击事件
		buttonAgreeAll_.onClick.AddListener (buttonAgreeAll_click);
		//全部忽略按钮的点击事件
		buttonRejectAll_.onClick.AddListener (buttonRejectAll_click);
		//刷新按钮的点击事件
		buttonRefresh_.onClick.AddListener (buttonRefresh_click);


		//显示游戏好友界面
		//添加好友搜索框不显示
		bottomSearch_.gameObject.SetActive(false);
		//好友审批的按钮不显示
		bottomOneButton_.gameObject.SetActive(false);

		//动画
		leftImageButtons_.transform.PRIVORAPlayLeftAnimator ();
		rightBoard_.transform.PRIVORAPlayRightAnimatorNotFadeAll ();


		//请求网络数据
		StartCoroutine (getFriendList());

		ShowRedPoint ();
	}

	void applyFriendButton_click() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		titleText_.text = "好友审批";

		StartCoroutine (getFriendsApplyList());
	}

	void addFriendButton_click() {
		CMM.current.playSoundEffect ("Audio/hitButton");

		// The cap is checked only once a friend list has been loaded into getFriendsWrapper_.
		// Before that, the add tab opens whatever the count.
		if (getFriendsWrapper_ != null && getFriendsWrapper_.friends.Length >= maxFriendsNumber_) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("您的好友数量已经达到上限。"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
			return;
		}
		titleText_.text = "添加好友";
		StartCoroutine (getRecommendFriendsList ());
	}
	/// <summary>
	/// Reuses the recommendation request but leaves the tab layout untouched, since the refresh
	/// button is shown only on the add tab.
	/// </summary>
	void buttonRefresh_click() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (refreshRecommendFriendsList ());
	}

	void myFriendButton_click() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		titleText_.text = "游戏好友";
		StartCoroutine (getFriendList());
	}

	/// <summary>
	/// The visibility switches run before the busy check, so even a dropped repeat click still
	/// shows the friend tab.
	/// </summary>
	IEnumerator getFriendList() {
		//显示游戏好友界面
		//好友审批按钮不显示
		bottomOneButton_.gameObject.SetActive(false);
		//添加好友搜索框不显示
		bottomSearch_.gameObject.SetActive(false);
		//游戏局数显示
		levelGameText_.gameObject.SetActive(true);
		//刷新按钮不显示
		buttonRefresh_.gameObject.SetActive(false);
		//切换按钮状态
		applyFriendButtonSelected_.gameObject.SetActive(false);
		addFriendButtonSelected_.gameObject.SetActive(false);
		myFriendButtonSelected_.gameObject.SetActive(true);


		if (b_isClicked)
			yield break;
		b_isClicked = true;
		//获取好友列表
		var w = new PRIVORAGetFriendsWrapper();
		yield return StartCoroutine(w.sync());

		if (w.hasServerError) {
			b_isClicked = false;
			yield break;
		}
		w.syncToMemory();
		getFriendsWrapper_ = w;
		// If the user moved to another tab while the request was pending, the result is still kept
		// in getFriendsWrapper_ for the cap check. content_ is left alone so the other tab's items
		// are not overwritten.
		if (!myFriendButtonSelected_.gameObject.activeSelf) {
			b_isClicked = false;
			yield break;
		}


		// Old items are removed first so the list reflects only this response.
		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		if (w.friends.Length != 0) {
			for (int i = 0, l = w.friends.Length; i < l; i++) {
				var iw = w.friends[i];
				var s = CMM.current.ui.show<PRIVORAFriendItem>("Prefabs/UI/Friend/", content_);
				s.loadData(iw);
				allFriendIdsList.Add (iw.friendClubId);
			}
		}
		allFriendIds = allFriendIdsList.ToArray ();
		//解除按钮点击限制
		b_isClicked = false;
	}
	IEnumerator getRecommendFriendsList() {
		//显示添加好友界面
		//好友审批按钮不显示
		bottomOneButton_.gameObject.SetActive(false);
		//添加好友搜索框显示
		bottomSearch_.gameObject.SetActive(true);
		//游戏局数显示
		levelGameText_.gameObject.SetActive(true);
		//刷新按钮显示
		buttonRefresh_.gameObject.SetActive(true);
		//切换按钮状态
		applyFriendButtonSelected_.gameObject.SetActive(false);
		addFriendButtonSelected_.gameObject.SetActive(true);
		myFriendButtonSelected_.gameObject.SetActive(false);


		// Layout has already switched above. Only the network request is skipped when one is
		// already running.
		if (b_isRecommendClicked)
			yield break;
		b_isRecommendClicked = true;


		var w = new PRIVORAGetRecommendFriendWrapper();
		yield return StartCoroutine(w.sync());
		if (w.hasServerError) {
			b_isRecommendClicked = false;
			yield break;
		}

		w.syncToMemory ();

		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		if (w.recommendClubs.Length != 0) {
			for (int i = 0, l = w.recommendClubs.Length; i < l; i++) {
				var iw = w.recommendClubs[i];
				var s = CMM.current.ui.show<PRIVORAFriendRecommendItem>("Prefabs/UI/Friend/", content_);
				s.loadData(iw);
			}
		}
		//解除按钮点击限制
		b_isRecommendClicked = false;
	}

	/// <summary>
	/// Same request and item type as getRecommendFriendsList, with its own busy flag and without
	/// touching the tab layout.
	/// </summary>
	IEnumerator refreshRecommendFriendsList() {
		if (b_isRefreshClicked)
			yield break;
		b_isRefreshClicked = true;


		var w = new PRIVORAGetRecommendFriendWrapper();
		yield return StartCoroutine(w.sync());

		if (w.hasServerError) {
			b_isRefreshClicked = false;
			yield break;
		}

		w.syncToMemory ();

		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		if (w.recommendClubs.Length != 0) {
			for (int i = 0, l = w.recommendClubs.Length; i < l; i++) {
				var iw = w.recommendClubs[i];
				var s = CMM.current.ui.show<PRIVORAFriendRecommendItem>("Prefabs/UI/Friend/", content_);
				s.loadData(iw);
			}
		}

		//解除按钮点击限制
		b_isRefreshClicked = false;
	}

	/// <summary>
	/// Shows the approval bar and hides the game-count text, which the other two tabs display.
	/// </summary>
	IEnumerator getFriendsApplyList() {
		//显示好友审批界面
		//好友审批按钮显示
		bottomOneButton_.gameObject.SetActive(true);
		//添加好友搜索框不显示
		bottomSearch_.gameObject.SetActive(false);
		//游戏局数不显示
		levelGameText_.gameObject.SetActive(false);
		//刷新按钮不显示
		buttonRefresh_.gameObject.SetActive(false);
		//切换按钮状态
		applyFriendButtonSelected_.gameObject.SetActive(true);
		addFriendButtonSelected_.gameObject.SetActive(false);
		myFriendButtonSelected_.gameObject.SetActive(false);


		if (b_isApplyClicked)
			yield break;
		b_isApplyClicked = true;
		var w = new PRIVORAGetFriendsApplyWrapper();
		yield return StartCoroutine(w.sync());
		if (w.hasServerError) {
			b_isApplyClicked = false;
			yield break;
		}
		w.syncToMemory();
		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		// Reset before filling, so that with no applications allFriendIds stays null and the
		// agree/reject handlers report an empty list.
		allFriendIds = null;
		allFriendIdsList.Clear ();

		if (w.friendsApply.Length != 0) {
			for (int i = 0, l = w.friendsApply.Length; i < l; i++) {
				var iw = w.friendsApply[i];

				var s = CMM.current.ui.show<PRIVORAFriendApplyItem>("Prefabs/UI/Friend/", content_);
				s.loadData(iw);
				allFriendIdsList.Add (iw.applyClubId);
			}
			allFriendIds = allFriendIdsList.ToArray ();
		}
		//解除按钮点击限制
		b_isApplyClicked = false;
	}

	void serachButton_click() {
		CMM.current.playSoundEffect ("Audio/hitButton");

		StartCoroutine (searchIe());
	}

	IEnumerator searchIe() {
		if (b_isSearchClicked)
			yield break;
		b_isSearchClicked = true;

		//过滤敏感词--开始--
		if (searchInput_.text == "") {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("未输入ID或昵称！"), 1.5f);
			b_isSearchClicked = false;
			yield break;
		}

		// Each character in this CJK range becomes two asterisks, so it counts double. Seven such
		// characters give length 14 and pass, and eight give 16 and are rejected. Other characters
		// allow up to 14.
		Regex reg=new Regex(@"[一-龥]");
		string strzh = searchInput_.text;
		strzh =	reg.Replace(strzh,"**");

		if (strzh.Length > 14) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("长度最大为7个字，请重新输入！"), 1.5f);
			b_isSearchClicked = false;
			yield break;
		}

		if (searchInput_.text.Contains (" ")) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("输入内容包含不文明字符或不能识别符号！"), 1.5f);
			b_isSearchClicked = false;
			yield break;
		}

		// Every forbidden entry is tested against the raw input. Any single match marks the input
		// invalid.
		bool isTrueSting = true;
		var entity = PRIVORAEntityFactory.createBySource<PRIVORAForbidClubName>();
		for (int i = 0, l = entity.Length; i < l; i++) {
			if (searchInput_.text.Contains( entity[i].character)){
				isTrueSting = false;
			}
		}
		
		if (!isTrueSting) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("输入内容包含不文明字符或不能识别符号！"), 1.5f);
			b_isSearchClicked = false;
			yield break;
		}

		//过滤敏感词--结束--

		var w = new PRIVORASearchFriendWrapper ();
		// The raw input is sent, not the asterisk-replaced copy used for the length check.
		w.friendName = searchInput_.text;
		yield return StartCoroutine (w.sync());

		if (w.hasServerError) {
			b_isSearchClicked = false;
			yield break;
		}

		w.syncToMemory ();

		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		if (w.searchFriend.Length != 0) {
			for (int i = 0, l = w.searchFriend.Length; i < l; i++) {
				var iw = w.searchFriend[i];
				// The player's own club is skipped so search results never offer adding oneself.
				if (iw.friendClubId != DFCGM.current.PRIVORAPlayerClub.id) {
					var s = CMM.current.ui.show<PRIVORAFriendRecommendItem> ("Prefabs/UI/Friend/", content_);
					s.loadData (iw);
				}
			}
		}
		//解除按钮点击限制
		b_isSearchClicked = false;
	}

	/// <summary>
	/// The empty check comes before the click sound, so an empty list plays only the warning sound.
	/// </summary>
	void buttonAgreeAll_click() {
		
		if (allFriendIds == null) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("审批列表为空"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
			return;
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (agreeAllFriendApply());
	}

	IEnumerator agreeAllFriendApply() {
		if (b_isAgreeAllClicked)
			yield break;
		b_isAgreeAllClicked = true;

		var w = new PRIVORAAgreeAllFriendApplyWrapper ();
		// Sends the ids collected by the last load of the application tab.
		w.clubIds = allFriendIds;
		yield return StartCoroutine (w.sync());

		if (w.hasServerError) {
			b_isAgreeAllClicked = false;
			yield break;
		}

		w.syncToMemory ();

		// Approved items are cleared, the FriendNew red point state is changed, and ShowRedPoint
		// then redraws the badge.
		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		//改变红点状态
		DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.FriendNew);
		ShowRedPoint ();
		// Cleared so that a second agree-all or reject-all click reports an empty list instead of
		// resending.
		allFriendIds = null;
		//解除按钮点击限制
		b_isAgreeAllClicked = false;
	}

	void buttonRejectAll_click() {
		if (allFriendIds == null) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("审批列表为空"), 1.5f);
			CMM.current.playSoundEffect ("Audio/waringEffect");
			return;
		}
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (rejectAllFriendApply());
	}

	/// <summary>
	/// Mirrors agreeAllFriendApply with the reject wrapper and the same id array.
	/// </summary>
	IEnumerator rejectAllFriendApply() {
		if (b_isRejectAllClicked)
			yield break;
		b_isRejectAllClicked = true;

		var w = new PRIVORARejectAllFriendApplyWrapper ();
		w.clubIds = allFriendIds;
		yield return StartCoroutine (w.sync());

		if (w.hasServerError) {
			b_isRejectAllClicked = false;
			yield break;
		}

		w.syncToMemory ();

		UIDFCExtend.PRIVORARemoveAllChildren(content_);
		//改变红点状态
		DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.FriendNew);
		ShowRedPoint ();
		//解除按钮点击限制
		b_isRejectAllClicked = false;
	}


	//红点接口实现
	public void ShowRedPoint(bool fromServer = false) {
		// SetActive is called only when the badge's current state differs from the stored
		// FriendNew state.
		if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState (PRIVORARedPointType.FriendNew)) {
			if (!redImage.gameObject.activeSelf) {
				redImage.gameObject.SetActive (true);
			}
		} else {
			if (redImage.gameObject.activeSelf) {
				redImage.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Counts only the apply items currently under content_. When exactly one remains, FriendNew is
	/// passed to ChangeRedPointState.
	/// </summary>
	public void CheckApplyCount() {
		var entity = content_.GetComponentsInChildren<PRIVORAFriendApplyItem>();
		if (entity != null && entity.Length == 1) {
			DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState (PRIVORARedPointType.FriendNew);
		}
	}
}
