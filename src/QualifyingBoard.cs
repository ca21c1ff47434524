/*
 * Drives the qualifying (ranked) screen. Start and the refresh button run two coroutine chains.
 * One syncs the challenger list and the player's rank and attempt figures into
 * GM.current.playerClub, writes the labels, then builds one challenger cell per frame. The other
 * re-syncs the battle reports and lists them newest first. A 15-second refresh cooldown is kept in
 * Seconds and saved to playerClub on disable, so reopening the board resumes the remaining wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class QualifyingBoard : CCMaskBehaviour
{
	/// <summary>
	/// Awake stores the first live component here; the getter only constructs one if no component
	/// has woken yet.
	/// </summary>
	protected static QualifyingBoard instance;
	public static QualifyingBoard Instance {
		get { if (null == instance) instance = new QualifyingBoard(); return instance; }
	}
	[SerializeField]protected Text HighestNumTxt;
	[SerializeField]protected Text CurrentNumTxt;
	[SerializeField]protected Text FistCombatNumTxt;
	[SerializeField]protected Text endtime;
	[SerializeField]protected Button RuleBtn;
	[SerializeField]protected Text SurplusNumTxt;
	[SerializeField]protected Text RevengeNumTxt;
	[SerializeField]protected Button UpdateBtn;
	[SerializeField]protected Button UpdateAddBtn;
	[SerializeField]protected Button RankingBtn;
	[SerializeField]protected RectTransform ChallengeContent;
	[SerializeField]protected RectTransform WarNewspaperContent;
	[SerializeField]protected Text nullplayer;
	[SerializeField]protected Text nullnewspaper;
	[SerializeField]protected Text updatatext;
	[NonSerialized]public int lockinfo;

	protected void Awake()
	{
		if (null == instance) instance = this;
		// A second board component destroys itself, but the rest of Awake still runs for it.
		if (this != instance) Destroy (this);
		setreward ();
		UpdateBtn.onClick.AddListener(OnUpdateClick);
		UpdateAddBtn.onClick.AddListener(OnAddClick);
		RankingBtn.onClick.AddListener(rankClick);
		RuleBtn.onClick.AddListener(RuleClick);
		lockinfo = 0;
	}

	/// <summary>
	/// Shows pending diamond and money rewards once. Both fields are then set to -99, so the
	/// repeated calls from Awake, Start and OnEnable fail the check until new rewards arrive.
	/// </summary>
	void setreward()
	{
		if (GM.current.playerClub.addDaimond > 0 || GM.current.playerClub.addMoney > 0) 
		{
			CMM.current.ui.show<QualifyConfirmBoard>().load (GM.current.playerClub.addDaimond, GM.current.playerClub.addMoney);
			GM.current.playerClub.addDaimond = -99;
			GM.current.playerClub.addMoney = -99;
		}
	}
	public QualifyInfo qualifyInfo;
	protected AsyncTaskMain taskMain_;

	public void Start()
	{
		setreward ();
		nullplayer.gameObject.SetActive(false);
		nullnewspaper.gameObject.SetActive (false);
		LoadInfo ();
		LoadNewspaper ();
	}

	/// <summary>
	/// 加载对手
	/// </summary>
	public void LoadChallenge()
	{
		StartCoroutine(refresh());
	}
	/// <summary>
	/// 加载战报
	/// </summary>
	public void LoadNewspaper()
	{
		StartCoroutine (IErefresh ());
	}


	public void LoadInfo()
	{
		StartCoroutine(LoadData());
	}

	/// <summary>
	/// When isupdate is set, the old challenger cells are cleared before syncing. On a server error
	/// the labels keep their previous values.
	/// </summary>
	protected IEnumerator LoadData()
	{		
		if (isupdate) {
			UIExtend.CCRemoveAllChildren (ChallengeContent);
		}
		GetQualifyChallengersList sync1= new GetQualifyChallengersList();
		yield return StartCoroutine(sync1.sync());
		if (sync1.hasServerError)
			yield break;
		sync1.syncToMemory();
		qualifyInfo = GM.current.playerClub.qualifyInfo;
		FistCombatNumTxt.text = qualifyInfo.strength.ToString ();
		CurrentNumTxt.text = GM.current.playerClub.qualifyRank.ToString();
		HighestNumTxt.text = GM.current.playerClub.qualifyRankMax.ToString();
		// Remaining attempts are 5 free plus bought minus used: with 2 bought and 4 used, 3 is
		// shown.
		SurplusNumTxt.text = (5 + qualifyInfo.qualifyBuyTimes - qualifyInfo.qualifyTime).ToString();
		// Revenge attempts come from a fixed allowance of 3 minus those already used.
		RevengeNumTxt.text = (3 - qualifyInfo.qualifyRevengeTimes).ToString();
		if (isupdate) {
			LoadChallenge ();
		}
		yield break;
		
		
	}
	public bool isupdate=true;
	/// <summary>
	/// Sorts challengers by ascending ranking and adds one cell per frame to spread the
	/// instantiation cost.
	/// </summary>
	IEnumerator refresh()
	{
		// The 0.3-second delay applies only while isStart is true; OnUpdateClick clears it so a
		// manual refresh starts at once.
		if (isStart) {
			yield return new WaitForSeconds (0.3f);
		}

		QualifyChallengersClub[] qualifyChallengersClub = GM.current.playerClub.qualifyChallengersList.OrderBy (person => {return person.ranking;}).ToArray();
		if (qualifyChallengersClub.Length < 1) {
			nullplayer.gameObject.SetActive (true);
		}
		for (int i=0, count=qualifyChallengersClub.Length; i<count; ++i) 
		{
			CMM.current.ui.show<QualifyingChallengeCell> (ChallengeContent).load(qualifyChallengersClub [i]);
			yield return new WaitForEndOfFrame();

		}
	}

	IEnumerator IErefresh()
	{
		if (isStart) {
			yield return new WaitForSeconds (0.3f);
		}
		UIExtend.CCRemoveAllChildren (WarNewspaperContent);
		// The list is nulled before the sync so stale reports are not reused. If the sync fails,
		// it stays null and the method stops early.
		GM.current.playerClub.qualifyMeterList = null;
		GetQualifyMeter sync1= new GetQualifyMeter();
		yield return StartCoroutine(sync1.sync());
		if (sync1.hasServerError)
			yield break;
		sync1.syncToMemory();
		QualifyMeterClub[] qualifyMeterClub = GM.current.playerClub.qualifyMeterList.OrderByDescending (person => {return person.ctime;}).ToArray();
		if (qualifyMeterClub.Length < 1) {
			nullnewspaper.gameObject.SetActive (true);
		}
		for (int i=0, count=qualifyMeterClub.Length; i<count; ++i) 
		{
			CMM.current.ui.show<QualifyingBattleReportCell> (WarNewspaperContent).load(qualifyMeterClub [i]);
			yield return new WaitForEndOfFrame();
		}
		// Runs only after every report cell exists, so the particle setup reaches all of them.
		SetParticles ();
	}

	/// <summary>
	/// Reruns Start to reload both lists, then locks the button and greys it for 15 seconds.
	/// </summary>
	public void OnUpdateClick()
	{
		isupdate = true;
		timp = DateTime.Now;
		isStart = false;
		Start ();
		Seconds = 15;
		UpdateBtn.enabled = false;
		updatatext.text = Seconds.ToString()+"s";
		UpdateBtn.image.color = new Color (0.58f,0.58f,0.58f);
		CountDown ();
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	void OnEnable()
	{setreward ();
		starttime ();
	}

	/// <summary>
	/// Saves the time and the remaining cooldown so starttime can subtract the time spent away.
	/// </summary>
	void OnDisable(){
		GM.current.playerClub.qualifyTime = DateTime.Now;
		GM.current.playerClub.qualifySeconds = Seconds;
	}

	/// <summary>
	/// Example: with 15 seconds saved and 6 seconds away, t is 6 and Seconds becomes 9. If more
	/// time has passed than was saved, the button stays enabled. Math.Min clamps before the cast to
	/// int.
	/// </summary>
	void starttime()
	{
		timp = DateTime.Now;
		TimeSpan ts1 = timp - GM.current.playerClub.qualifyTime;
		int t = (int)Math.Min(ts1.TotalSeconds, int.MaxValue);

		if (t <= GM.current.playerClub.qualifySeconds) {
			Seconds = GM.current.playerClub.qualifySeconds - t;
			UpdateBtn.enabled = false;
			updatatext.text = Seconds.ToString () + "s";
			UpdateBtn.image.color = new Color (0.58f, 0.58f, 0.58f);
		} else
			Seconds = 0;
		
		CountDown ();
	}
	protected bool isStart;
	protected DateTime timp;
	protected int Seconds;
	IEnumerator CountDownTime_;
	/// <summary>
	/// Stops any running countdown first, so only one coroutine decrements Seconds.
	/// </summary>
	void CountDown()
	{
		if (CountDownTime_ != null)
			StopCoroutine(CountDownTime_);
		CountDownTime_ = CountDownTime();
		StartCoroutine(CountDownTime_);
	}

	IEnumerator CountDownTime()
	{
		// Seconds is decremented before the wait, and the label is updated after it. A value
		// outside 1–15 skips the loop and goes straight to the reset.
		while(Seconds>0 && Seconds<=15)
		{
			Seconds -= 1;
			yield return new WaitForSeconds(1);
			updatatext.text = Seconds.ToString()+"s";
		}
		if (Seconds > 15 || Seconds<=0) {//Seconds>15不知道是不是服务器时间提前了
			UpdateBtn.image.color = new Color (255f/255f,255f/255f,255f/255f);
			updatatext.text = "刷新";
			UpdateBtn.enabled = true;
			Seconds = 0;
		}
	}

	void OnAddClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Opens the purchase tips for the next buy, numbered as one past the purchases so far.
		CMM.current.ui.show<QualifyingTipsBoard>().load(qualifyInfo.qualifyBuyTimes+1,false);
	}

	void RuleClick()
	{
		LeagueRule _qualifyRule = CMM.current.ui.show<LeagueRule>();
		_qualifyRule.load(RuleType.Qualifying);
		_qualifyRule.setTitleText("排位规则");
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	void rankClick()
	{
		CMM.current.ui.showScale<RankBoard> ().btnQualifingClick_click ();
	}

	void SetParticles()
	{
		SetParticlesSystems[] particles = transform.GetComponentsInChildren<SetParticlesSystems> ();
		if (particles != null) {
			for (int i = 0, l = particles.Length; i < l; i++) {
				particles [i].loadData (-50, -7.5f, 50, 5.8f);
			}
		}
	}

}
