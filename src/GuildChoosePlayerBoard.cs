/*
 * Builds a sign-up screen for picking guild members for a team or a cup match. LoadData stores the
 * match settings and starts IELoadData, which fills the list with one GuildChoosePlayerItem per
 * eligible club, strongest first, and preselects the top entries. Each item reports toggle changes
 * back through the public SelectNumber, SelectClubIDs and needReputationPoints fields and
 * RefreshData, which keep the count and ticket cost labels current. Confirming checks that every
 * slot is filled and, outside cup mode, that the ticket balance covers the cost, then sends the
 * selected club ids to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using IFix;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildChoosePlayerBoard : CCMaskBehaviour
{
	/// <summary>
	/// The lists are created here so they already exist when items start adding selected ids.
	/// </summary>
	private void Awake()
	{
		this.CloseButton_.onClick.AddListener(new UnityAction(this.OnCloseClick));
		this.BtnConfirm_.onClick.AddListener(new UnityAction(this.OnConfirmClick));
		this.guildChoosePlayerItems = new List<GuildChoosePlayerItem>();
		this.SelectClubIDs = new List<int>();
	}

	private void OnEnable()
	{
		// Clears the re-entry guards on each reopen so a board closed mid-request does not stay
		// blocked.
		this.isExe = false;
		this.isExe1 = false;
	}

	public void SetTeamId(int teamId = 0)
	{
		this.teamId_ = teamId;
	}

	/// <summary>
	/// With no wrapper, the cost settings and the wrapper kept from an earlier call stay in place.
	/// </summary>
	public void LoadData(GetSocietyMatchStatusWrapper wrapper = null, bool isCup = false)
	{
		if (wrapper != null)
		{
			this.CostConstant = wrapper.costConstant;
			this.TotalSelectNumber = wrapper.totalSelectNumber;
			this.minReputationPoints = wrapper.minReputationPoint;
			this.wrapper_ = wrapper;
		}
		this.isCup_ = isCup;
		if (isCup)
		{
			// In cup mode the slot count comes from the sign-up info and replaces any wrapper
			// value.
			this.TotalSelectNumber = GM.current.playerClub.signInfo.maxClubId;
		}
		base.StartCoroutine(this.IELoadData());
	}

	private IEnumerator IELoadData()
	{
		SocietyClub[] templist = null;
		if (this.wrapper_ != null)
		{
			// Clubs already listed by a team at stage 2 are gathered here and left out of the
			// candidates below.
			List<int> selectedIds = new List<int>();
			if (this.wrapper_.teams != null && this.wrapper_.teams.Length > 0)
			{
				for (int i = 0; i < this.wrapper_.teams.Length; i++)
				{
					if (this.wrapper_.teams[i].curStage == 2 && this.wrapper_.teams[i].ClubIds != null && this.wrapper_.teams[i].ClubIds.Length > 0)
					{
						selectedIds.AddRange(this.wrapper_.teams[i].ClubIds.ToList<int>());
					}
				}
			}
			if (selectedIds.Count > 0)
			{
				templist = (from a in GM.current.playerClub.society.clubs
				where !selectedIds.Contains(a.id)
				orderby a.highest descending
				select a).ToArray<SocietyClub>();
			}
			else
			{
				templist = (from a in GM.current.playerClub.society.clubs
				orderby a.highest descending
				select a).ToArray<SocietyClub>();
			}
		}
		else
		{
			templist = (from a in GM.current.playerClub.society.clubs
			orderby a.highest descending
			select a).ToArray<SocietyClub>();
		}
		// Old rows are removed first so calling LoadData again does not stack duplicates.
		UIExtend.CCRemoveAllChildren(this.contentTrans_);
		this.guildChoosePlayerItems.Clear();
		int j = 0;
		int k = templist.Length;
		while (j < k)
		{
			SocietyClub societyClub = templist[j];
			GuildChoosePlayerItem guildChoosePlayerItem = CMM.current.ui.show<GuildChoosePlayerItem>(this.contentTrans_);
			this.guildChoosePlayerItems.Add(guildChoosePlayerItem);
			guildChoosePlayerItem.loadData(societyClub);
			// Spreads item creation over frames, one row per frame.
			yield return null;
			j++;
		}
		// The list is sorted by highest descending, so the first TotalSelectNumber rows, the
		// strongest clubs, are preselected.
		this.SelectDefaultPlayer();
		this.LastNum_.text = string.Format("剩余参赛人数{0}/{1}", this.TotalSelectNumber - this.SelectNumber, this.TotalSelectNumber);
		// The cost is the rounded-up product, but never below the minimum; for example 100 points
		// at 1.5 gives 150, and a minimum of 200 shows 200.
		int needReputationPoints = (this.minReputationPoints > (int)Math.Ceiling(this.needReputationPoints * this.CostConstant)) ? this.minReputationPoints : ((int)Math.Ceiling(this.needReputationPoints * this.CostConstant));
		this.NeedReputationPoints_.text = "消耗参赛券：" + needReputationPoints;
		this.TotalReputationPoints_.text = "参赛券:" + GM.current.playerClub.society.reputationPoints;
		// Cup sign-up shows no ticket labels, and its title is left unchanged.
		if (this.isCup_)
		{
			this.NeedReputationPoints_.gameObject.SetActive(false);
			this.TotalReputationPoints_.gameObject.SetActive(false);
		}
		else
		{
			this.Title_.text = string.Format("选择{0}队参赛队员", GM.current.playerClub.getCapitalizationNum(this.teamId_));
		}
		yield break;
	}

	private void SelectDefaultPlayer()
	{
		for (int i = 0; i < this.guildChoosePlayerItems.Count; i++)
		{
			// Stops at the slot limit; with fewer rows than slots, every row is selected.
			if (i >= this.TotalSelectNumber)
			{
				break;
			}
			this.guildChoosePlayerItems[i].changeTogState(true);
		}
	}

	private void OnCloseClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (this.isCup_)
		{
			GM.current.lastShowBoard = "CupMatchGuildSignUpBoard";
			CMM.current.ui.showScale<CupMatchGuildSignUpBoard>();
		}
		UIExtend.CCClose(base.transform, true);
	}

	protected void OnConfirmClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// All slots must be filled; a partial team is refused.
		if (this.SelectNumber < this.TotalSelectNumber)
		{
			CMM.current.ui.showSingletonMessage("未达到参赛人数上限", 1.5f);
			return;
		}
		if (this.isCup_)
		{
			base.StartCoroutine(this.IECupConfirm());
			return;
		}
		int ticketCost = 0;
		// The unrounded product decides which branch applies and is checked against the balance,
		// while the charge shown uses the rounded-up value.
		if (this.needReputationPoints * this.CostConstant < this.minReputationPoints)
		{
			if (this.minReputationPoints > GM.current.playerClub.society.reputationPoints)
			{
				CMM.current.ui.showSingletonMessage(string.Format("公会战报名最少需要{0}参赛券", this.minReputationPoints), 1.5f);
				return;
			}
			ticketCost = this.minReputationPoints;
		}
		else
		{
			if (this.needReputationPoints * this.CostConstant > GM.current.playerClub.society.reputationPoints)
			{
				CMM.current.ui.showSingletonMessage("参赛券不足", 1.5f);
				return;
			}
			ticketCost = (int)Math.Ceiling(this.needReputationPoints * this.CostConstant);
		}

		ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("报名需要消耗{0}点参赛券，是否确认？"), ticketCost), "<color=red>注意：1.参赛队员确认后，则无法再次修改。\n    2.本周日23：59前无法解散公会！</color>");
		// The request is only sent after the player accepts the confirmation board.
		board.OnConfirm = delegate()
		{
			base.StartCoroutine(this.IEConfirm(board));
		};
	}

	private IEnumerator IECupConfirm()
	{
		// Ignores repeat clicks while a cup request is still running.
		if (this.isExe1)
		{
			yield break;
		}
		this.isExe1 = true;
		signupSocietyCupMatch wrapper = new signupSocietyCupMatch();
		wrapper.ClubIds = this.SelectClubIDs.ToArray();
		wrapper.matchId = GM.current.playerClub.matchId;
		yield return base.StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			// The guard is cleared on a server error so the player can try again.
			this.isExe1 = false;
			yield break;
		}
		wrapper.syncToMemory();
		yield return new WaitForEndOfFrame();
		CMM.current.ui.showSingletonMessage("报名成功！", 1.5f);
		this.isExe1 = false;
		GM.current.lastShowBoard = "CupMatchGuildBorad";
		CMM.current.ui.showScale<CupMatchGuildBorad>();
		UIExtend.CCClose(base.transform, true);
		yield break;
	}

	private IEnumerator IEConfirm(ControllableConfirmBoard board)
	{
		// Ignores repeat confirmations while a team request is still running.
		if (this.isExe)
		{
			yield break;
		}
		this.isExe = true;
		SignupSocietyMatchWrapper wrapper = new SignupSocietyMatchWrapper();
		wrapper.teamId = this.teamId_;
		wrapper.ClubIds = this.SelectClubIDs.ToArray();
		yield return base.StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			this.isExe = false;
			yield break;
		}
		wrapper.syncToMemory();

		yield return new WaitForEndOfFrame();
		CMM.current.ui.showSingletonMessage("报名成功！", 1.5f);
		this.isExe = false;
		// Both the confirmation board and this board close only after a successful sync.
		UIExtend.CCClose(board.gameObject.transform, true);
		UIExtend.CCClose(base.transform, true);
		
		yield break;
	}

	public void ChangeState(bool canSelect)
	{
		int count = this.guildChoosePlayerItems.Count;
		for (int i = 0; i < count; i++)
		{
			this.guildChoosePlayerItems[i].ChangeToggleState(canSelect);
		}
	}

	/// <summary>
	/// Items update SelectNumber before calling here, so the remaining count shown is already
	/// current.
	/// </summary>
	public void RefreshData(bool isAdd, int highest)
	{
		this.LastNum_.text = string.Format("剩余参赛人数{0}/{1}", this.TotalSelectNumber - this.SelectNumber, this.TotalSelectNumber);
		if (isAdd)
		{
			this.needReputationPoints += highest;
		}
		else
		{
			this.needReputationPoints -= highest;
		}
		// Uses the same cost rule as the initial label: rounded-up product, with the minimum as a
		// floor.
		int ticketCost = (this.minReputationPoints > (int)Math.Ceiling(this.needReputationPoints * this.CostConstant)) ? this.minReputationPoints : ((int)Math.Ceiling(this.needReputationPoints * this.CostConstant));
		this.NeedReputationPoints_.text = "消耗参赛券：" + ticketCost;
	}

	[SerializeField]
	protected Text Title_;

	[SerializeField]
	protected Text LastNum_;

	[SerializeField]
	protected Button CloseButton_;

	[SerializeField]
	protected Text TotalReputationPoints_;

	[SerializeField]
	protected Text NeedReputationPoints_;

	[SerializeField]
	protected Button BtnConfirm_;

	[SerializeField]
	protected RectTransform contentTrans_;

	[HideInInspector]
	public int SelectNumber;

	/// <summary>
	/// Default slot count, used until LoadData sets another.
	/// </summary>
	public int TotalSelectNumber = 7;

	[HideInInspector]
	public List<int> SelectClubIDs;

	[HideInInspector]
	public int needReputationPoints;

	private bool isCup_;

	private int minReputationPoints;

	private float CostConstant = 1f;

	private int teamId_;

	private GetSocietyMatchStatusWrapper wrapper_;

	private List<GuildChoosePlayerItem> guildChoosePlayerItems;

	private bool isExe1;

	private bool isExe;
}
