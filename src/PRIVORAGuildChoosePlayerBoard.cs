/*
 * Lets the player pick society clubs for either a team signup or a cup signup. LoadData copies
 * limits from the wrapper, and IELoadData then builds one row per eligible club, sorted by level
 * with the highest first, and preselects the top rows. Each row's toggle handler changes the
 * public selectNumber, selectClubIDs and needReputationPoints and calls RefreshData and
 * ChangeState back on this board. Confirm checks the count and the cost, then sends the signup
 * request in a coroutine guarded by a busy flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAGuildChoosePlayerBoard : PRIVORAMaskBehaviour
{
	[SerializeField]
	protected Text title_;

	[SerializeField]
	protected Text lastNum_;

	[SerializeField]
	protected Button closeButton_;

	[SerializeField]
	protected Text costReputationPoints_;

	[SerializeField]
	protected Button btnConfirm_;

	[SerializeField]
	protected RectTransform contentTrans_;

	/// <summary>
	/// Cap on selections; the default of 7 is replaced by the wrapper's value, or for a cup by the
	/// sign info's maxClubId.
	/// </summary>
	[HideInInspector]
	public int totalSelectNumber = 7;

	/// <summary>
	/// Rows keep this, selectClubIDs and needReputationPoints in step as their toggles change.
	/// </summary>
	[HideInInspector]
	public int selectNumber;

	[HideInInspector]
	public List<int> selectClubIDs;

	/// <summary>
	/// Running sum of the levels of the selected clubs; it is scaled by costConstant and floored at
	/// minReputationPoints to give the ticket cost.
	/// </summary>
	[HideInInspector]
	public int needReputationPoints;

	private float costConstant = 1f;

	private bool isCup_;

	private int minReputationPoints;

	private int teamId_;

	private PRIVORAGetSocietyMatchStatusWrapper wrapper_;

	private List<PRIVORAGuildChoosePlayerItem> guildChoosePlayerItems;

	/// <summary>
	/// isExe1 guards cup signup and isExe guards team signup against overlapping requests; both are
	/// reset on enable and after each response.
	/// </summary>
	private bool isExe1;

	private bool isExe;

	private void Awake()
	{
		closeButton_.onClick.AddListener(OnCloseClick);
		btnConfirm_.onClick.AddListener(OnConfirmClick);
		guildChoosePlayerItems = new List<PRIVORAGuildChoosePlayerItem>();
		selectClubIDs = new List<int>();
	}

	private void OnEnable()
	{
		isExe = false;
		isExe1 = false;
	}

	public void SetTeamId(int teamId = 0)
	{
		teamId_ = teamId;
	}

	/// <summary>
	/// Without a wrapper, the previous costConstant, limits and wrapper_ stay as they were; for a
	/// cup, the cap is overridden even when a wrapper was given.
	/// </summary>
	public void LoadData(PRIVORAGetSocietyMatchStatusWrapper wrapper = null, bool isCup = false)
	{
		if (wrapper != null)
		{
			costConstant = wrapper.costConstant;
			totalSelectNumber = wrapper.totalSelectNumber;
			minReputationPoints = wrapper.minReputationPoint;
			wrapper_ = wrapper;
		}
		isCup_ = isCup;
		if (isCup)
		{
			totalSelectNumber = DFCGM.current.PRIVORAPlayerClub.signInfo.maxClubId;
		}
		StartCoroutine(IELoadData());
	}

	private IEnumerator IELoadData()
	{
		PRIVORASocietyClub[] sortedClubs;
		// Clubs already listed in a team at curStage 2 are left out, so they cannot be entered
		// twice.
		if (wrapper_ != null)
		{
			List<int> selectedIds = new List<int>();
			if (wrapper_.teams != null && wrapper_.teams.Length > 0)
			{
				for (int i = 0; i < wrapper_.teams.Length; i++)
				{
					if (wrapper_.teams[i].curStage == 2 && wrapper_.teams[i].clubIds != null && wrapper_.teams[i].clubIds.Length > 0)
					{
						selectedIds.AddRange(wrapper_.teams[i].clubIds.ToList());
					}
				}
			}
			if (selectedIds.Count > 0)
			{
				sortedClubs = DFCGM.current.PRIVORAPlayerClub.society.clubs.Where((PRIVORASocietyClub a) => !selectedIds.Contains(a.id)).OrderByDescending((PRIVORASocietyClub a) => a.level).ToArray();
			}
			else
			{
				sortedClubs = (from a in DFCGM.current.PRIVORAPlayerClub.society.clubs
					orderby a.level descending
					select a).ToArray();
			}
		}
		else
		{
			sortedClubs = (from a in DFCGM.current.PRIVORAPlayerClub.society.clubs
				orderby a.level descending
				select a).ToArray();
		}
		// Old rows and the item list are both cleared so list indices match the new rows.
		UIExtend.CCRemoveAllChildren(contentTrans_);
		guildChoosePlayerItems.Clear();
		foreach (PRIVORASocietyClub societyClub in sortedClubs)
		{
			PRIVORAGuildChoosePlayerItem item = CMM.current.ui.show<PRIVORAGuildChoosePlayerItem>("Prefabs/UI/Guild/", contentTrans_);
			guildChoosePlayerItems.Add(item);
			item.loadData(societyClub);
			// Waits one frame per row, spreading prefab creation over several frames.
			yield return null;
		}
		// Rows are sorted by level, so the preselected clubs are the highest-level ones.
		SelectDefaultPlayer();
		lastNum_.text = string.Format("剩余参赛人数{0}/{1}", totalSelectNumber - selectNumber, totalSelectNumber);
		// The cost is max(minReputationPoints, ceil(need × costConstant)); for example, need 25 ×
		// 1.5 = 37.5 rounds to 38, and with a minimum of 40 the shown cost is 40.
		int cost = ((minReputationPoints > (int)Math.Ceiling(needReputationPoints * costConstant)) ? minReputationPoints : ((int)Math.Ceiling(needReputationPoints * costConstant)));
		costReputationPoints_.text = string.Format("消耗参赛券：{0}/{1}", cost, DFCGM.current.PRIVORAPlayerClub.society.reputationPoints);
		// A cup hides the cost line and keeps its title; only a team signup writes the team name
		// into the title.
		if (isCup_)
		{
			costReputationPoints_.gameObject.SetActive(false);
		}
		else
		{
			title_.text = string.Format("选择{0}队参赛队员", DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(teamId_));
		}
	}

	/// <summary>
	/// Turns on the first totalSelectNumber rows; if there are fewer rows than that, every row is
	/// turned on.
	/// </summary>
	private void SelectDefaultPlayer()
	{
		int i = 0;
		for (int count = guildChoosePlayerItems.Count; i < count; i++)
		{
			if (i < totalSelectNumber)
			{
				guildChoosePlayerItems[i].changeTogState(true);
				continue;
			}
			break;
		}
	}

	private void OnCloseClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Closing a cup selection reopens the cup signup board before this one closes.
		if (isCup_)
		{
			DFCGM.current.lastShowBoard = "CupMatchGuildSignUpBoard";
			CMM.current.ui.showScale<CupMatchGuildSignUpBoard>();
		}
		UIDFCExtend.PRIVORAClose(base.transform, true);
	}

	protected void OnConfirmClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Signup is refused until the selection reaches the cap.
		if (selectNumber < totalSelectNumber)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到参赛人数上限"), 1.5f);
			return;
		}
		if (isCup_)
		{
			StartCoroutine(IECupConfirm());
			return;
		}
		// The minimum branch checks the floor against the society's tickets; the other branch
		// checks the unrounded product but charges its ceiling. For example, need 10 × 1.25 = 12.5
		// with 13 tickets passes, and 13 is charged.
		int cost = 0;
		if (needReputationPoints * costConstant < minReputationPoints)
		{
			if (minReputationPoints > DFCGM.current.PRIVORAPlayerClub.society.reputationPoints)
			{
				CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("公会战报名最少需要{0}参赛券"), minReputationPoints), 1.5f);
				return;
			}
			cost = minReputationPoints;
		}
		else
		{
			if (needReputationPoints * costConstant > DFCGM.current.PRIVORAPlayerClub.society.reputationPoints)
			{
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("参赛券不足"), 1.5f);
				return;
			}
			cost = (int)Math.Ceiling(needReputationPoints * costConstant);
		}
		PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("报名需要消耗{0}点参赛券，是否确认？"), cost), DFCI.DFClocalize("<color=red>注意:1.参赛队员确认后，则无法再次修改.\n    2.本周日23：59前无法解散公会！</color>"));
		// The confirm dialog is passed to the coroutine so it can be closed after a successful
		// signup.
		board.OnConfirm = delegate
		{
			StartCoroutine(IEConfirm(board));
		};
	}

	/// <summary>
	/// Sends the selected club ids with the player's matchId. On success it stores the result,
	/// waits a frame, then shows the cup guild board and closes this one; on a server error only
	/// the flag is cleared and the board stays open.
	/// </summary>
	private IEnumerator IECupConfirm()
	{
		if (!isExe1)
		{
			isExe1 = true;
			signupSocietyCupMatch signUp = new signupSocietyCupMatch();
			signUp.ClubIds = selectClubIDs.ToArray();
			signUp.matchId = DFCGM.current.PRIVORAPlayerClub.matchId;
			yield return StartCoroutine(signUp.sync());
			if (!signUp.hasServerError)
			{
				signUp.syncToMemory();
				yield return new WaitForEndOfFrame();
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名成功！"), 1.5f);
				isExe1 = false;
				DFCGM.current.lastShowBoard = "CupMatchGuildBorad";
				CMM.current.ui.showScale<CupMatchGuildBorad>();
				UIDFCExtend.PRIVORAClose(base.transform, true);
			}
			else
			{
				isExe1 = false;
			}
		}
	}

	/// <summary>
	/// Same flow as the cup signup, but it sends teamId_ and, on success, closes the confirm dialog
	/// as well as this board.
	/// </summary>
	private IEnumerator IEConfirm(PRIVORAControllableConfirmBoard board)
	{
		if (!isExe)
		{
			isExe = true;
			PRIVORASignupSocietyMatchWrapper signupSocietyMatchWrapper = new PRIVORASignupSocietyMatchWrapper();
			signupSocietyMatchWrapper.teamId = teamId_;
			signupSocietyMatchWrapper.clubIds = selectClubIDs.ToArray();
			yield return StartCoroutine(signupSocietyMatchWrapper.sync());
			if (!signupSocietyMatchWrapper.hasServerError)
			{
				signupSocietyMatchWrapper.syncToMemory();
				yield return new WaitForEndOfFrame();
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名成功！"), 1.5f);
				isExe = false;
				UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
				UIDFCExtend.PRIVORAClose(base.transform, true);
			}
			else
			{
				isExe = false;
			}
		}
	}

	/// <summary>
	/// Each row applies this only if its own toggle is off, so selected clubs can still be
	/// deselected.
	/// </summary>
	public void ChangeState(bool canSelect)
	{
		int count = guildChoosePlayerItems.Count;
		int i = 0;
		while (i < count)
		{
			guildChoosePlayerItems[i].ChangeToggleState(canSelect);
			i++;
		}
	}

	/// <summary>
	/// Called by a row after it has already changed selectNumber, so the remaining count shown here
	/// is current; the club level is added to or taken from the running need before the cost is
	/// recomputed.
	/// </summary>
	public void RefreshData(bool isAdd, int level)
	{
		lastNum_.text = string.Format("剩余参赛人数{0}/{1}", totalSelectNumber - selectNumber, totalSelectNumber);
		if (isAdd)
		{
			needReputationPoints += level;
		}
		else
		{
			needReputationPoints -= level;
		}
		int cost = ((minReputationPoints > (int)Math.Ceiling(needReputationPoints * costConstant)) ? minReputationPoints : ((int)Math.Ceiling(needReputationPoints * costConstant)));
		costReputationPoints_.text = string.Format("消耗参赛券：{0}/{1}", cost, DFCGM.current.PRIVORAPlayerClub.society.reputationPoints);
	}
}
