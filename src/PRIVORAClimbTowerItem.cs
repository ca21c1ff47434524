/*
 * A tower-climb list item that shows one stage's state and opens either a battle lineup or the
 * lineup of the first club to clear that stage. LoadData stores the stage, previous stage, match,
 * buff, armor and used-card data, then toggles badge, lock and star objects. A level click passes
 * several guards and may open the previous stage's buff board instead. Otherwise a coroutine syncs
 * society id, society buffs and star cards from the server before loadSelfLineupData builds the
 * tower card pool, restores a saved lineup and opens the lineup board. The click handlers read the
 * fields LoadData stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

 public class PRIVORAClimbTowerItem : MonoBehaviour
 {
	[SerializeField]
	protected Button btnLevel_;
	/// <summary>
	/// Star icons. LoadData activates the first towerInfo_.ball of them.
	/// </summary>
	[SerializeField]
	protected GameObject[] starts_;
	[SerializeField]
	protected Transform clubBorderTrans;
	[SerializeField]
	protected Button btnClub_;
	[SerializeField]
	protected GameObject fly_;
	[SerializeField]
	protected GameObject normal_;
	[SerializeField]
	protected GameObject lockNormal_;
	[SerializeField]
	protected GameObject five_;
	[SerializeField]
	protected GameObject lockFive_;
	[SerializeField]
	protected GameObject one_;
	private PRIVORATowerInfo towerInfo_;
	private PRIVORATowerInfo previousTowerInfo_;
	private PRIVORATowerData towerData_;
	private PRIVORAMatchItemInfo info_;
	private PRIVORAFirstClubInfo firstClubInfo_;
	private int[] buffArray_;
	private PRIVORATowerArmorInfo[] towerArmorInfos_;
	private PRIVORATowerUseCard[] useCardArray_;
	/// <summary>
	/// Stops IEBattleClick from running twice at once. It is cleared on each server error and at
	/// the end of loadSelfLineupData.
	/// </summary>
	private bool isClick;
	/// <summary>
	/// Serves IEClubInfo the same way isClick serves IEBattleClick.
	/// </summary>
	private bool isBtnClcik;
	private void Start()
	{
		btnLevel_.onClick.AddListener(LevelButtonClick);
		btnClub_.onClick.AddListener(ClubButtonClick);
	}

	private void OnEnable()
	{
		// Unity stops an object's coroutines when it is deactivated, so a flag left set
		// mid-request is cleared here. Otherwise the buttons would stay dead once the item is
		// shown again.
		isClick = false;
		isBtnClcik = false;
	}

	///<summary>
	///加载爬塔item
	///</summary>
	public void LoadData(PRIVORATowerInfo towerInfo, PRIVORATowerInfo previousTowerInfo, PRIVORATowerData towerData, PRIVORAFirstClubInfo firstClubInfo, PRIVORAMatchItemInfo info, int[] buffArray, PRIVORATowerArmorInfo[] towerArmorInfos,PRIVORATowerUseCard[] useCardArray)
	{
		info_ = info;
		previousTowerInfo_ = previousTowerInfo;
		firstClubInfo_ = firstClubInfo;
		buffArray_ = buffArray;
		useCardArray_ = useCardArray;
		towerArmorInfos_ = towerArmorInfos;
		towerInfo_ = towerInfo;
		towerData_ = towerData;
		// The fields are assigned before this check, so a later level click sees the nulls and
		// shows the level-info error instead of using stale data.
		if (towerInfo == null || towerData == null)
		{
			return;
		}
		// With currentStep 1 and id 1, only one_ shows. With currentStep 1, id 3 and buffSwitch 1,
		// five_ and fly_ show. When currentStep is not 1 and state is 0, the lock variant is
		// chosen by buffSwitch. Any other combination shows none of these objects.
		one_.SetActive(towerInfo_.currentStep == 1 && towerInfo_.id == 1);
		normal_.SetActive(towerInfo_.currentStep == 1 && towerInfo_.id != 1 && towerInfo_.buffSwitch == 0);
		five_.SetActive(towerInfo_.currentStep == 1 && towerInfo_.buffSwitch == 1);
		fly_.SetActive(towerInfo_.currentStep == 1 && towerInfo_.id != 1);
		lockNormal_.SetActive(towerInfo_.currentStep != 1 && towerInfo_.state == 0 && towerInfo_.buffSwitch == 0);
		lockFive_.SetActive(towerInfo_.currentStep != 1 && towerInfo_.state == 0 && towerInfo_.buffSwitch == 1);
		// With ball = 2 and three stars, indices 0 and 1 are shown and index 2 is hidden.
		for (int i = 0, len = starts_.Length; i < len; ++i)
		{
			starts_[i].SetActive(i < towerInfo_.ball);
		}
		// Clears any border loaded on an earlier LoadData, so reused items do not stack badges.
		UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans);
		if (firstClubInfo != null && firstClubInfo.clubId > 0)
		{
			DFCGM.current.PRIVORAPlayerClub.loadBorder(firstClubInfo.clubId, firstClubInfo.borderId, firstClubInfo.badgeId, clubBorderTrans.transform, PRIVORAMatchType.None, true, 1f, 1f);
		}
	}

	///<summary>
	///关卡按钮点击
	///</summary>
	private void LevelButtonClick()
	{
		if (info_.state == 0)    //未开始
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛尚未开始，请耐心等待！"), 1.5f);
			return;
		}

		if (info_.state == 2) //已经结束
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛已经结束！"), 1.5f);
			return;
		}

		if (towerInfo_ == null || towerData_ == null)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("关卡信息错误"), 1.5f);
			return;
		}

		// Step 0 with state 0 means the stage is not reachable yet.
		if (towerInfo_.currentStep == 0 && towerInfo_.state == 0)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请胜利过关之前比赛俱乐部"), 1.5f);
			return;
		}
		//buf五次
		if (previousTowerInfo_ != null && previousTowerInfo_.buffSwitch == 1 && previousTowerInfo_.buffSwitchState == 0)
		{
			CMM.current.ui.show<PRIVORATowerBuffBoard>("Prefabs/UI/Hotspot/Tower/").LoadData("选择加成", previousTowerInfo_.selectBuffArray, previousTowerInfo_.id, true);
			return;
		}
		StartCoroutine(IEBattleClick());
	}

	private IEnumerator IEBattleClick()
	{
		if (isClick == true)
		{
			yield break;
		}
		isClick = true;
		// Each sync runs in order. On any server error, isClick is reset and the coroutine stops
		// before the lineup opens.
		PRIVORAGetClubSocietyIdWrapper privoRaGetSocietyBuffsWrapper = new PRIVORAGetClubSocietyIdWrapper();
		yield return StartCoroutine(privoRaGetSocietyBuffsWrapper.sync());
		if (privoRaGetSocietyBuffsWrapper.hasServerError)
		{
			isClick = false;
			yield break;
		}
		privoRaGetSocietyBuffsWrapper.syncToMemory();
		// Society buffs are fetched only when the synced society id is positive.
		if (DFCGM.current.PRIVORAPlayerClub.societyId > 0)
		{
			PRIVORAGetSocietyBuffsWrapper ac = new PRIVORAGetSocietyBuffsWrapper();
			yield return StartCoroutine(ac.sync());
			if (ac.hasServerError)
			{
				isClick = false;
				yield break;
			}
			ac.syncToMemory();
			DFCGM.current.PRIVORAPlayerClub.societyBuffs = ac.GetSocietyBuffs();
			ac = null;
		}

		if (DFCGM.current.PRIVORAPlayerClub.canAskStarCards)
		{
			GetStarCardsWrapper ssw = new GetStarCardsWrapper();
			yield return StartCoroutine(ssw.sync());
			if (ssw.hasServerError)
			{
				isClick = false;
				yield break;
			}
			ssw.syncToMemory();
			ssw = null;
		}
		else
		{
			DFCGM.current.PRIVORAPlayerClub.SetStarCards();
		}

		DFCGM.current.PRIVORAPlayerClub.SetRentCoach();

		loadSelfLineupData();
		yield break;
	}

	public void loadSelfLineupData()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		DFCGM.current.PRIVORAPlayerClub.sortTowerBuffs(buffArray_);
		DFCGM.current.PRIVORAPlayerClub.buffArray = buffArray_;
		DFCGM.current.PRIVORAPlayerClub.cards = null;
		DFCGM.current.PRIVORAPlayerClub.lineup = null;
		// The tower pool keeps cards with displayLevelLimit 1 and an ability value no higher than
		// the stage's cardLimits. The result is passed through CloneCards before use counts are
		// set.
		var cards = DFCGM.current.PRIVORAPlayerClub.allCards.Where(a => a.displayLevelLimit == 1 && (int)a.FIFAAbilityEnumValue <= towerData_.cardLimits).ToArray();
		DFCGM.current.PRIVORAPlayerClub.cards = DFCGM.current.PRIVORAPlayerClub.CloneCards(cards);

		// Must run after the club card list is replaced, so the counts land on the cards the
		// lineup board receives.
		SetUseNum(DFCGM.current.PRIVORAPlayerClub.cards);

		//load the armor
		PRIVORASysDiskTowerData sysDiskData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskTowerData>
			(string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, towerInfo_.id) + "_PRIVORASysDiskTowerData");
		if (sysDiskData == null || sysDiskData.activityId != info_.activityId)
		{
			if (towerInfo_.id > 1)
			{
				sysDiskData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskTowerData>
					(string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, towerInfo_.id - 1) + "_PRIVORASysDiskTowerData");
			}
		}
		if (sysDiskData != null && sysDiskData.activityId == info_.activityId)
		{
			DFCGM.current.PRIVORAPlayerClub.lineup = sysDiskData.privoRaLineup;
			DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getTowerArmor(sysDiskData.privoRaLineupItem, towerArmorInfos_);
			DFCGM.current.PRIVORAPlayerClub.AddTowerSkillBooksItem(sysDiskData.privoRaLineupItem, DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems);
		}
		else
		{
			// When there is no usable save, the first stored lineup is shallow-copied and paired
			// with random armor and an empty skill-book list.
			DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
			DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getTowerArmor(DFCGM.current.PRIVORAPlayerClub.getRandomTowerArmor(), towerArmorInfos_);
            DFCGM.current.PRIVORAPlayerClub.AddTowerSkillBooksItem(new PRIVORALineupItem[0], DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems);
		}
		DFCGM.current.PRIVORAPlayerClub.setAllCardsLineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems,DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards);
		DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Tower;

		var lineUpBoard = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");   
		lineUpBoard.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORALineupMatchType.Tower);
        lineUpBoard.setTowerData(towerInfo_, towerData_, info_.activityId);
        // Ends the IEBattleClick guard, since this is the coroutine's last step.
        isClick = false;
    }

	/// <summary>
	/// Each card's count starts at 0 with the club-wide maximum. Then the first useCardArray_ entry
	/// with the same card id supplies its useNum.
	/// </summary>
	private void SetUseNum(PRIVORACard[] cards)
	{
		for (int i = 0, len = cards.Length; i < len; i++)
		{
			cards[i].useNum = 0;
			cards[i].useNumMax = DFCGM.current.PRIVORAPlayerClub.useMaxNum;
			if(useCardArray_ != null && useCardArray_.Length > 0)
			{
				for (int j = 0, jlen = useCardArray_.Length; j < jlen; j ++)
				{
					if(cards[i].id == useCardArray_[j].cardId)
					{
						cards[i].useNum = useCardArray_[j].useNum;
						break;
					}
				}
			}

		}
	}

	///<summary>
	///俱乐部按钮点击
	///</summary>
	private void ClubButtonClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Only a stored club string that is not empty is parsed. The board receives the buff ids
		// from that club's first-clear record.
		if (firstClubInfo_ != null && firstClubInfo_.clubId > 0 && firstClubInfo_.clubInfoStr != string.Empty)
		{
			var club = DFCGM.current.PRIVORAPlayerClub.GetArenaClubFromString(firstClubInfo_.clubInfoStr);
			var lineUpBoard = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
			lineUpBoard.setTowerBuffId(firstClubInfo_.buffArray);
			lineUpBoard.loadData(club, false);
		}
	}

	/// <summary>
	/// Fetches a club for the club's current matchType and shows it in the rank lineup board with
	/// the copy control active. isBtnClcik blocks overlapping requests.
	/// </summary>
	private IEnumerator IEClubInfo()
	{
		if (isBtnClcik == true)
		{
			yield break;
		}
		isBtnClcik = true;
		getQualifyRankLogClubInfo clubInfoWrapper = new getQualifyRankLogClubInfo();
		clubInfoWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(clubInfoWrapper.sync());
		if (clubInfoWrapper.hasServerError)
		{
			isBtnClcik = false;
			yield break;
		}
		clubInfoWrapper.syncToMemory();
		CMM.current.playSoundEffect("Audio/hitButton");
		var lineUpBoard = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
		lineUpBoard.loadData(clubInfoWrapper.matchClub, false);
		lineUpBoard.SetCopyActive();
		isBtnClcik = false;
	}
}
