/*
 * Drives the lineup screen's tactic and formation panel: it shows the lineup's total ability with
 * an up or down indicator, opens the placement, skill, tactics, formation, strategy and
 * tactics-card boards, and runs the one-key auto lineup. Start waits for the club and UI, then
 * IEreload finds the parent PRIVORALineupBoard, which most other methods use, and sets the first
 * ability baseline through OnCardPositionChanged. The one-key algorithm fills PositionCardIdList
 * and rightCardList in four passes. haveOneKeyCard runs it only to decide whether the button
 * effect shows, while IEOneKeyButton applies the result, swapping armor through IEchangeAllArmor
 * and reloading the board. Guide flags live in PRIVORAGlobalVariable and are saved per account by
 * UpdateLineupDiskData.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATacticAndFormationArea : PRIVORABaseLeftAnimationBehaviour
{
	/// <summary>
	/// Found in IEreload by searching up the transform hierarchy, so methods that read it need that
	/// coroutine to have run first.
	/// </summary>
	private PRIVORALineupBoard lineupBoard_;

	[SerializeField]
	protected Text totalAbility_;

	[SerializeField]
	protected Text totalAbilityMoQi_;

	[SerializeField]
	protected Text memoMoQiText_;

	[SerializeField]
	protected Text formation_;

	[SerializeField]
	protected Image abilityChangeImage_;

	[SerializeField]
	protected Sprite upSprite_;

	[SerializeField]
	protected Sprite downSprite_;

	[SerializeField]
	protected Button placementBallersButton_;

	[SerializeField]
	protected GameObject placementBallersRedPoint_;

	[SerializeField]
	protected Button skillSettingButton_;

	[SerializeField]
	protected GameObject skillSettingRedPoint_;

	[SerializeField]
	protected Button tacticsButton_;

	[SerializeField]
	protected GameObject tacticsRedPoint_;

	[SerializeField]
	private Button changeFormationButton_;

	[SerializeField]
	protected GameObject changeFormationRedPoint_;

	[SerializeField]
	protected Button oneKeyButton_;

	[SerializeField]
	protected GameObject oneKeyButtonFx_;

	[SerializeField]
	private GameObject oneKeyPointObj;

	[SerializeField]
	protected Button btnStrategy_;

	[SerializeField]
	protected GameObject btnStrategyFx_;

	[SerializeField]
	protected Button btnTacticsCard_;

	/// <summary>
	/// Lineup data taken from the board in IEreload; OnTacticsCardClick reads its
	/// newTacticsAttackId.
	/// </summary>
	private PRIVORALineup lineup_;

	/// <summary>
	/// Resting position of the ability arrow, saved before any animation so the bounce always
	/// starts from the same point.
	/// </summary>
	private Vector3 startPos_;

	/// <summary>
	/// Last computed total ability; 0 means there is no baseline yet, so the next change shows no
	/// arrow, sound or tip.
	/// </summary>
	private int oldAbility_;

	/// <summary>
	/// Set by reload(true); the next OnCardPositionChanged then resets the baseline and skips the
	/// save.
	/// </summary>
	private bool flagOfRefresh;

	private PRIVORALineupMatchType lineupMatchType_;

	/// <summary>
	/// Working id list for the one-key algorithm; entry e holds slot positions.Length-1-e until the
	/// final Reverse, and -99 marks an unfilled slot.
	/// </summary>
	private System.Collections.Generic.List<int> PositionCardIdList = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Cards picked so far; getCardHighest reads it for mutuallyId clashes, and getPrepCards
	/// receives it.
	/// </summary>
	private System.Collections.Generic.List<PRIVORACard> rightCardList = new System.Collections.Generic.List<PRIVORACard>();

	/// <summary>
	/// Ids in the computed lineup that are not among the current starters; OldCardIdList holds the
	/// reverse set, and both are sent to IEchangeAllArmor.
	/// </summary>
	private System.Collections.Generic.List<int> NewCardIdList = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<PRIVORACard> NewCardList = new System.Collections.Generic.List<PRIVORACard>();

	private System.Collections.Generic.List<int> OldCardIdList = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<PRIVORACard> OldCardList = new System.Collections.Generic.List<PRIVORACard>();

	/// <summary>
	/// Written by IEchangeAllArmor and read by IEOneKeyButton after the yield, because a coroutine
	/// cannot return a value.
	/// </summary>
	private bool changeSuccess;

	/// <summary>
	/// Blocks a second one-key run while one is in progress; every exit path of IEOneKeyButton
	/// clears it.
	/// </summary>
	private bool isClick;

	private PRIVORAOneKeyMaskBoard oneKeyMaskBoard;

	private void Awake()
	{
		// In debug state the strategy button is hidden, and showBtnStrategyFx leaves its effect
		// alone.
		if (CMM.current.getDebugState())
		{
			btnStrategy_.gameObject.SetActive(false);
		}
		placementBallersButton_.onClick.AddListener(placementBallersClick);
		skillSettingButton_.onClick.AddListener(skillSettingButton_click);
		tacticsButton_.onClick.AddListener(tacticsButton_click);
		oneKeyButton_.onClick.AddListener(oneKeyButton_click);
		changeFormationButton_.onClick.AddListener(changeFormation);
		btnStrategy_.onClick.AddListener(OnStrategyClick);
		btnTacticsCard_.onClick.AddListener(OnTacticsCardClick);
	}

	private IEnumerator Start()
	{
		// The club and UI manager may not exist on the first frames, and reload, red points and
		// the effect all read them.
		while (DFCGM.current.PRIVORAPlayerClub == null || CMM.current.ui == null)
		{
			yield return new WaitForEndOfFrame();
		}
		flagOfRefresh = false;
		yield return StartCoroutine(IEreload());
		loadRedPoint();
		showOneKeyFx();
	}

	public void OnInit()
	{
		reload();
		loadRedPoint();
		showOneKeyFx();
	}

	public void OnRelease()
	{
	}

	private void loadRedPoint()
	{
		// One-key fill is not offered in double-row matches. The three red points switched off
		// here are never turned back on in this class.
		oneKeyButton_.gameObject.SetActive(!DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch());
		placementBallersRedPoint_.SetActive(false);
		skillSettingRedPoint_.SetActive(false);
		tacticsRedPoint_.SetActive(false);
		// The formation red point needs the pending notify flag, a Practice match and a qualify
		// score of at least 200, the same score changeFormation requires.
		bool active = PRIVORAGlobalVariable.notifyLineupFormation && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice && DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre >= 200;
		changeFormationRedPoint_.SetActive(active);
		oneKeyPointObj.SetActive(PRIVORAGlobalVariable.notifyLineupOnKey && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice);
	}

	/// <summary>
	/// Passing true makes the next ability computation a silent baseline reset, with no animation
	/// and no SaveToServer.
	/// </summary>
	public void reload(bool isRefresh = false)
	{
		flagOfRefresh = isRefresh;
		StartCoroutine(IEreload());
	}

	private IEnumerator IEreload()
	{
		// Waits a frame, likely so the board's children exist, then waits about 0.04 s of unscaled
		// time before reading card items.
		yield return new WaitForEndOfFrame();
		lineupBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(base.transform);
		lineup_ = lineupBoard_.getLineupData();
		lineupMatchType_ = lineupBoard_.getLineupMatchType();
		// isShow_ is not declared in this class and is set as soon as the board is found.
		isShow_ = true;
		startPos_ = abilityChangeImage_.transform.localPosition;
		abilityChangeImage_.gameObject.SetActive(false);
		float curTime = 0f;
		while (curTime <= 0.04f)
		{
			curTime += Time.unscaledDeltaTime;
			yield return new WaitForEndOfFrame();
		}
		// The argument is not read by OnCardPositionChanged; this call only recomputes the total
		// from the current card items.
		OnCardPositionChanged(5);
		showBtnStrategyFx();
		// Outside debug, after a lost battle with the soft guide on, the strategy board pops up
		// once unless the saved per-account data has a nonzero strategyPop.
		if (!CMM.current.getDebugState() && !DFCGM.current.PRIVORAPlayerClub.lastBattleWin && DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
		{
			PRIVORALineUpOtherData privoRaLineUpOtherData = PRIVORADiskDataFactory.createFromDisk<PRIVORALineUpOtherData>($"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_PRIVORALineUpOtherData");
			if (privoRaLineUpOtherData == null || privoRaLineUpOtherData.strategyPop == 0)
			{
				CMM.current.ui.show<PRIVORALineupBtnStrategyBoard>("Prefabs/UI/Lineup/", lineupBoard_.transform).SetLineupBoard(lineupBoard_);
				btnStrategyFx_.SetActive(false);
				// Setting lastBattleWin stops showBtnStrategyFx from lighting the effect again for
				// this loss.
				DFCGM.current.PRIVORAPlayerClub.lastBattleWin = true;
			}
		}
	}

	private int getLineupCardsAbillity(PRIVORACard[] cards)
	{
		// Each card's ability comes from its formation slot index, and the sum is scaled by 7; for
		// example abilities 10 and 20 give (10+20)*7 = 210.
		return cards.Select((PRIVORACard a, int i) => a.getAbilityValueByFormation(lineup_.formation, i)).Sum() * 7;
	}

	public void OnCardPositionChanged(int index)
	{
		// Items are read in hierarchy order, and that order is the slot index passed to
		// getAbilityValueByFormation.
		PRIVORACardItem[] cardItems = lineupBoard_.lineupArea.GetComponentsInChildren<PRIVORACardItem>();
		foreach (PRIVORACardItem privoRaCardItem in cardItems)
		{
			privoRaCardItem.resetAbilityValue();
		}
		PRIVORACard[] cards = cardItems.Select((PRIVORACardItem a) => a.getBagCard()).ToArray();
		int ability = 0;
		ability = getLineupCardsAbillity(cards);
		totalAbility_.text = ability.ToString();
		// Refresh path: the baseline drops to 0, the board enters loading and server-back state,
		// and the method returns before saving, so the next call only sets a new baseline.
		if (flagOfRefresh)
		{
			oldAbility_ = 0;
			flagOfRefresh = false;
			lineupBoard_.privoRaLineupBoardTop_.SetLoadingState(value: true);
			lineupBoard_.SetServerBackState(value: true);
			return;
		}
		if (oldAbility_ != 0)
		{
			if (ability > oldAbility_)
			{
				CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");
				abilityChangeImage_.sprite = upSprite_;
				abilityChangeImage_.gameObject.SetActive(value: true);
				abilityChangeImage_.transform.stopAllAction();
				abilityChangeImage_.transform.PRIVORASetAllAlpha(1f);
				// Up arrow: it starts 5 units below rest, glides to 5 above in 0.2 s and snaps
				// back, ten times (2 s), while a parallel action waits 2 s, fades over 0.1 s and
				// hides it.
				Vector3 one = startPos_ - Vector3.up * 5f;
				abilityChangeImage_.transform.runAction(new CCSequence(new CCRepeat(new CCSequence(new CCMoveTo(one + Vector3.up * 10f, 0.2f), new CCMoveTo(one, 0f)), 10)));
				abilityChangeImage_.transform.runAction(new CCSequence(new CCDelayTime(2f), new CCFadeTo(0f, 0.1f), new CCCallFunc(delegate
				{
					abilityChangeImage_.gameObject.SetActive(value: false);
				})));
			}
			else if (ability < oldAbility_)
			{
				CMM.current.playSoundEffect("Audio/lineupAbilityDown");
				abilityChangeImage_.sprite = downSprite_;
				abilityChangeImage_.gameObject.SetActive(value: true);
				abilityChangeImage_.transform.stopAllAction();
				abilityChangeImage_.transform.PRIVORASetAllAlpha(1f);
				// Down arrow mirrors the up case: it starts 5 units above rest and glides 10 units
				// down each cycle.
				Vector3 one2 = startPos_ + Vector3.up * 5f;
				abilityChangeImage_.transform.runAction(new CCSequence(new CCRepeat(new CCSequence(new CCMoveTo(one2 - Vector3.up * 10f, 0.2f), new CCMoveTo(one2, 0f)), 10)));
				abilityChangeImage_.transform.runAction(new CCSequence(new CCDelayTime(2f), new CCFadeTo(0f, 0.1f), new CCCallFunc(delegate
				{
					abilityChangeImage_.gameObject.SetActive(value: false);
				})));
			}
			if (ability != oldAbility_)
			{
				// Counts the label from the old to the new value; with equal values the label
				// already shows the total.
				PRIVORAAnimationExtend.DFCstartProgressAnimation(totalAbility_, oldAbility_, ability, 10, 0.05f);
			}
			lineupBoard_.lineupTip.show(oldAbility_, ability);
		}
		// Becomes the baseline for the next change; the lineup is saved on every non-refresh call,
		// even when the total is unchanged.
		oldAbility_ = ability;
		lineupBoard_.SaveToServer();
	}

	/// <summary>
	/// Returns the last total, which is 0 until the first OnCardPositionChanged after a refresh.
	/// </summary>
	public int getAbilityValue()
	{
		return oldAbility_;
	}

	public void placementBallersClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORAPlacementBallersBoard>("Prefabs/UI/Lineup/", base.transform.parent.parent);
	}

	private void skillSettingButton_click()
	{
		// The level-30 gate applies only when toServer() is true; otherwise the board opens at any
		// level.
		if (DFCGM.current.PRIVORAPlayerClub.level < 30 && DFCGM.current.PRIVORAPlayerClub.toServer())
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("30级开放技能设定功能"), 1.5f);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			CMM.current.ui.show<PRIVORASkillSettingBoard>("Prefabs/UI/Lineup/", base.transform.parent.parent);
		}
	}

	private void tacticsButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORATacticsSettingBorad>("Prefabs/UI/Lineup/", base.transform.parent.parent);
	}

	private void changeFormation()
	{
		// A qualify score under 200 blocks formation change with a message and opens nothing.
		if (DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre < 200)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("C级联赛开放阵型选择功能"), 1.5f);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.showPRIVORAScale<PRIVORAChangeFormationBoard>("Prefabs/UI/Lineup/", base.transform.parent.parent).boardParentChangeFormation_ = base.transform;
		// First visit in a Practice match: the flag is cleared and saved, the red point is
		// recomputed (now off) and guide speech 10202 plays.
		if (PRIVORAGlobalVariable.notifyLineupFormation && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice)
		{
			PRIVORAGlobalVariable.notifyLineupFormation = false;
			UpdateLineupDiskData();
			bool active = PRIVORAGlobalVariable.notifyLineupFormation && DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre >= 200;
			changeFormationRedPoint_.SetActive(active);
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[1] { 10202 });
		}
	}

	private void OnStrategyClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		btnStrategyFx_.SetActive(value: false);
		CMM.current.ui.show<PRIVORALineupStrategyBoard>("Prefabs/UI/Lineup/", lineupBoard_.transform);
	}

	private void OnTacticsCardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORATacticsCardRecommendBoard>("Prefabs/UI/Lineup/", lineupBoard_.transform).LoadData(lineup_.newTacticsAttackId);
	}

	/// <summary>
	/// The effect shows only when the buy notification is cleared, a one-key fill would change the
	/// lineup, weak guidance is on and the club qualifies. haveOneKeyCard runs first in the
	/// &amp;&amp; chain, so its list updates and possible lineup refresh happen even when later
	/// checks fail.
	/// </summary>
	public bool showOneKeyFx()
	{
		if (PRIVORAGlobalVariable.notifyBuyLineupOnKey)
		{
			oneKeyButtonFx_.SetActive(value: false);
		}
		else
		{
			if (haveOneKeyCard() && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify())
			{
				oneKeyButtonFx_.SetActive(value: true);
			}
			else
			{
				oneKeyButtonFx_.SetActive(value: false);
			}
		}
		return oneKeyButtonFx_.activeSelf;
	}

	/// <summary>
	/// Runs the same four-pass fill as IEOneKeyButton without applying it and returns true only
	/// when the result differs from the current starting ids. It refills the shared lists and may
	/// refresh the board from its local starting ids.
	/// </summary>
	private bool haveOneKeyCard()
	{
		PRIVORAFormation formation = lineupBoard_.getLineupData().formation;
		PositionCardIdList.Clear();
		rightCardList.Clear();
		if (lineupBoard_.checkLineupHasLocalCardStartingIds())
		{
			lineupBoard_.refreshLineupByLocalCardStartIds();
		}
		PRIVORACard[] lineupCards = lineupBoard_.getCards();
		// In Tower matches only cards with useFlag 1 enter the first pass; the later passes draw
		// from getPrepCards over all board cards.
		PRIVORACard[] usableCards = ((DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Tower) ? lineupCards : lineupCards.Where((PRIVORACard a) => a.useFlag == 1).ToArray());
		// Pass 1: slots are visited from last to first, each taking the best fitting card not yet
		// picked, or -99 when none fits.
		for (int slot = formation.positions.Length - 1; slot >= 0; slot--)
		{
			PRIVORACardPostion cardPosition = formation.positions[slot].cardPosition;
			int[] cardIds = formation.positions[slot].cardIds;
			PRIVORACard cardHighest = getCardHighest(usableCards, PositionCardIdList.ToArray(), cardPosition, cardIds, formation, slot);
			if (cardHighest != null)
			{
				PositionCardIdList.Add(cardHighest.id);
				rightCardList.Add(cardHighest);
			}
			else
			{
				PositionCardIdList.Add(-99);
			}
		}
		// formationSlot counts up while entryIndex counts down, so formationSlot is the formation slot for list entry
		// entryIndex.
		int formationSlot = -1;
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			formationSlot++;
			if (PositionCardIdList[entryIndex] != -99)
			{
				continue;
			}
			// Pass 2, for each empty slot: a picked card that can also play this slot moves here
			// if some card from getPrepCards can play the slot it leaves. For example, if the GK
			// slot is empty and the card in a CB slot lists GK among its three positions, a prep
			// card that plays CB takes that slot and the card moves to GK.
			PRIVORACard[] prepCards = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray());
			PRIVORACardPostion cardPosition2 = formation.positions[formationSlot].cardPosition;
			for (int i = 0; i < rightCardList.Count; i++)
			{
				PRIVORACard chosen = rightCardList[i];
				bool swapped = false;
				if (chosen.footballerPosition1 == cardPosition2 || chosen.footballerPosition2 == cardPosition2 || chosen.footballerPosition3 == cardPosition2)
				{
					int oldEntry = -1;
					for (int j = 0; j < PositionCardIdList.Count; j++)
					{
						int cardId = PositionCardIdList[j];
						if (chosen.id == cardId)
						{
							oldEntry = j;
							break;
						}
					}
					if (oldEntry != -1)
					{
						// Turns the list entry back into a formation slot; with 11 slots, entry 3
						// is slot 7.
						PRIVORACardPostion cardPosition3 = formation.positions[formation.positions.Length - 1 - oldEntry].cardPosition;
						for (int k = 0; k < prepCards.Length; k++)
						{
							PRIVORACard prep = prepCards[k];
							if (prep.footballerPosition1 == cardPosition3 || prep.footballerPosition2 == cardPosition3 || prep.footballerPosition3 == cardPosition3)
							{
								PositionCardIdList[oldEntry] = prep.id;
								PositionCardIdList[entryIndex] = chosen.id;
								rightCardList.Add(prep);
								swapped = true;
								break;
							}
						}
					}
				}
				// Only the first successful swap fills a slot; prepCards is rebuilt for the next
				// empty entry.
				if (swapped)
				{
					break;
				}
			}
		}
		// Pass 3: each remaining empty slot takes the highest-ability card whose primary position
		// is in the same GetMini group. SetNearCard gets a new id snapshot each time, so two slots
		// cannot take the same card.
		PRIVORACard[] prepCards2 = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray());
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			if (PositionCardIdList[entryIndex] == -99)
			{
				SetNearCard(prepCards2, PositionCardIdList.ToArray(), formation.positions[formation.positions.Length - 1 - entryIndex].cardPosition, entryIndex);
			}
		}
		// Pass 4: any slot still empty takes a random card; Random.Range with ints excludes its
		// maximum, and the pool is rebuilt each time so picked cards drop out.
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			PRIVORACard[] freeCards = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray()).ToArray();
			if (PositionCardIdList[entryIndex] == -99)
			{
				PRIVORACard randomCard = freeCards[UnityEngine.Random.Range(0, freeCards.Length)];
				PositionCardIdList[entryIndex] = randomCard.id;
				rightCardList.Add(randomCard);
			}
		}
		// Reversing puts the list in formation slot order so it can be compared with
		// generateCardStartingIds.
		PositionCardIdList.Reverse();
		if (lineupBoard_.generateCardStartingIds().SequenceEqual(PositionCardIdList))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The mask board is shown before the coroutine starts, and isOneKeyExe stays true on the club
	/// until the coroutine finishes.
	/// </summary>
	public void oneKeyButton_click()
	{
		if (!isClick)
		{
			isClick = true;
			DFCGM.current.PRIVORAPlayerClub.isOneKeyExe = true;
			oneKeyMaskBoard = CMM.current.ui.show<PRIVORAOneKeyMaskBoard>("Prefabs/Common/");
			StartCoroutine(IEOneKeyButton());
		}
	}

	/// <summary>
	/// Builds the new lineup with the same four passes as haveOneKeyCard, then applies it: armor
	/// swap for changed cards, new starting ids, board reload, captain skill and fetter refresh,
	/// and guide flag cleanup.
	/// </summary>
	private IEnumerator IEOneKeyButton()
	{
		PRIVORALineup privoRaLineup = lineupBoard_.getLineupData();
		PRIVORAFormation formation = privoRaLineup.formation;
		PositionCardIdList.Clear();
		rightCardList.Clear();
		if (lineupBoard_.checkLineupHasLocalCardStartingIds())
		{
			lineupBoard_.refreshLineupByLocalCardStartIds();
		}
		PRIVORACard[] cards = lineupBoard_.getCards();
		PRIVORACard[] usableCards = ((DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Tower) ? cards : cards.Where((PRIVORACard a) => a.useFlag == 1).ToArray());
		for (int slot = formation.positions.Length - 1; slot >= 0; slot--)
		{
			PRIVORACardPostion cardPosition = formation.positions[slot].cardPosition;
			int[] cardIds = formation.positions[slot].cardIds;
			PRIVORACard cardHighest = getCardHighest(usableCards, PositionCardIdList.ToArray(), cardPosition, cardIds, formation, slot);
			if (cardHighest != null)
			{
				PositionCardIdList.Add(cardHighest.id);
				rightCardList.Add(cardHighest);
			}
			else
			{
				PositionCardIdList.Add(-99);
			}
		}
		// Counts up while entryIndex counts down, so it is the formation slot of that entry.
		int index = -1;
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			index++;
			if (PositionCardIdList[entryIndex] != -99)
			{
				continue;
			}
			PRIVORACard[] prepCards = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray());
			PRIVORACardPostion cardPosition2 = formation.positions[index].cardPosition;
			for (int i = 0; i < rightCardList.Count; i++)
			{
				PRIVORACard chosen = rightCardList[i];
				bool swapped = false;
				if (chosen.footballerPosition1 == cardPosition2 || chosen.footballerPosition2 == cardPosition2 || chosen.footballerPosition3 == cardPosition2)
				{
					int oldEntry = -1;
					for (int j = 0; j < PositionCardIdList.Count; j++)
					{
						int cardId = PositionCardIdList[j];
						if (chosen.id == cardId)
						{
							oldEntry = j;
							break;
						}
					}
					if (oldEntry != -1)
					{
						PRIVORACardPostion cardPosition3 = formation.positions[formation.positions.Length - 1 - oldEntry].cardPosition;
						for (int k = 0; k < prepCards.Length; k++)
						{
							PRIVORACard prep = prepCards[k];
							if (prep.footballerPosition1 == cardPosition3 || prep.footballerPosition2 == cardPosition3 || prep.footballerPosition3 == cardPosition3)
							{
								PositionCardIdList[oldEntry] = prep.id;
								PositionCardIdList[entryIndex] = chosen.id;
								rightCardList.Add(prep);
								swapped = true;
								break;
							}
						}
					}
				}
				if (swapped)
				{
					break;
				}
			}
		}
		PRIVORACard[] prepCards2 = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray());
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			if (PositionCardIdList[entryIndex] == -99)
			{
				SetNearCard(prepCards2, PositionCardIdList.ToArray(), formation.positions[formation.positions.Length - 1 - entryIndex].cardPosition, entryIndex);
			}
		}
		for (int entryIndex = PositionCardIdList.Count - 1; entryIndex >= 0; entryIndex--)
		{
			PRIVORACard[] freeCards = DFCGM.current.PRIVORAPlayerClub.getPrepCards(lineupBoard_.getCards(), rightCardList.ToArray()).ToArray();
			if (PositionCardIdList[entryIndex] == -99)
			{
				PRIVORACard randomCard = freeCards[UnityEngine.Random.Range(0, freeCards.Length)];
				PositionCardIdList[entryIndex] = randomCard.id;
				rightCardList.Add(randomCard);
			}
		}
		PositionCardIdList.Reverse();
		int[] cardStartingIds = lineupBoard_.generateCardStartingIds();
		// No change: a message shows and the flags clear so the button can be used again.
		if (cardStartingIds.SequenceEqual(PositionCardIdList))
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可上阵的球员"), 1.5f);
			DFCGM.current.PRIVORAPlayerClub.isOneKeyExe = false;
			isClick = false;
		}
		else
		{
			oneKeyMaskBoard.showText();
			NewCardIdList.Clear();
			OldCardIdList.Clear();
			NewCardList.Clear();
			OldCardList.Clear();
			// FirstOrDefault runs at once, so the lambda reads the current value of i even though
			// i is declared outside the loop.
			int i = 0;
			for (int idCount = PositionCardIdList.Count; i < idCount; i++)
			{
				if (System.Array.IndexOf(cardStartingIds, PositionCardIdList[i]) == -1)
				{
					NewCardIdList.Add(PositionCardIdList[i]);
					PRIVORACard newCard = rightCardList.FirstOrDefault((PRIVORACard a) => a.id == PositionCardIdList[i]);
					if (newCard != null)
					{
						NewCardList.Add(newCard);
					}
				}
			}
			// OldCardIdList collects current starters missing from the new list; their card
			// objects come from generateStartingCards.
			PRIVORACard[] privoRaCards = lineupBoard_.generateStartingCards();
			int i2 = 0;
			for (int startingCount = cardStartingIds.Length; i2 < startingCount; i2++)
			{
				if (!PositionCardIdList.Contains(cardStartingIds[i2]))
				{
					OldCardIdList.Add(cardStartingIds[i2]);
					PRIVORACard oldCard = privoRaCards.FirstOrDefault((PRIVORACard a) => a.id == cardStartingIds[i2]);
					if (oldCard != null)
					{
						OldCardList.Add(oldCard);
					}
				}
			}
			// The server and armor swap run only when at least one new card enters; a pure reorder
			// goes straight to the local update.
			if (NewCardIdList.Count > 0)
			{
				yield return StartCoroutine(IEchangeAllArmor(NewCardIdList.ToArray(), OldCardIdList.ToArray(), NewCardList.ToArray(), OldCardList.ToArray()));
				// A failed or skipped swap leaves the lineup as it was and ends the coroutine
				// after clearing the flags.
				if (!changeSuccess)
				{
					DFCGM.current.PRIVORAPlayerClub.isOneKeyExe = false;
					isClick = false;
					yield break;
				}
				lineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);
			}
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
			privoRaLineup.cardStartingIds = PositionCardIdList.ToArray();
			// Every board card loses its new mark before the board reloads.
			for (int j = 0; j < cards.Length; j++)
			{
				cards[j].isNew = 0;
			}
			lineupBoard_.loadData(privoRaLineup, cards, lineupMatchType_);
			lineupBoard_.refreshCaptainSkill(true);
			DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, lineupBoard_.generateCardStartingIds(), lineupBoard_.getCards(), DFCGM.current.PRIVORAPlayerClub.fetterOpen);
			lineupBoard_.UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
			lineupBoard_.privoRaLineupBoardTop_.setBtnActive(false);
			// First one-key use in a Practice match clears and saves the notify flag, hides the
			// red point and plays guide speeches 10200 and 10201.
			if (PRIVORAGlobalVariable.notifyLineupOnKey && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice)
			{
				PRIVORAGlobalVariable.notifyLineupOnKey = false;
				UpdateLineupDiskData();
				oneKeyPointObj.gameObject.SetActive(value: false);
				CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[2] { 10200, 10201 });
			}
			if (PRIVORAGlobalVariable.notifyBuyLineupOnKey && (DFCGM.current.PRIVORAPlayerClub.guide10206 || DFCGM.current.PRIVORAPlayerClub.passGuide(10206)))
			{
				PRIVORAGlobalVariable.notifyBuyLineupOnKey = false;
				UpdateLineupDiskData();
				PRIVORAGuideQualify_10206 componentInChildren = CMM.current.ui.transform.GetComponentInChildren<PRIVORAGuideQualify_10206>();
				if (componentInChildren)
				{
					UIDFCExtend.PRIVORAClose(componentInChildren.transform, true);
				}
			}
			// Closes the 10206 guide panel even when the buy notification flag was already clear.
			PRIVORAGuideQualify_10206 componentInChildren2 = CMM.current.ui.transform.GetComponentInChildren<PRIVORAGuideQualify_10206>();
			if (componentInChildren2)
			{
				UIDFCExtend.PRIVORAClose(componentInChildren2.transform, true);
			}
			DFCGM.current.PRIVORAPlayerClub.isOneKeyExe = false;
			isClick = false;
		}
	}

	public void showBtnStrategyFx()
	{
		if (!CMM.current.getDebugState())
		{
			btnStrategyFx_.SetActive(!DFCGM.current.PRIVORAPlayerClub.lastBattleWin && DFCGM.current.showFunctionWeakGuidance);
		}
	}

	/// <summary>
	/// Sets changeSuccess to true only on success. When toServer() is true it first checks the
	/// 1-up-2-down state, then syncs the change; a server error or a nonzero isResult stops before
	/// any armor is moved. Old and new cards are paired by index, so oldCards must be at least as
	/// long as newCards.
	/// </summary>
	private IEnumerator IEchangeAllArmor(int[] newCardId, int[] oldCardId, PRIVORACard[] newCards, PRIVORACard[] oldCards)
	{
		changeSuccess = false;
		if (DFCGM.current.PRIVORAPlayerClub.toServer())
		{
			// If this check passes, the club's pending-save flags reset and the board falls back
			// to its local starting ids, with changeSuccess still false.
			if (lineupBoard_.checkCardStateFor1up2down(newCardId, oldCardId))
			{
				DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
				DFCGM.current.PRIVORAPlayerClub.isWaitingLinupDataSaveToServer = false;
				lineupBoard_.refreshLineupByLocalCardStartIds();
				yield break;
			}
			// The loading state is turned off before the request, and a server error turns it back
			// on.
			lineupBoard_.privoRaLineupBoardTop_.SetLoadingState(value: false);
			PRIVORAChangeArmorWrapper changeArmorWrapper = new PRIVORAChangeArmorWrapper();
			changeArmorWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
			changeArmorWrapper.isTeamMateLineup = (DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup ? 1 : 0);
			changeArmorWrapper.cardId1 = newCardId;
			changeArmorWrapper.cardId2 = oldCardId;
			yield return StartCoroutine(changeArmorWrapper.sync());
			if (changeArmorWrapper.hasServerError)
			{
				lineupBoard_.privoRaLineupBoardTop_.SetLoadingState(value: true);
				yield break;
			}
			changeArmorWrapper.syncToMemory();
			if (changeArmorWrapper.isResult != 0)
			{
				lineupBoard_.GetSyncCards();
				yield break;
			}
		}
		// In a teammate lineup no armor moves locally; the server sync alone counts as success.
		if (!DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup)
		{
			for (int i = 0; i < newCards.Length; i++)
			{
				DFCGM.current.PRIVORAPlayerClub.changeAllArmor(oldCards[i], newCards[i]);
				DFCGM.current.PRIVORAPlayerClub.uninstallAllArmor(oldCards[i]);
			}
		}
		changeSuccess = true;
	}

	/// <summary>
	/// Returns the board's cards with one entry per id, sorted by PRIVORACardOrderComparer;
	/// Dictionary.Add throws if two cards share an id.
	/// </summary>
	public PRIVORACard[] getAllpCards()
	{
		PRIVORACard[] cards = lineupBoard_.getCards();
		System.Collections.Generic.Dictionary<int, PRIVORACard> cardsById = new System.Collections.Generic.Dictionary<int, PRIVORACard>();
		for (int i = 0; i < cards.Length; i++)
		{
			PRIVORACard card = cards[i];
			cardsById.Add(card.id, card);
		}
		PRIVORACard[] sorted = cardsById.Values.ToArray();
		System.Array.Sort(sorted, new PRIVORACardOrderComparer());
		return sorted;
	}

	/// <summary>
	/// Writes into PositionCardIdList[index], not into its return value: it picks the
	/// highest-ability card whose first position falls in the slot's GetMini group and whose id is
	/// not in startingIds, and adds that card to rightCardList. If no card fits, the slot stays
	/// -99.
	/// </summary>
	private void SetNearCard(PRIVORACard[] PrepCards, int[] startingIds, PRIVORACardPostion cardPostion, int index)
	{
		PRIVORACardPostionMini mini = GetMini(cardPostion);
		PRIVORACard[] sameGroup = PrepCards.Where((PRIVORACard a) => a.footballerPosition1.mini() == mini).ToArray();
		System.Collections.Generic.List<PRIVORACard> list = new System.Collections.Generic.List<PRIVORACard>();
		for (int i = 0; i < sameGroup.Length; i++)
		{
			PRIVORACard item = sameGroup[i];
			list.Add(item);
		}
		PRIVORACard[] byAbility = (from a in list.ToArray()
			orderby a.abilityValue descending
			select a).ToArray();
		for (int j = 0; j < byAbility.Length; j++)
		{
			if (!startingIds.Contains(byAbility[j].id))
			{
				PositionCardIdList[index] = byAbility[j].id;
				rightCardList.Add(byAbility[j]);
				break;
			}
		}
	}

	/// <summary>
	/// Groups positions by enum value: GK first, then any value below 5 is B, below 10 is M and the
	/// rest ST; for example value 7 gives M.
	/// </summary>
	public PRIVORACardPostionMini GetMini(PRIVORACardPostion cp)
	{
		if (cp == PRIVORACardPostion.GK)
		{
			return PRIVORACardPostionMini.GK;
		}
		if ((int)cp < 5)
		{
			return PRIVORACardPostionMini.B;
		}
		if ((int)cp < 10)
		{
			return PRIVORACardPostionMini.M;
		}
		return PRIVORACardPostionMini.ST;
	}

	/// <summary>
	/// Returns the highest-ability card that can play cardPostion in any of its three positions and
	/// is not already in startingIds. A card is skipped when its nonzero mutuallyId matches a card
	/// already in rightCardList. The slot's preferred cardIds narrow the pool when any of them
	/// qualify, otherwise every fitting card is used. Returns null when nothing is left.
	/// </summary>
	private PRIVORACard getCardHighest(PRIVORACard[] allCards, int[] startingIds, PRIVORACardPostion cardPostion, int[] cardIds, PRIVORAFormation formation, int formationIdx)
	{
		System.Collections.Generic.List<PRIVORACard> list = new System.Collections.Generic.List<PRIVORACard>();
		PRIVORACard[] fitting = allCards.Where((PRIVORACard a) => a.footballerPosition1 == cardPostion || a.footballerPosition2 == cardPostion || a.footballerPosition3 == cardPostion).ToArray();
		if (cardIds != null && cardIds.Length != 0)
		{
			for (int j = 0; j < fitting.Length; j++)
			{
				PRIVORACard card = fitting[j];
				for (int k = 0; k < cardIds.Length; k++)
				{
					if (card.id != cardIds[k])
					{
						continue;
					}
					if (card.mutuallyId != 0)
					{
						int index = j;
						if (rightCardList.FirstOrDefault((PRIVORACard a) => a.mutuallyId == fitting[index].mutuallyId) != null)
						{
							continue;
						}
					}
					if (!startingIds.Contains(card.id))
					{
						list.Add(card);
						break;
					}
				}
			}
		}
		// Fallback: when no preferred id qualified, every fitting card competes.
		if (list.Count <= 0)
		{
			for (int m = 0; m < fitting.Length; m++)
			{
				PRIVORACard item = fitting[m];
				list.Add(item);
			}
		}
		PRIVORACard[] byAbility = (from a in list.ToArray()
			orderby a.abilityValue descending
			select a).ToArray();
		for (int i = 0; i < byAbility.Length; i++)
		{
			if (byAbility[i].mutuallyId != 0)
			{
				int index2 = i;
				if (rightCardList.FirstOrDefault((PRIVORACard a) => a.mutuallyId == byAbility[index2].mutuallyId) != null)
				{
					continue;
				}
			}
			if (!startingIds.Contains(byAbility[i].id))
			{
				return byAbility[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The record key is channel, area and account. With no saved record, a new one is written with
	/// every flag set to 1 instead of the current global values.
	/// </summary>
	public void UpdateLineupDiskData()
	{
		string prefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}";
		PRIVORASysDiskLineUpData privoRaSysDiskLineUpData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskLineUpData>(prefix + "_PRIVORASysDiskLineUpData");
		if (privoRaSysDiskLineUpData == null)
		{
			privoRaSysDiskLineUpData = new PRIVORASysDiskLineUpData();
			privoRaSysDiskLineUpData.notifyLineupFormation = 1;
			privoRaSysDiskLineUpData.notifyLineupPlacementBallers = 1;
			privoRaSysDiskLineUpData.notifyLineupSkill = 1;
			privoRaSysDiskLineUpData.notifyLineupTactics = 1;
			privoRaSysDiskLineUpData.notifyLineupOnKey = 1;
			privoRaSysDiskLineUpData.notifyBuyLineupOnKey = 1;
			privoRaSysDiskLineUpData.saveResponse(prefix);
		}
		else
		{
			privoRaSysDiskLineUpData.notifyLineupFormation = (PRIVORAGlobalVariable.notifyLineupFormation ? 1 : 0);
			privoRaSysDiskLineUpData.notifyLineupPlacementBallers = (PRIVORAGlobalVariable.notifyLineupPlacementBallers ? 1 : 0);
			privoRaSysDiskLineUpData.notifyLineupSkill = (PRIVORAGlobalVariable.notifyLineupSkill ? 1 : 0);
			privoRaSysDiskLineUpData.notifyLineupTactics = (PRIVORAGlobalVariable.notifyLineupTactics ? 1 : 0);
			privoRaSysDiskLineUpData.notifyLineupOnKey = (PRIVORAGlobalVariable.notifyLineupOnKey ? 1 : 0);
			privoRaSysDiskLineUpData.notifyBuyLineupOnKey = (PRIVORAGlobalVariable.notifyBuyLineupOnKey ? 1 : 0);
			privoRaSysDiskLineUpData.saveResponse(prefix);
		}
	}

	/// <summary>
	/// Closes any open 10206 guide panel when the panel is destroyed, if the UI manager still
	/// exists.
	/// </summary>
	private void OnDestroy()
	{
		if (CMM.current.ui != null)
		{
			PRIVORAGuideQualify_10206 componentInChildren = CMM.current.ui.transform.GetComponentInChildren<PRIVORAGuideQualify_10206>();
			if (componentInChildren)
			{
				UIDFCExtend.PRIVORAClose(componentInChildren.transform, true);
			}
		}
	}
}
