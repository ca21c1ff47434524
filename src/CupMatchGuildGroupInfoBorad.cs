/*
 * Shows a guild cup's knockout bracket, with a countdown for the current round. Enabling the board
 * runs the startCounttime coroutine. It fetches the round schedule, picks which countdown to show
 * and then starts load. load fetches the bracket groups and the player's society, sets up the join
 * button and passes everything to loadData. loadData turns on the panel that matches the club
 * count and fills its round slots through SetCupMatchData. Countdown callbacks call OnEnable
 * again, so each phase change reruns the whole fetch-and-fill sequence.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 杯赛工会分组面板
/// </summary>
public class CupMatchGuildGroupInfoBorad : CCMaskBehaviour {

	[SerializeField]
	protected Button CloseBtn;
	//参赛按钮
	[SerializeField]
	protected Button joinBtn;
	[SerializeField]
	protected Button ChampionBtn;
	//标题
	[SerializeField]
	protected Text title;
	//轮次标题
	[SerializeField]
	protected Text numberTxt;
	//冠军
	[SerializeField]
	protected Text Champion;
	[SerializeField]
	protected Button RewardBtn;
	//倒计时
	[SerializeField]
	protected Text countdownTxt;

	//32强面板
	[SerializeField]
	protected GameObject panle32;
	//16强面板
	[SerializeField]
	protected GameObject panle16;
	//8强面板
	[SerializeField]
	protected GameObject panle8;
	//4强面板
	[SerializeField]
	protected GameObject panle4;
	//2强面板
	[SerializeField]
	protected GameObject panle2;
	//sprite
	[SerializeField]
	protected Sprite[] sprite;

	/// <summary>
	/// Optional object; every use checks it for null, and it is shown only when a champion name
	/// exists.
	/// </summary>
	[SerializeField]
	protected GameObject tx;

	//分享
	[SerializeField]
	protected Button shareButton_;
	[SerializeField]
	protected Image logoImage_;
	[SerializeField]
	protected Text buttonText;
	//本地数据
	Text[] Left_16 ;
	Text[] Left_8 ;
	Text[] Left_4 ;
	Text[] Left_2 ;
	Text[] Left_1 ;
	Text[] Right_16 ;
	Text[] Right_8 ;
	Text[] Right_4 ;
	Text[] Right_2 ;
	Text[] Right_1 ;
	Button[] LeftBtn_16;
	Button[] LeftBtn_8;
	Button[] LeftBtn_4;
	Button[] LeftBtn_2;
	Button[] LeftBtn_1;
	Button[] RightBtn_16 ;
	Button[] RightBtn_8 ;
	Button[] RightBtn_4 ;
	Button[] RightBtn_2 ;
	Button[] RightBtn_1 ;

	CupMatchGuildGroup[] cupMatchGroup32;
	CupMatchGuildGroup[] cupMatchGroup16;
	CupMatchGuildGroup[] cupMatchGroup8;
	CupMatchGuildGroup[] cupMatchGroup4;
	CupMatchGuildGroup[] cupMatchGroup2;
	CupMatchGuildGroup[] cupMatchGroup1;

	/// <summary>
	/// Label and group pairs built from the first round of a 32 or 16 bracket; set to null for
	/// smaller brackets so items receive no labels.
	/// </summary>
	CupMatcGuildhData[] cupMatchData;

	/// <summary>
	/// Group whose details showInfoOnClick opens; ChampionClick sets it first.
	/// </summary>
	CupMatchGuildGroup cupinfo_;
	CupMatchGroupPlayerInfo[] item_32;
	CupMatchGroupPlayerInfo[] item_16;
	CupMatchGroupPlayerInfo[] item_8;
	CupMatchGroupPlayerInfo[] item_4;
	CupMatchGroupPlayerInfo[] item_2;

	[SerializeField]
	protected GameObject[] panle_32;
	[SerializeField]
	protected GameObject[] panle_16;
	[SerializeField]
	protected GameObject[] panle_8;
	[SerializeField]
	protected GameObject[] panle_4;
	[SerializeField]
	protected GameObject[] panle_2;

	/// <summary>
	/// Texts from the extra label child of the 32 or 16 panel, read by index in step with the
	/// first-round groups.
	/// </summary>
	private Text[] typeTxt;

	private string player;      

	private System.DateTime begintime;
	private System.DateTime endtime;
	private System.DateTime servertime;
	private System.DateTime nexttime;
	private System.DateTime finishtime;
	int countDowntime;

	/// <summary>
	/// Set to 1 when curRound is 5; in the after-round phase this makes the countdown close the
	/// board instead of refreshing it.
	/// </summary>
	int isend = 0;

	/// <summary>
	/// Player's society id and area id from the detail response, handed to every bracket item.
	/// </summary>
	private int societyId_;
	private int societyAreaId_;

	void Awake()
	{
		joinBtn.onClick.AddListener (JoinClick);
		ChampionBtn.onClick.AddListener (ChampionClick);
		RewardBtn.onClick.AddListener (RewardClick);
		//分享
		logoImage_.gameObject.SetActive (false);
		shareButton_.onClick.AddListener (shareButton_click);
		// The share, join and countdown controls start hidden; startCounttime and load decide when
		// they appear.
		shareButton_.gameObject.SetActive (false);
		joinBtn.gameObject.SetActive (false);
		countdownTxt.gameObject.SetActive (false);

		player = GM.current.playerClub.name;
		if(tx!=null)
		{
			tx.SetActive (false);
		}
	}

	void RewardClick(){
		// Opens the reward board and passes true to LoaData.
		CMM.current.ui.showScale<CupMatchRewardBoard>().LoaData(true);
	}

	//外部调用的刷新OnEnable方法
	void OnEnable()
	{
		//加载数据
		setCupMatchAllInfoMatchId ();
		// Runs after the matchId restore, because the coroutine sends playerClub.matchId in its
		// request.
		StartCoroutine (startCounttime ());
	}

	void setCupMatchAllInfoMatchId(){
		string savedMatchId =PlayerPrefs.GetString("CupMatchAllInfoMatchId");
		// -99 marks a missing match id; only then is a non-empty saved id parsed and used instead.
		// Convert.ToInt32 throws on a saved string that is not a number.
		if (!savedMatchId.Equals("")&&GM.current.playerClub.matchId == -99) {
			GM.current.playerClub.matchId = Convert.ToInt32 (savedMatchId);
		} 
	}

	IEnumerator startCounttime(){

		isend = 0;
		// Resets the join button on every run, because a previous load may have switched it to the
		// report look.
		joinBtn.image.sprite = sprite[4];
		buttonText.text = "参赛";
		buttonText.fontSize = 25;
		joinBtn.gameObject.SetActive (false);//先隐藏
		joinBtn.enabled = true;
		joinBtn.image.color = new Color (255 / 255f, 255 / 255f, 255 / 255f);
		//查询二阶段数据信息
		getSocietyCupMatchInfo rankInfo = new getSocietyCupMatchInfo ();
		rankInfo.matchId = GM.current.playerClub.matchId;
		yield return StartCoroutine (rankInfo.sync ());
		if (rankInfo.hasServerError) {
			// On a server error the coroutine stops here, so load never runs and the bracket keeps
			// whatever it showed before.
			yield break;
		}
		rankInfo.syncToMemory ();

		endtime = rankInfo.cupMatchSetting.curRoundEndTime;
		servertime = rankInfo.cupMatchSetting.serverCurrentTime;
		nexttime = rankInfo.cupMatchSetting.nextRoundPreBeginTime;
		finishtime = rankInfo.cupMatchSetting.curRoundFinishTime;
		begintime = rankInfo.cupMatchSetting.curRoundBeginTime;

		countdownTxt.gameObject.SetActive (false);

		title.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "淘汰赛";
		if (GM.current.playerClub.cupMatchSetting.curRound == 5) {
			isend = 1;
		}
		numberTxt.text = CupMatchRound.GetCupMatchRound (GM.current.playerClub.cupMatchSetting.startRound-1, GM.current.playerClub.cupMatchSetting.curRound-1);
		// Checks the phases in order: before start, then before end, then before settlement, then
		// before the next round. Example: server 10:00 and begin 10:05 gives 300 seconds with the
		// start label; if begin is 9:50 but end is 10:30, the end countdown of 2400 seconds is
		// used.
		if (begintime > servertime) {
			TimeSpan sp = begintime - servertime;
			countDowntime = (int)sp.TotalSeconds;
			buttonText.text = String.Format("对阵\n信息");
			buttonText.fontSize = 22;
			CountDown (countdownTxt, "本轮开始倒计时：", countDowntime, (param) =>{ 
				// Re-entering OnEnable when the timer runs out refetches the schedule, so the
				// board moves on to the next phase.
				this.OnEnable ();
			});
		} else if (endtime > servertime) {
			TimeSpan sp = endtime - servertime;
			countDowntime = (int)sp.TotalSeconds;
			CountDown (countdownTxt, "本轮结束倒计时：", countDowntime, (param) =>{ 
				this.OnEnable ();
			});
		} else if (finishtime > servertime) {
			TimeSpan sp = finishtime - servertime;
			countDowntime = (int)sp.TotalSeconds;
			CountDown (countdownTxt, "本轮结算倒计时：", countDowntime, (param) =>{ 
				this.OnEnable ();
			});
		} else {
			TimeSpan sp = nexttime - servertime;
			countDowntime = (int)sp.TotalSeconds;
			// A zero or negative gap to the next round means nothing is left to count down, so a
			// fixed ended message is shown instead.
			if (countDowntime > 0) {
				if (isend == 1) {
					//还有时间,是最后一轮比赛
					CountDown (countdownTxt, "本届比赛已结束\n杯赛关闭倒计时：", countDowntime, (param) => {
						UIExtend.CCClose (transform, true);
					});
				} else {
					//还有时间,不是最后一轮比赛
					CountDown (countdownTxt, "本轮比赛已结束\n下一轮比赛倒计时：", countDowntime, (param) => {
						this.OnEnable();
					});
				}
			} else {
				// 活动已结束,没有倒计时
				countdownTxt.text = "本届比赛已结束";
				buttonText.fontSize = 20;
				numberTxt.gameObject.SetActive(false);
			}
		}
		//加载数据 
		StartCoroutine (load ());
	}

	void ChampionClick()
	{
		// The champion group exists only after load has finished, so clicks made earlier, or when
		// there is no champion, do nothing.
		if (cupMatchGroup1 == null || cupMatchGroup1.Length == 0)
			return;
		//设置你要查看的俱乐部的数据
		cupinfo_ = cupMatchGroup1[0];
		StartCoroutine (showInfoOnClick ());
	}

	IEnumerator showInfoOnClick ()
	{
		// 冠军俱乐部的ID不存在
		if(cupinfo_.societyId == -99) yield break;

		CupMatchGuildInfoBoard ui = CMM.current.ui.show<CupMatchGuildInfoBoard>();

		// Builds a MatchSociety from the group's fields so the info board can load it without
		// another request.
		MatchSociety tmpClub = null;
		tmpClub = new MatchSociety ();
		tmpClub.id = cupinfo_.societyId;
		tmpClub.name = cupinfo_.societyName;
		tmpClub.leaderName = cupinfo_.leaderName;
		tmpClub.server = cupinfo_.societyAreaName;
		tmpClub.supportClubId = cupinfo_.supportClubId;

		ui.LoadData (tmpClub, SocietyCupMatchType.NotRecord, false);
	}
		
	IEnumerator load( ){
		//获取参赛信息
		getSocietyCupMatchDetailInfo rankInfo = new getSocietyCupMatchDetailInfo ();
		rankInfo.matchId = GM.current.playerClub.matchId;
		yield return StartCoroutine (rankInfo.sync ());
		if (rankInfo.hasServerError) {
			yield break;
		}
		rankInfo.syncToMemory ();

		cupMatchGroup32 = rankInfo.societys_32;
		cupMatchGroup16 = rankInfo.societys_16;
		cupMatchGroup8 = rankInfo.societys_8;
		cupMatchGroup4 = rankInfo.societys_4;
		cupMatchGroup2 = rankInfo.societys_2;
		cupMatchGroup1 = rankInfo.societys_1;

		societyId_ = rankInfo.societyId;
		societyAreaId_ = rankInfo.societyAreaId;

		// canChallenge 0 hides the button; 2 turns it into a report button with sprite 3; 3 and
		// any other value show it with the join look set in startCounttime.
		if ( rankInfo.canChallenge == 0 )
			joinBtn.gameObject.SetActive (false);
		else if (rankInfo.canChallenge == 2) {
			joinBtn.image.sprite = sprite[3];
			buttonText.text = "战报";
			joinBtn.gameObject.SetActive(true);
		}
		else if(rankInfo.canChallenge == 3) {
			joinBtn.gameObject.SetActive(true);
		}
		else {
			joinBtn.gameObject.SetActive (true);
		}

		countdownTxt.gameObject.SetActive (true);

		loadData(cupMatchGroup32,cupMatchGroup16, cupMatchGroup8,cupMatchGroup4,cupMatchGroup2,cupMatchGroup1);
	}


	/// <summary>
	/// joins the click.
	/// </summary>
	void JoinClick ()
	{
		GM.current.resetLastShowBoard ();
		// The board name is stored before showing so the UI can later return to the rank info
		// board.
		GM.current.lastShowBoard ="CupMatchGuildRankInfo";
		CMM.current.ui.show<CupMatchGuildRankInfo>();
	}

	/// <summary>
	/// 分享
	/// </summary>

	void shareButton_click() {
		// Hides the controls and shows the logo so a screenshot shows only the bracket.
		if (!logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(true); 
		}
		if (shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(false);
		}
		if (CloseBtn.gameObject.activeSelf) {
			CloseBtn.gameObject.SetActive(false);
		}
		if (joinBtn.gameObject.activeSelf) {
			joinBtn.gameObject.SetActive(false);
		}

		if (countdownTxt.gameObject.activeSelf) {
			countdownTxt.gameObject.SetActive(false); 
		}
		if (RewardBtn.gameObject.activeSelf) {
			RewardBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Waits 0.2 and then 1.5 seconds while a message shows, then restores the controls that
	/// shareButton_click hid and opens the share chooser.
	/// </summary>
	IEnumerator waitForScreenShot() {  
		yield return new WaitForSeconds(0.2f);  
		CMM.current.ui.showSingletonMessage (l.localize ("准备分享中，请稍后"), 1.5f);
		yield return new WaitForSeconds(1.5f);  
		if (!shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(true);
		} 
		if (!CloseBtn.gameObject.activeSelf) {
			CloseBtn.gameObject.SetActive(true);
		}
		if (logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(false);
		}
		if (!joinBtn.gameObject.activeSelf) {
			joinBtn.gameObject.SetActive(true);
		}
		if (!countdownTxt.gameObject.activeSelf) {
			countdownTxt.gameObject.SetActive(true); 
		}
		if (!RewardBtn.gameObject.activeSelf) {
			RewardBtn.gameObject.SetActive(true);
		}
		CMM.current.ui.show<ShareChooseSceneBoard>();
	}  



	/// <summary>
	/// 加载数据
	/// </summary>
	/// <param name="clubs">Clubs.</param>
	public void loadData(CupMatchGuildGroup[] clubs_32, CupMatchGuildGroup[] clubs_16,CupMatchGuildGroup[] clubs_8,CupMatchGuildGroup[] clubs_4,CupMatchGuildGroup[] clubs_2,CupMatchGuildGroup[] clubs_1 ){
		// The champion name is shown only when the final group exists and has a non-empty name;
		// otherwise the previous text stays.
		if (clubs_1.Length!=0&&clubs_1[0].societyName!=string.Empty) {
			Champion.text = clubs_1[0].societyName;
			if (tx!=null) {
				tx.SetActive (true);
			}
		} 
		// Only the panel whose size matches is active; any other club count hides all five panels
		// and the switch fills nothing.
		int numberOfClubs = GM.current.playerClub.cupMatchSetting.numberOfClubs;
		panle32.SetActive (numberOfClubs == 32);
		panle16.SetActive (numberOfClubs == 16);
		panle8.SetActive (numberOfClubs == 8);
		panle4.SetActive (numberOfClubs == 4);
		panle2.SetActive (numberOfClubs == 2);
		switch (numberOfClubs) {
		case 32:
			// In the 32 panel, children 0 to 4 hold the round slots from 32 down to 2, and child 5
			// holds the labels; the 16 panel uses 0 to 3 and 4 the same way.
			typeTxt = panle_32[5].GetComponentsInChildren<Text>();
			item_32 = GetItemChildren (panle_32 [0]);
			item_16 = GetItemChildren (panle_32 [1]);
			item_8 = GetItemChildren (panle_32 [2]);
			item_4 = GetItemChildren (panle_32 [3]);
			item_2 = GetItemChildren (panle_32 [4]);
			// Labels must be built before SetCupMatchData runs, because each item receives
			// cupMatchData.
			SaveCupMatchData (clubs_32);
			// First-round slots use sprite 1 without type info; middle rounds use sprite 0 with
			// type; the last two rounds fall back to sprite 2 and also add the name.
			SetCupMatchData (clubs_32, item_32, false, false, sprite [1]);
			SetCupMatchData (clubs_16, item_16, true, false, sprite [0]);
			SetCupMatchData (clubs_8, item_8, true, false, sprite [0]);
			SetCupMatchData (clubs_4, item_4, true, true);
			SetCupMatchData (clubs_2, item_2, true, true);
			break;
		case 16:
			typeTxt = panle_16[4].GetComponentsInChildren<Text>();
			item_16 = GetItemChildren (panle_16 [0]);
			item_8 = GetItemChildren (panle_16 [1]);
			item_4 = GetItemChildren (panle_16 [2]);
			item_2 = GetItemChildren (panle_16 [3]);
			SaveCupMatchData (clubs_16);
			SetCupMatchData (clubs_16, item_16, false, false, sprite [1]);
			SetCupMatchData (clubs_8, item_8, true, false, sprite [0]);
			SetCupMatchData (clubs_4, item_4, true, true);
			SetCupMatchData (clubs_2, item_2, true, true);
			break;
		case 8:
			item_8 = GetItemChildren (panle_8 [0]);
			item_4 = GetItemChildren (panle_8 [1]);
			item_2 = GetItemChildren (panle_8 [2]);
			cupMatchData = null;
			SetCupMatchData (clubs_8, item_8);
			SetCupMatchData (clubs_4, item_4);
			SetCupMatchData (clubs_2, item_2);
			break;
		case 4:
			item_4 = GetItemChildren (panle_4 [0]);
			item_2 = GetItemChildren (panle_4 [1]);
			cupMatchData = null;
			SetCupMatchData (clubs_2, item_2);
			SetCupMatchData (clubs_4, item_4);
			break;
		case 2:
			item_2 = GetItemChildren (panle_2 [0]);
			cupMatchData = null;
			SetCupMatchData (clubs_2, item_2);
			break;
		}

	}

	/// <summary>
	/// 保存数据
	/// </summary>
	/// <param name="clubs">Clubs.</param>
	void SaveCupMatchData(CupMatchGuildGroup[] clubs){
		// Pairs group i with label i, so typeTxt needs at least as many entries as there are
		// groups. Example: 16 first-round groups read labels 0 to 15.
		int groupCount = clubs.Length;
		cupMatchData = null;
		cupMatchData = new CupMatcGuildhData[groupCount];
		for (int i = 0, max = groupCount; i < max; i++) {
			cupMatchData [i] = new CupMatcGuildhData () {
				type = typeTxt [i].text,
				data = clubs[i]
			};
		}
		
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="clubs">Clubs.</param>
	/// <param name="item">Item.</param>
	void SetCupMatchData(CupMatchGuildGroup[] clubs,CupMatchGroupPlayerInfo[] item,bool istype = false,bool addName=false,Sprite sprite_=null){
		// With no sprite given, slots use sprite 2, the last-round look.
		if (sprite_ == null)
			sprite_ = sprite [2];

		if (clubs.Length != 0) {
			// Slots are filled by index, so the panel needs at least as many items as there are
			// groups; extra items are left as they were.
			for (int i = 0, max = clubs.Length; i < max; i++) {
				item [i].loadData (clubs [i], istype, addName, cupMatchData,sprite_,societyId_,societyAreaId_);
			}
		}

	}

	/// <summary>
	/// 获取组件底下倒数两级的子物体
	/// </summary>
	/// <returns>The item children.</returns>
	/// <param name="panel">Object.</param>
	CupMatchGroupPlayerInfo[] GetItemChildren(GameObject panel)
	{
		// The array follows hierarchy order, so item i is the i-th item in the panel, matching
		// group i from the server.
		return panel.GetComponentsInChildren<CupMatchGroupPlayerInfo>();
	}
}

/// <summary>
/// Pairs a label read from the panel with the group it belongs to. Every bracket item receives the
/// full array.
/// </summary>
public class CupMatcGuildhData{
	// 类型
	public string type;
	// 对应的相关信息
	public CupMatchGuildGroup data;
}
