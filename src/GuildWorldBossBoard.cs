/*
 * Drives a world boss ranking panel with two tabs, guild and club, each filled from its own server
 * request. Awake wires the buttons and hides both tab groups. OnEnable loads match info, switches
 * the background music, refreshes the enclosing GuildInfoBoard and starts a 30-second countdown.
 * Start opens a barrage board and selects the club tab. When the countdown runs out, the currently
 * selected tab, tracked by isGuild_, is reloaded once, and OnDisable restores the festival music
 * that Load replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildWorldBossBoard : MonoBehaviour
{
	[SerializeField]
	protected GuildLeagueTopBoard GuildLeagueTopBoard_;
	[SerializeField]
	protected RankHomePageGroup GuildGroup_;

	[SerializeField]
	protected RankHomePageGroup ClubGroup_;

	[SerializeField]
	protected GuildWorldBossMatchInfo matchInfo_;

	[SerializeField]
	protected Button BtnRule_;

    [SerializeField]
    protected Button logBtn;

	[SerializeField]
	protected Button BtnGuild_;

	[SerializeField]
	protected Button BtnClub_;

	/// <summary>
	/// True while the guild tab is selected; the countdown reads it to pick which ranking to
	/// reload.
	/// </summary>
	bool isGuild_;

	int Seconds;

	/// <summary>
	/// Found in OnEnable, which Unity runs before Start, so Start can parent the barrage board
	/// under it.
	/// </summary>
	GuildInfoBoard guildInfoBoard_;

    private void Awake()
    {
		BtnRule_.onClick.AddListener(RuleClick);

        logBtn.onClick.AddListener(LogClick);

		BtnGuild_.onClick.AddListener(guildClick);

		BtnClub_.onClick.AddListener(clubClick);

        // Both groups start hidden; each tab click handler then shows exactly one of them.
        GuildGroup_.gameObject.SetActive(false);
        ClubGroup_.gameObject.SetActive(false);
	}

	void OnEnable()
    {
		Load();
		guildInfoBoard_ = transform.CCFindInParents<GuildInfoBoard>();
		if (guildInfoBoard_ != null)
        {
			guildInfoBoard_.RefreshAll();
		}

		Seconds = 30;
		CountDown();
		GuildLeagueTopBoard_.loadData(GM.current.playerClub.society);
	}

	private void Start()
	{
		var board = CMM.current.ui.show<BarrageBorad>(guildInfoBoard_.transform);
		board.SetSendActive();
		board.SetType(BarrageType.Currency);

		clubClick();
	}

	public void Load()
    {
		matchInfo_.loadData();
		CMM.current.playBackgroudMusic("Audio/topSpeedMatchBGMusic");
	}

	void OnDisable()
    {
		CMM.current.playBackgroudMusicFestival();
	}
    private void RuleClick()
    {
		CMM.current.playSoundEffect("Audio/hitButton");
		var board = CMM.current.ui.show<LeagueRule>();
		board.load(RuleType.GuideWorldBoss);
		board.setTitleText("狂欢之夜规则");
	}

    void LogClick()
    {
		CMM.current.ui.show<GuildWorldBossLogBoard>();
	}

	void guildClick()
	{
		BtnGuild_.image.color = Color.white;
		BtnClub_.image.color = Color.black;
		GuildGroup_.gameObject.SetActive(true);
		ClubGroup_.gameObject.SetActive(false);
		isGuild_ = true;
		StartCoroutine(LoadWorldGuildData());
	}

    void clubClick()
    {
		BtnGuild_.image.color = Color.black;
		BtnClub_.image.color = Color.white;
		GuildGroup_.gameObject.SetActive(false);
		ClubGroup_.gameObject.SetActive(true);
		isGuild_ = false;
		StartCoroutine(LoadWorldBoosData());
	}

	protected IEnumerator LoadWorldGuildData()
	{
		GetWorldBossGuildRank async = new GetWorldBossGuildRank();
		yield return StartCoroutine(async.sync());

		// On a server error the coroutine stops before syncToMemory, so the group's load is never
		// called and its previous rows stay as they were.
		if (async.hasServerError) yield break;
		
		async.syncToMemory();
		var homePageRankDataArr = GM.current.playerClub.GetHomePageRankData<WorldBossGuildInfo>(async.rankList, null, true);

		GuildGroup_.load(5, homePageRankDataArr);
	}


	protected IEnumerator LoadWorldBoosData()
	{
		GetWorldBossClubRank async = new GetWorldBossClubRank();
		yield return StartCoroutine(async.sync());

		if (async.hasServerError) yield break;

		async.syncToMemory();
		var homePageRankDataArr = GM.current.playerClub.GetHomePageRankData<WorldBossClubInfo>(async.rankList, null, true);

		ClubGroup_.load(6, homePageRankDataArr);
	}

	void CountDown()
	{
		// Stopping the previous run keeps a re-enable from leaving two countdowns ticking against
		// the same Seconds field.
		if (_countDownTime != null)
		{
			StopCoroutine(_countDownTime);
		}

		_countDownTime = CountDownTimes();

		StartCoroutine(_countDownTime);
	}

	IEnumerator _countDownTime;
	IEnumerator CountDownTimes()
	{
		// Counts Seconds down once per second; starting from 30 this takes about 30 seconds, after
		// which the reload below runs once per enable.
		while (Seconds > 0 && Seconds <= 30)
        {
			Seconds--;
			yield return new WaitForSeconds(1);
		}

		if (Seconds <= 0 || Seconds > 30)
        {
			StartCoroutine(isGuild_ ? LoadWorldGuildData() : LoadWorldBoosData());
			Seconds = 0;
		}
			
	}
}
