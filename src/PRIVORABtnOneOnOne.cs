/*
 * Shows a button that gates entry to the 1V1 match, locked or unlocked by match item 19 and the
 * club's oneOnOneSign. Each time the object is enabled it reads match item 19 from the club,
 * fetching all match items from the server only when it is missing. It then either locks the
 * button or unlocks it and starts a countdown or sets the animator. A click runs a chain of checks
 * before opening the 1V1 board, asking for confirmation first when match item 8 starts soon. In
 * debug state the button hides itself on Awake, and a click opens the guild board instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORABtnOneOnOne : PRIVORAButtonClickBehaviour
{
	[SerializeField]
	protected Image bgImage;

	[SerializeField]
	protected Image bg2Image;

	[SerializeField]
	protected GameObject suo;

	[SerializeField]
	protected Text countdownTxt;

	public Animator animator;

	public Sprite iosReviewImg;

	/// <summary>
	/// Set by LoadData; while it is null SyncClick refuses to open the match board.
	/// </summary>
	private PRIVORAMatchItemInfo matchItemInfo_;

	/// <summary>
	/// Holds the running countdown so CountDown can stop the earlier one before starting another,
	/// and only one ever writes to countdownTxt.
	/// </summary>
	private IEnumerator AllCountDownTime_;

	protected override void Awake ()
	{
		base.Awake ();
		//关闭UI
		if (CMM.current.getDebugState())
		{
			gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		// Resets the countdown display on every enable, and LoadData reruns each time, so the
		// state shown follows the latest server data.
		countdownTxt.text = "";
		countdownTxt.transform.parent.gameObject.SetActive(false);
		StartCoroutine(LoadData());
	}

	private IEnumerator LoadData ()
	{
		matchItemInfo_ = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(19);

		if (matchItemInfo_ == null)
		{
			PRIVORAGetAllMatchItemsWrapper wrapper = new PRIVORAGetAllMatchItemsWrapper();
			yield return StartCoroutine(wrapper.sync());
			// On a server error the coroutine ends before any of the lock, colour or animator
			// changes below.
			if (wrapper.hasServerError)
			{
				yield break;
			}
			wrapper.syncToMemory();

			matchItemInfo_ = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(19);
		}

		// Only a sign of exactly 1 with the item present unlocks; any other case takes the locked
		// branch.
		if (matchItemInfo_ != null && DFCGM.current.PRIVORAPlayerClub.oneOnOneSign == 1) 
		{
			suo.SetActive(false);
			bgImage.color = Color.white;

			if (matchItemInfo_.state == 0)
			{
				// The cast truncates, so a timer of 10:00:00 against a server time of 09:58:30.5
				// gives 89 seconds; zero or negative values start no countdown.
				int countDowntime = (int)(matchItemInfo_.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
				if (countDowntime > 0)
				{
					CountDown("比赛开始倒计时：", countDowntime);
				}
			}
			else
			{
				if (DFCGM.current.checkOneOnOneMatchShow())
				{
					animator.gameObject.SetActive(true);
				}
				else
				{
					animator.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			animator.gameObject.SetActive(false);
			suo.SetActive(true);
			bgImage.color = Color.grey;
		}
	}

	public void CountDown(string name, int countDowntime)
	{
		if (AllCountDownTime_ != null)
		{
			StopCoroutine(AllCountDownTime_);
		}

		AllCountDownTime_ = CountDownTime(name, countDowntime);

		StartCoroutine(AllCountDownTime_);
	}

	public virtual IEnumerator CountDownTime(string name, int countDowntime)
	{
		countdownTxt.transform.parent.gameObject.SetActive(true);

		// Counts down to 0 inclusive, so a start of 3 shows 3, 2, 1, 0 about a second apart, then
		// hides the text.
		while (countDowntime >= 0)
		{
			countdownTxt.text = string.Format("{0}{1}", name, CCMath.TimeSecondToDDHHMMSS(countDowntime));
			countDowntime--;
			yield return new WaitForSeconds(1f);
		}

		countdownTxt.text = "";
		countdownTxt.transform.parent.gameObject.SetActive(false);
	}

	protected override IEnumerator SyncClick ()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		if (CMM.current.getDebugState())
		{
			yield return StartCoroutine(SyncClickSocietyMatch());
			yield break;
		}
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中") ,1.5f);
			yield break;
		}
		// The sign check here only rejects 0, and matchItemInfo_ is null until LoadData has found
		// the item.
		if (DFCGM.current.PRIVORAPlayerClub.oneOnOneSign == 0 || matchItemInfo_ == null)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("1V1单挑赛暂未开启") ,1.5f);
			yield break;
		}

		// Saved before any board opens, including the path where the player may still decline the
		// confirmation.
		DFCGM.current.saveOneOnOneMatch();
		//公会战
		PRIVORAMatchItemInfo info = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(8);

		if (info != null)
		{
			// Integer division gives whole minutes: 150 seconds gives 2, and 59 seconds gives 0,
			// which shows no prompt.
			int countDowntime = (int)(info.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds / 60;//相差的分钟
			PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData> (1);
			if (constData != null && (countDowntime > 0 && countDowntime < constData.showSocietyMatchTipTime) && info.enterGame == 1)
			{
				string desc = string.Format ("目前距离公会战开始只剩下{0}分钟，您是否仍要参加1V1单挑赛？", countDowntime);
				// The match board opens only inside OnConfirm; if the player does not confirm,
				// nothing is opened here.
				CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format (l.localize (desc), 50), "").OnConfirm = delegate ()
				{
					//进入1V1单挑赛
					CMM.current.uiStay.RemoveSomeChildrens();

					CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOneMatchBoard>("Prefabs/UI/Hotspot/OneOnOne/");
				};
			}
			else
			{
				//进入1V1单挑赛
				CMM.current.uiStay.RemoveSomeChildrens();

				CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOneMatchBoard>("Prefabs/UI/Hotspot/OneOnOne/");
			}
			yield return new WaitForEndOfFrame();
		}
		else
		{
			//进入1V1单挑赛
			CMM.current.uiStay.RemoveSomeChildrens();

			CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOneMatchBoard>("Prefabs/UI/Hotspot/OneOnOne/");
			yield return new WaitForEndOfFrame();
		}
	}

	protected IEnumerator SyncClickSocietyMatch ()
	{
		PRIVORAGetClubSocietyIdWrapper wrapper = new PRIVORAGetClubSocietyIdWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();

		// A societyId of -99 and a societyId of -1 are both treated as special values and
		// rejected; any other value opens the guild league page.
		if (DFCGM.current.PRIVORAPlayerClub.societyId == -99)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对") ,1.5f);
			yield break;
		}
		else if (DFCGM.current.PRIVORAPlayerClub.societyId == -1)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要先加入公会") ,1.5f);
		}
		else
		{
			CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildLeague);
		}
		yield return new WaitForEndOfFrame();
	}

}
