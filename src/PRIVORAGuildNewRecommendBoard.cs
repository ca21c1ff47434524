/*
 * Guild recruiting panel that lists clubs recommended by the server and lets the player refresh
 * the list or invite all of it. Start runs LoadData, which fetches the list, sets the
 * remaining-refresh text, the cooldown and the invite-all state, then Reload rebuilds the sorted
 * rows. Refresh and invite-all each send one request at a time, guarded by isExe and isExe1.
 * Update counts the cooldown down once per second and re-enables refresh when it reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildNewRecommendBoard : PRIVORAMaskBehaviour
{
	[SerializeField]
	private RectTransform content_;

	[SerializeField]
	protected Button btnRefresh_;
	[SerializeField]
	protected Text refreshCount_;
	[SerializeField]
	protected Button btnAllInvite_;
	[SerializeField]
	protected Text refreshTime_;
	[SerializeField]
	protected GameObject tip_;

	//推荐倒计时
	private bool timeStart = false;
	private int hh;
	private int mm;
	private int ss;
	private float elapsedTime_ = 0f;


	/// <summary>
	/// The latest server list, shared by the invite-all request, GetAllInviteState and
	/// RefreshRecommendClubs.
	/// </summary>
	private PRIVORARecommendClub[] recommendClubs_;
	private List<PRIVORAGuildNewRecommendItem> guildNewRecommendItems_;

	//是否允许刷新
	bool canRefresh_ = true;
	//是否允许全部邀请
	bool canAllInvite_ = true;

    /// <summary>
    /// isExe guards IERefresh and isExe1 guards InviteClub; OnEnable clears both, so a flag left
    /// set when the board was last disabled does not block later clicks.
    /// </summary>
    bool isExe = false;
    bool isExe1 = false;

    void Start()
	{
		// Must exist before the coroutine below reaches Reload, which clears and fills it.
		guildNewRecommendItems_ = new List<PRIVORAGuildNewRecommendItem>();

		StartCoroutine(LoadData());

		btnRefresh_.onClick.AddListener(OnRefreshClick);
		btnAllInvite_.onClick.AddListener(OnAllInviteClick);
	}

    void OnEnable()
    {
        isExe = false;
        isExe1 = false;
    }

    IEnumerator LoadData()
	{
		//初始化用量
		PRIVORAGetCurrentRecommendListWrapper wrapper = new PRIVORAGetCurrentRecommendListWrapper();
		wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
		yield return StartCoroutine(wrapper.sync());
		// On a server error no rows are built and the labels keep their prefab state.
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();

		recommendClubs_ = wrapper.recommendClubs;

		//刷新次数
		refreshCount_.text = string.Format("刷新（{0}）", DFCGM.current.PRIVORAPlayerClub.maxRefreshCount - DFCGM.current.PRIVORAPlayerClub.refreshCount);
		//刷新开关
		canRefresh_ = DFCGM.current.PRIVORAPlayerClub.nextRefreshTime < DFCGM.current.PRIVORAPlayerClub.serverCurrentTime;
		//刷新时间
		InitTimer();
		//邀请状态
		GetAllInviteState();

		// Started as a separate coroutine, so LoadData does not wait for the rows to be built.
		StartCoroutine(Reload(recommendClubs_));
	}

	protected IEnumerator Reload(PRIVORARecommendClub[] recommendClubs)
	{
		tip_.gameObject.SetActive(recommendClubs == null || recommendClubs.Length == 0);
		content_.PRIVORARemoveAllChildren();
		guildNewRecommendItems_.Clear();

		if (recommendClubs == null || recommendClubs.Length == 0)
		{
			yield break;
		}

		// Higher vipLevel first, then later exitGameTime, higher qualifyLevel, ranked before
		// unranked, then ascending rank; for two otherwise equal clubs with rank 0 and rank 5,
		// haveRank 1 puts rank 5 first.
		PRIVORARecommendClub[] sortClubs = GetRecommendClub(recommendClubs).OrderByDescending(a => a.vipLevel).ThenByDescending(a => a.exitGameTime).ThenByDescending(a => a.qualifyLevel)
			 .ThenByDescending(a => a.haveRank).ThenBy(a => a.rank).ToArray();

		for (int i = 0, imax = sortClubs.Length; i < imax; i++)
		{
			PRIVORARecommendClub club = sortClubs[i];
			PRIVORAGuildNewRecommendItem theItem = CMM.current.ui.show<PRIVORAGuildNewRecommendItem>("Prefabs/UI/Guild/", content_);
			theItem.loadData(club);
			guildNewRecommendItems_.Add(theItem);

		}
	}

	//Mark whether each club has a rank
	public PRIVORARecommendClub[] GetRecommendClub(PRIVORARecommendClub[] clubs)
	{
		// Returns null for null input; otherwise it writes haveRank into the given array in place
		// and returns that same array.
		if (clubs == null)
		{
			return null;
		}
		else
		{
			int length = clubs.Length;
			for (int i = 0; i < length; i++)
			{
				if (clubs[i].rank == 0)
				{
					clubs[i].haveRank = 0;
				}
				else
				{
					clubs[i].haveRank = 1;
				}
			}
			return clubs;
		}
	}

	//刷新当前列表
	protected void OnRefreshClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// When the count is used up, the check below fails too, so only the message appears.
		if (DFCGM.current.PRIVORAPlayerClub.maxRefreshCount <= DFCGM.current.PRIVORAPlayerClub.refreshCount)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("今日刷新次数已用完"), 1.5f);
		}

		// Needs both an open cooldown and at least one refresh left; invite-all is re-enabled
		// ahead of the request because a fresh list is expected.
		if (canRefresh_ && DFCGM.current.PRIVORAPlayerClub.maxRefreshCount - DFCGM.current.PRIVORAPlayerClub.refreshCount > 0)
		{
			canRefresh_ = false;
			btnRefresh_.GetComponent<Image>().color = Color.black;
			canAllInvite_ = true;
			btnAllInvite_.GetComponent<Image>().color = Color.white;
			StartCoroutine(IERefresh());
		}
	}

	IEnumerator IERefresh()
	{
        if (isExe) yield break;
        isExe = true;
        PRIVORAGetRefreshRecommendListWrapper wrapper = new PRIVORAGetRefreshRecommendListWrapper();
		wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
		yield return StartCoroutine(wrapper.sync());
		// Only the guard is reset; canRefresh_ stays false as set in OnRefreshClick.
		if (wrapper.hasServerError)
		{
            isExe = false;
            yield break;
		}
		wrapper.syncToMemory();

		recommendClubs_ = wrapper.recommendClubs;

		//刷新次数
		refreshCount_.text = string.Format("刷新（{0}）", DFCGM.current.PRIVORAPlayerClub.maxRefreshCount - DFCGM.current.PRIVORAPlayerClub.refreshCount);

		// Starts the cooldown from the new nextRefreshTime; if that time has already passed,
		// refresh is enabled again at once.
		InitTimer();

		StartCoroutine(Reload(recommendClubs_));

        // Cleared once Reload has been started, not when it has finished.
        isExe = false;
	}

	//邀请全部
	protected void OnAllInviteClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (canAllInvite_)
		{
			if (recommendClubs_ != null && recommendClubs_.Length > 0)
			{
				StartCoroutine(InviteClub());
			}
		}
		else
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已经全部邀请过了"), 1.5f);
		}
	}

	IEnumerator InviteClub()
	{
        if (isExe1) yield break;
        isExe1 = true;
        PRIVORAInviteClubWrapper wrapper = new PRIVORAInviteClubWrapper();
		wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
		// Sends every id in the current list, including clubs already marked invited.
		wrapper.clubIds = GetClubIds(recommendClubs_);
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
            isExe1 = false;
            yield break;
		}
		wrapper.syncToMemory();

		// Grays every row, then disables the button, so a second click only shows the message.
		SetAllInviteState();
		canAllInvite_ = false;
		btnAllInvite_.GetComponent<Image>().color = Color.black;

        isExe1 = false;
	}

	/// <summary>
	/// Returns an empty array for a null or empty list.
	/// </summary>
	int[] GetClubIds(PRIVORARecommendClub[] recommendClubs)
	{
		List<int> clubIds = new List<int>();
		if (recommendClubs != null && recommendClubs.Length > 0)
		{
			for (int i = 0, imax = recommendClubs.Length; i < imax; i++)
			{
				clubIds.Add(recommendClubs[i].id);
			}
		}
		return clubIds.ToArray();
	}

	//邀请开关
	public void GetAllInviteState()
	{
		if (recommendClubs_ != null && recommendClubs_.Length > 0)
		{
			for (int i = 0, imax = recommendClubs_.Length; i < imax; i++)
			{
				if (recommendClubs_[i].invited == 0)
				{
					canAllInvite_ = true;
					btnAllInvite_.GetComponent<Image>().color = Color.white;
					return;
				}
			}
		}
		canAllInvite_ = false;
		btnAllInvite_.GetComponent<Image>().color = Color.black;
	}

	//全部邀请
	public void SetAllInviteState()
	{
		if (guildNewRecommendItems_ != null && guildNewRecommendItems_.Count > 0)
		{
			for (int i = 0, imax = guildNewRecommendItems_.Count; i < imax; i++)
			{
				guildNewRecommendItems_[i].SetInviteGray();
			}
		}
	}

	//单人邀请
	public void RefreshRecommendClubs(int clubId)
	{
		if (recommendClubs_ != null && recommendClubs_.Length > 0)
		{
			for (int i = 0, imax = recommendClubs_.Length; i < imax; i++)
			{
				if (recommendClubs_[i].id == clubId)
				{
					recommendClubs_[i].invited = 1;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Splits the remaining time into parts: next refresh 10:30:00 with server time 09:15:20 gives
	/// 01:14:40; TimeSpan.Hours drops whole days.
	/// </summary>
	void InitTimer()
	{
		DateTime fTime = DFCGM.current.PRIVORAPlayerClub.nextRefreshTime;
		DateTime fTime_ = DFCGM.current.PRIVORAPlayerClub.serverCurrentTime;
		if (fTime > fTime_)
		{
			TimeSpan iTimeSpan = fTime - fTime_;
			hh = iTimeSpan.Hours;
			mm = iTimeSpan.Minutes;
			ss = iTimeSpan.Seconds;

			timeStart = true;
			refreshTime_.gameObject.SetActive(true);
			refreshTime_.text = "距离下次刷新：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
		}
		else
		{
			refreshTime_.text = "";
			refreshTime_.gameObject.SetActive(false);
			// The cooldown is over, so refresh opens without starting the countdown.
			Refresh();
		}
	}

	void Refresh()
	{
		canRefresh_ = true;
		btnRefresh_.GetComponent<Image>().color = Color.white;
	}

	/// <summary>
	/// Ticks once per accumulated second with borrowing: 01:00:00 becomes 00:59:59, and 00:00:00
	/// stops the countdown and enables refresh.
	/// </summary>
	void Update()
	{
		if (timeStart)
		{
			elapsedTime_ += Time.deltaTime;
			if (elapsedTime_ > 1f)
			{
				elapsedTime_ = 0;
				if (ss > 0)
				{
					ss--;
				}
				else
				{
					if (mm > 0)
					{
						mm--;
						ss = 59;
					}
					else
					{
						if (hh > 0)
						{
							hh--;
							mm = 59;
							ss = 59;
						}
						else
						{
							timeStart = false;
							refreshTime_.text = "";
							refreshTime_.gameObject.SetActive(false);
							Refresh();
						}
					}
				}
				// Rewritten only while the countdown is still running, so the label hidden at zero
				// stays empty.
				if (timeStart)
				{
					refreshTime_.text = "距离下次刷新：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
				}
			}
		}
	}
}
