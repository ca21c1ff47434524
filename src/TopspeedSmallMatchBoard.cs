/*
 * Drives one small-match panel of the topspeed mode. loadData fills club details, stars, reward
 * lists, energy and lineup ability from a TopspeedMatch and the player's saved record, then
 * refreshes the remaining challenge count. The two sweep buttons check attempts, diamonds and
 * energy and ask for confirmation. They then run mopupGame, which calls the server, syncs the
 * result and shows the reward board. startGame checks the same limits before requesting a real
 * match and passing team data to LoadTeamData. Every one of these actions reads speedCount and
 * topspeedMatch_, so loadData has to run before any button is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TopspeedSmallMatchBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text totalAbility_;

	[SerializeField]
	protected Image clubAvatar_;

	[SerializeField]
	protected Text clubName_;

	[SerializeField]
	protected Text clubDescription_;

	[SerializeField]
	protected StarPanel stars_;

	[SerializeField]
	protected Text mopupText_;

	[SerializeField]
	protected Text energy_;

	[SerializeField]
	protected RectTransform outputs1_;

	[SerializeField]
	protected RectTransform outputs2_;

	[SerializeField]
	protected RectTransform outputs3_;

	[SerializeField]
	protected RectTransform cleanOut_;

	[SerializeField]
	protected GameObject GuideFX_;

	[SerializeField]
	protected Image bgImage_;

	[SerializeField]
	protected GameObject MopupObj;

	[SerializeField]
	protected Button mopupButton_;

	[SerializeField]
	protected Button mopupTenButton_;

	[SerializeField]
	protected Text mopupTenText_;

	[SerializeField]
	protected string[] descs;

	[SerializeField]
	protected Text selfTotalAbility_;

	/// <summary>
	/// Match shown by this panel; set by loadData and read by the start and sweep actions.
	/// </summary>
	private TopspeedMatch topspeedMatch_;

	/// <summary>
	/// Player's saved result for this match, or null if none exists; its star count decides whether
	/// sweeping is shown.
	/// </summary>
	private MatchTopspeed matchTopspeed;

	/// <summary>
	/// Remaining attempts, maximum minus used; it can drop below zero, and every check treats that
	/// as none left.
	/// </summary>
	private int speedCount;

	/// <summary>
	/// Set while startGame runs so a second call exits at once; each failing check clears it again
	/// so the player can retry.
	/// </summary>
	private bool isExe;

	/// <summary>
	/// Set while a sweep request is in flight so a repeated confirm does not send a second request.
	/// </summary>
	private bool mopupGameClick;

	private void Start()
	{
		this.mopupButton_.onClick.AddListener(new UnityAction(this.mopupButton_click));
		this.mopupTenButton_.onClick.AddListener(new UnityAction(mopupTenButton_click));
	}

	public void loadData(TopspeedMatch data, Transform parentTran)
	{
		this.cleanOut_.gameObject.SetActive(false);
		this.topspeedMatch_ = data;
		this.totalAbility_.text = this.topspeedMatch_.strength.ToString();
		this.clubAvatar_.overrideSprite = CMM.current.ui.createSprite<TopspeedMatch>(data.badgeId);
		this.clubName_.text = data.name;
		this.clubDescription_.text = data.memo;
		// Finds the player's record whose smallId equals this match id; without one, setStar is
		// not called and the sweep controls are hidden.
		this.matchTopspeed = GM.current.playerClub.matchTopspeed.FirstOrDefault((MatchTopspeed a) => a.smallId == data.id);
		if (this.matchTopspeed != null)
		{
			this.stars_.setStar(this.matchTopspeed.star);
		}
		// Sweeping is offered only after this match has been cleared with at least three stars.
		this.MopupObj.SetActive(this.matchTopspeed != null && this.matchTopspeed.star >= 3);
		this.refreshSpeedCount();
		// Each reward list is emptied before it is refilled so reloading the panel does not stack
		// old items; null entries in a group are skipped.
		UIExtend.CCRemoveAllChildren(this.outputs1_);
		for (int i = 0; i < data.outputGroupId1.groupItems.Length; i++)
		{
			ItemGroupItem itemGroupItem = data.outputGroupId1.groupItems[i];
			if (itemGroupItem != null)
			{
				CMM.current.ui.show<TopspeedSmallMatchBoardItem>(this.outputs1_).loadData(itemGroupItem);
			}
		}
		UIExtend.CCRemoveAllChildren(this.outputs2_);
		for (int i = 0; i < data.outputGroupId2.groupItems.Length; i++)
		{
			ItemGroupItem itemGroupItem2 = data.outputGroupId2.groupItems[i];
			if (itemGroupItem2 != null)
			{
				CMM.current.ui.show<TopspeedSmallMatchBoardItem>(this.outputs2_).loadData(itemGroupItem2);
			}
		}
		UIExtend.CCRemoveAllChildren(this.outputs3_);
		for (int i = 0; i < data.outputGroupId3.groupItems.Length; i++)
		{
			ItemGroupItem itemGroupItem3 = data.outputGroupId3.groupItems[i];
			if (itemGroupItem3 != null)
			{
				CMM.current.ui.show<TopspeedSmallMatchBoardItem>(this.outputs3_).loadData(itemGroupItem3);
			}
		}
		this.energy_.text = data.consumeEnergy.ToString();
		// Player's own ability from lineup 0, shown next to the opponent strength set above.
		this.selfTotalAbility_.text = GM.current.playerClub.getLineupCardsAbillity(0).ToString();
	}

	protected IEnumerator startGame()
	{
		if (this.isExe)
		{
			yield break;
		}
		this.isExe = true;
		if (this.speedCount <= 0)
		{
			CMM.current.ui.showSingletonMessage(l.localize("剩余挑战次数不足！"), 1.5f);
			this.isExe = false;
			yield break;
		}
		GM.current.lastShowBoard = "TopspeedMatchBoard";
		CMM.current.playSoundEffect("Audio/hitButton");
		// Not enough energy plays a warning and opens the energy exchange board instead of
		// starting the match.
		if (this.topspeedMatch_.consumeEnergy > GM.current.playerClub.energy)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			this.isExe = false;
			CMM.current.ui.show<EnergyExchangeBoard>();
			yield break;
		}
		TopspeedMatchWrapper topspeedMatchWrapper = new TopspeedMatchWrapper
		{
			careerSmallId = this.topspeedMatch_.id,
			matchType = 8
		};
		// Waits for the server reply; on an error only the guard is cleared.
		yield return base.StartCoroutine(topspeedMatchWrapper.sync());
		if (topspeedMatchWrapper.hasServerError)
		{
			this.isExe = false;
			yield break;
		}
		// The server result is stored by type, and the opponent team is built from the match
		// entity and its NPC team config.
		GM.current.setDelivery<TopspeedMatchWrapper>(topspeedMatchWrapper);
		TopspeedMatch topspeedMatch = CCEntityFactory.create<TopspeedMatch>(this.topspeedMatch_.id);
		NPCTeamTopSpeed npcteamTopSpeed = CCEntityFactory.create<NPCTeamTopSpeed>(this.topspeedMatch_.npcTeamId);
		TeamDataInfo teamDataInfo = new TeamDataInfo();
		teamDataInfo.clubName = topspeedMatch.name;
		teamDataInfo.badgeId = topspeedMatch.badgeId;
		teamDataInfo.borderId = 1;
		teamDataInfo.jerseyId = npcteamTopSpeed.jerseyId;
		teamDataInfo.coachId = npcteamTopSpeed.coachId;
		teamDataInfo.matchType = MatchType.Topspeed;
		teamDataInfo.cards = null;
		teamDataInfo.lineup = npcteamTopSpeed;
		base.StartCoroutine(this.LoadTeamData(teamDataInfo));
		GM.current.playerClub.flagOfEnterGame = true;
		yield break;
	}

	private void mopupButton_click()
	{
		// Checks run in the order attempts, diamonds, energy; only an energy shortage opens the
		// exchange board instead of showing a message.
		if (this.speedCount <= 0)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("剩余挑战次数不足！"), 1.5f);
			return;
		}
		if (this.topspeedMatch_.sweepCost > GM.current.playerClub.diamond)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("钻石不足！"), 1.5f);
			return;
		}
		if (this.topspeedMatch_.consumeEnergy > GM.current.playerClub.energy)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.show<EnergyExchangeBoard>();
			return;
		}
		// The configured text stores line breaks as a backslash followed by n, so these become
		// real newlines before the cost is formatted in.
		string text = string.Format(this.descs[0].Replace("\\n", "\n"), this.topspeedMatch_.sweepCost);
		CMM.current.playSoundEffect("Audio/hitButton");
		ControllableConfirmBoard controllableConfirmBoard = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(text), "");
		controllableConfirmBoard.OnConfirm = delegate()
		{
			base.StartCoroutine(this.mopupGame(controllableConfirmBoard, 1));
		};
	}

	private void mopupTenButton_click()
	{
		if (this.speedCount <= 0)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("剩余挑战次数不足！"), 1.5f);
			return;
		}
		// This button sweeps every remaining attempt at once, so diamond and energy costs are
		// multiplied by speedCount; a cost of 10 with 3 attempts left needs 30 diamonds.
		if (this.topspeedMatch_.sweepCost * this.speedCount > GM.current.playerClub.diamond)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("钻石不足！"), 1.5f);
			return;
		}
		if (this.topspeedMatch_.consumeEnergy * this.speedCount > GM.current.playerClub.energy)
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.show<EnergyExchangeBoard>();
			return;
		}
		string text = string.Format(this.descs[0].Replace("\\n", "\n"), this.topspeedMatch_.sweepCost * this.speedCount);
		CMM.current.playSoundEffect("Audio/hitButton");
		ControllableConfirmBoard controllableConfirmBoard = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(text), "");
		controllableConfirmBoard.OnConfirm = delegate()
		{
			// speedCount is read when the player confirms, not when the button was pressed.
			base.StartCoroutine(this.mopupGame(controllableConfirmBoard, this.speedCount));
		};
	}

	protected IEnumerator mopupGame(ControllableConfirmBoard board, int sweepCount)
	{
		if (this.mopupGameClick)
		{
			yield break;
		}
		this.mopupGameClick = true;
		// Exp, level, energy and money are captured before the request so the reward board
		// receives the values from before the sweep.
		int currentExp = GM.current.playerClub.exp;
		int currentLevel = GM.current.playerClub.level;
		int oldEnergy = GM.current.playerClub.energy;
		int oldgold = GM.current.playerClub.money;
		SweepTopSpeedMatchWrapper sweepTopSpeedMatchWrapper = new SweepTopSpeedMatchWrapper();
		sweepTopSpeedMatchWrapper.sweepCount = sweepCount;
		sweepTopSpeedMatchWrapper.matchSmallId = this.topspeedMatch_.id;
		yield return base.StartCoroutine(sweepTopSpeedMatchWrapper.sync());
		// On an error the confirm board closes and the guard is released so another sweep can be
		// tried.
		if (sweepTopSpeedMatchWrapper.hasServerError)
		{
			this.mopupGameClick = false;
			UIExtend.CCClose(board.gameObject.transform, true);
			yield break;
		}
		sweepTopSpeedMatchWrapper.syncToMemory();
		// Runs after syncToMemory so the count reflects whatever the sync changed.
		this.refreshSpeedCount();
		// The reward board opens only when the reply carries sweep groups.
		if (sweepTopSpeedMatchWrapper.sweepGroupArr != null)
		{
			SweepReward sweepReward = CMM.current.ui.show<SweepReward>();
			sweepReward.consumeEnergy(this.topspeedMatch_.consumeEnergy);
			sweepReward.loadTopSpeedAwardsData(sweepTopSpeedMatchWrapper, currentLevel, currentExp, oldEnergy, oldgold);
		}
		// One frame passes before the guard is released and the confirm board is closed.
		yield return new WaitForEndOfFrame();
		this.mopupGameClick = false;
		UIExtend.CCClose(board.gameObject.transform, true);
		yield break;
	}

	private void refreshSpeedCount()
	{
		// With a maximum of 5 and 3 used this leaves 2; with 6 used it is -1, and the label shows
		// 0.
		this.speedCount = GM.current.playerClub.maxTopSpeedCount - GM.current.playerClub.topspeedOpenTimes;
		this.mopupTenText_.text = string.Format("扫荡\n{0}次", (this.speedCount > 0) ? this.speedCount : 0);
	}
}
