/*
 * Shows a guild's coach leases and a timer for the lease of type 1. On enable and on each
 * "updateGuildRent" push, LoadData fetches the leases from the server, sorts them, fills the two
 * count labels and hands the sorted array to a recycling list that fills item rows on demand. The
 * type-1 lease drives a one-second countdown coroutine that reloads the board when it runs out,
 * and each new countdown first stops the one stored in AllCountDownTime_. The rent and rule
 * buttons open other boards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using UniLinq;
using System;

public class PRIVORAGuildRentBoard : MonoBehaviour
{
	#region SerializeField
	[SerializeField]
	protected Text askCount_;
	[SerializeField]
	protected Text helpCount_;
	[SerializeField]
	protected Button rentBtn_;
	[SerializeField]
	protected Button ruleBtn_;
	[SerializeField]
	protected RectTransform contentTrans_;
	[SerializeField]
	protected Scrollbar scrollBar_;

	[SerializeField]
	protected Transform bottom_;
	#endregion

	private PRIVORAGuildInfoBoard guildInfoBoard_;
	/// <summary>
	/// Set by showTopLine after it clears the parent's displayUponTopLine; hideTopLine gives the
	/// parent its top line back only when this is set.
	/// </summary>
	protected bool toBallInfoFlag_ = false;
	protected DFCUIWarpContent warpContent = null;
	/// <summary>
	/// Sorted server list; onInitializeItem indexes into it, so it must be replaced before
	/// warpContent.Init runs with its length.
	/// </summary>
	private PRIVORASocietyLeaseInfo[] societyLeaseInfos;
	
	/// <summary>
	/// First lease of type 1, or null; CountDown times only this lease.
	/// </summary>
	private PRIVORASocietyLeaseInfo societyLeaseInfo_;
	public PRIVORAGetSocietyRentWrapper getSocietyRentWrapper_;
	/// <summary>
	/// Handle of the running countdown, kept so a new CountDown can stop it and two timers never
	/// reload at once.
	/// </summary>
	private IEnumerator AllCountDownTime_;

	void Start()
	{
		rentBtn_.onClick.AddListener(rentClick);
		ruleBtn_.onClick.AddListener(ruleClick);
		guildInfoBoard_ = GetComponentInParent<PRIVORAGuildInfoBoard>();
		// Any later "updateGuildRent" push, such as the one sent after a coach is rented, reloads
		// the board; OnDestroy removes the listener by the same name.
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateGuildRent",onDataChanged);
	}

	protected void OnDestroy()
	{
		// Skips the removal when the manager or club is already gone during teardown.
		if( DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null )
		{
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateGuildRent");
		}
	}

	void onDataChanged()
	{
		Load();
	}

	void OnEnable()
	{
        hideTopLine();
		Load();
		// Uses the lease from the previous load; LoadData starts the timer again once fresh data
		// arrives.
		CountDown();
	}

	public void hideTopLine()
	{
        if (toBallInfoFlag_ && guildInfoBoard_ != null && !guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = true;
            // Moving the parent to last sibling draws it above its siblings.
            guildInfoBoard_.transform.SetAsLastSibling();
        }

    }

    public void showTopLine()
    {
        if (guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = false;
            toBallInfoFlag_ = true;
        }
    }

	public void Load()
	{
		StartCoroutine(LoadData());
	}

	IEnumerator LoadData()
	{
		var wrapper = new PRIVORAGetSocietyRentWrapper();
		// Waits for the server round trip; on a server error the board keeps its last data and its
		// timer.
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		// Stored for reload, which reads the counts from it.
		wrapper.syncToMemory();
		getSocietyRentWrapper_ = wrapper;
		if (wrapper.societyLeaseInfos != null )
		{
			// Must be set before CountDown, which reads it.
			this.societyLeaseInfo_ = wrapper.societyLeaseInfos.FirstOrDefault(a => a.leaseType == 1);
			CountDown();
			// Lower leaseState first, and within one state the newest lendTime first: (state 1,
			// day 3), (state 0, day 1), (state 0, day 2) become (0, day 2), (0, day 1), (1, day
			// 3).
			this.societyLeaseInfos = wrapper.societyLeaseInfos.OrderBy(a => a.leaseState).ThenByDescending(a => a.lendTime.Ticks).ToArray();
			reload(this.societyLeaseInfos);
		}
		yield return new WaitForEndOfFrame();
	}

	void reload(PRIVORASocietyLeaseInfo[] societyLeaseInfos)
	{
		askCount_.text = getSocietyRentWrapper_.askCount.ToString() + "/" + getSocietyRentWrapper_.askMaxCount.ToString();
		helpCount_.text = getSocietyRentWrapper_.helpCount.ToString() + "/" + getSocietyRentWrapper_.helpMaxCount.ToString();
		// Clears old rows and resets the scrollbar before the list builds new rows.
		UIExtend.CCRemoveAllChildren(contentTrans_);
		scrollBar_.value = 1;
		warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
		// Set before Init so the rows Init creates are filled from the sorted array.
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(societyLeaseInfos.Length);
	}

	protected void onInitializeItem(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<PRIVORAGuildLendItem>().Load(societyLeaseInfos[dataIndex]);
    }

	void rentClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// The lending board opens only while the club has lend count left; otherwise a 1.5-second
		// message shows.
		if (DFCGM.current.PRIVORAPlayerClub.societyHelpCount > 0)
		{
			CMM.current.ui.show<PRIVORAGuildCoachBagBoard>("Prefabs/UI/Guild/").Load();
		}
		else
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("借出次数已用完！"), 1.5f);
    }

	void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		var ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
		ruleBoard.load(PRIVORARuleType.GuildRentRule);
		ruleBoard.setTitleText(DFCI.DFClocalize("规则说明"));
	}

	public void CountDown()
	{
		// With no type-1 lease it returns before stopping anything, so an earlier timer keeps
		// running.
		if (societyLeaseInfo_ == null || (int)societyLeaseInfo_.leaseType == 0)
			return;

		// Seconds left until lendTime plus 24 hours, by server time. For example, lent 20 hours
		// ago gives 4 hours, which is 14400 seconds. A negative result starts no reload.
		TimeSpan timeSpan = societyLeaseInfo_.lendTime.AddHours(24) - DFCGM.current.PRIVORAPlayerClub.serverTime;
		// The cast drops the fraction: 14400.7 seconds becomes 14400.
		int countDowntime = (int)timeSpan.TotalSeconds;

		if (AllCountDownTime_ != null)
			StopCoroutine(AllCountDownTime_);
		AllCountDownTime_ = CountDownTime(countDowntime);
		StartCoroutine(AllCountDownTime_);
	}

	public virtual IEnumerator CountDownTime(int countDowntime)
	{
		// A lease already past its time starts no reload: the reload would get the same lease back
		// and start this again at once.
		if (countDowntime < 0)
			yield break;
		// The loop runs down to -1, so a start value n waits n + 1 real-time seconds, for example
		// 14401 for 14400, and Time.timeScale does not slow it.
		while (countDowntime >= 0)
		{
			countDowntime--;
			yield return new WaitForSecondsRealtime(1);
		}
		// The reload fetches fresh leases, which restarts CountDown on the new type-1 lease.
		Load();
	}
}
