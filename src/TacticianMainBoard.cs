/*
 * Runs a tournament screen from a server snapshot (TacticianWrapper) kept in tacticianWrapper_.
 * LoadData shows the visuals for the cupMatch mode (0 to 3), then fetches rewards, lineup data and
 * rank lists. Each fetch follows the same steps: create a wrapper, yield on sync(), stop on
 * hasServerError, then call syncToMemory. Click handlers check isJoin and stage on the snapshot,
 * open a confirm board, and run a coroutine guarded by an isExe flag. Update counts down a stage
 * timer and a challenge cooldown once per second; when one reaches zero, RefreshData fetches the
 * snapshot again and reloads the board or closes it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;

/// <summary>
/// cupMatch picks the layout. Modes 1 and 3 are cups: they get the reward button, the cup rank and
/// log types and the next-round countdown. Modes 2 and 3 get the challenge cooldown and separate
/// refresh and sell buttons. Modes 0 and 1 share one refresh-sell button instead.
/// </summary>
public class TacticianMainBoard : CCMaskBehaviour
{
	#region UNITY_EVENT
	
	[SerializeField] protected Button ruleButton_;
	[SerializeField] protected Button rewardButton_;
	/// <summary>
	/// One slot per top-rank entry; ShowTopRank fills every slot and passes null data where the
	/// rank list is shorter.
	/// </summary>
	[SerializeField] protected LadderTournamentItem[] ladderTournamentItem_;
	[SerializeField] protected RectTransform tacticianBuyCardTrans_;
	[SerializeField] protected GameObject myMessage_;
	[SerializeField] protected Transform clubBorderTrans_;
	[SerializeField] protected GameObject clubBorder_;
	[SerializeField] protected Text clubName_;
	[SerializeField] protected Text tacticianCurrency_;
	[SerializeField] protected Text rankText_;
	[SerializeField] protected Text gradeText_;
	[SerializeField] protected Button battleButton_;
	[SerializeField] protected Text battleNum_;
	[SerializeField] protected Text battleText_;
	[SerializeField] protected Text stateTimeText_;

	/// <summary>
	/// Cooldown widgets; showCDTime and Update show or hide them and set their mm:ss text.
	/// </summary>
	public GameObject battleCDObj_;
	public Text battleCDText_;
	public Button resetCDTimeButton_;

	[SerializeField] protected Button matchLogButton_;
	[SerializeField] protected Button lineUpButton_;
	[SerializeField] protected GameObject lineUpFx_;
	[SerializeField] protected GameObject redPoint_;
	[SerializeField] protected Button closeButton_;
	[SerializeField] protected Button refreshButton_;
	[SerializeField] protected Button refreshSellButton_;
	[SerializeField] protected Button sellCardButton_;

	[SerializeField] protected RankHomePageGroup rankHomePageGroup_;
	
	[SerializeField] protected Text titleText_;
	[SerializeField] protected Text skillTitleText_;
	[SerializeField] protected Text title_;
	[SerializeField] protected Text title1Text_;
	[SerializeField] protected Text title2Text_;
	[SerializeField] protected Text title3Text_;

	[SerializeField] protected GameObject bgImage1_;
	[SerializeField] protected GameObject bgImage2_;
	[SerializeField] protected GameObject bgImage3_;
	[SerializeField] protected GameObject bgImage4_;
	[SerializeField] protected GameObject buyImage1_;
	[SerializeField] protected GameObject buyImage2_;
	[SerializeField] protected GameObject buyImage3_;
	[SerializeField] protected GameObject buyImage4_;

	#endregion to UIEvent

	#region VARIABLE
	/// <summary>
	/// Stage countdown split into days, hours, minutes and seconds. showStateTimeFun seeds it from
	/// the server time difference, and Update lowers it by one second at a time.
	/// </summary>
	private bool stateTimeStart;
	private int statedd;
	private int statehh;
	private int statemm;
	private int statess;
	/// <summary>
	/// Frame time gathered since the last countdown tick; it is reset to zero on each tick.
	/// </summary>
	private float stateelapsedTime_;
	
	/// <summary>
	/// Second countdown for the challenge cooldown, seeded by showCDTime and ticked in Update the
	/// same way as the stage countdown.
	/// </summary>
	private bool cdstateTimeStart;
	private int cdstatedd;
	private int cdstatehh;
	private int cdstatemm;
	private int cdstatess;
	private float cdstateelapsedTime_;
	

	/// <summary>
	/// Target time of the stage countdown; showStateTimeFun picks it from the snapshot according to
	/// stage.
	/// </summary>
	private DateTime showStateTime;
	private string stateDesc;

	private TacticianWrapper tacticianWrapper_;
	/// <summary>
	/// Last lineup data response. The else branch of IELoadData reads it back when a share board
	/// was opened in the meantime.
	/// </summary>
	private getTacticianLineupDataWrapper getTacticianLineupDataWrapper_;
	/// <summary>
	/// Formation buffs captured by SetLineup, restored into the shared game fields when the board
	/// reloads after a share board.
	/// </summary>
	private FormationBuff[] gameformationBuffs_;

	/// <summary>
	/// When true, IELoadData fetches lineup data again. It is cleared after a good fetch and set
	/// again by LineupClick.
	/// </summary>
	public bool needToGetLineUpData = true;
	/// <summary>
	/// Home lineup used for the next battle; it is replaced when the lineup board calls SetLineup.
	/// </summary>
	private TacticianMyTeam lineup_;
	private TacticianMyTeam lineupGuest_;
	private Card[] cards_;
	
	/// <summary>
	/// Card prices from the lineup data fetch, passed unchanged to the sell board.
	/// </summary>
	private TacticianSellCards[] tacticianCardPrices_;
	
	/// <summary>
	/// Re-entry guards for the reset-cooldown, refresh-cards and battle coroutines. A second
	/// confirm while a request is in flight is ignored, and OnEnable clears all three.
	/// </summary>
	private bool isExe2;
	private bool isExe1;
	private bool isExe;
	
	/// <summary>
	/// Lets the first OnEnable skip RefreshData, so the first load comes only through LoadData.
	/// </summary>
	private bool isFirstIn = true;
	/// <summary>
	/// Indexed by the player's current round. Entry i is the field size and half of it is the next
	/// field size. For example, round 2 gives 16 and 8.
	/// </summary>
	private int[] cupMatchNumber = {0,32,16,8,4,2};
	
	#endregion
	
	
	/// <summary>
	/// refreshButton_ and refreshSellButton_ share RefreshCardClick; reload shows only one of them,
	/// depending on cupMatch.
	/// </summary>
	private void Start()
	{
		ruleButton_.onClick.AddListener(ruleClick);
		battleButton_.onClick.AddListener(battleClick);
		resetCDTimeButton_.onClick.AddListener(resetCDTimeClick);
		matchLogButton_.onClick.AddListener(matchLogClick);
		lineUpButton_.onClick.AddListener(LineupClick);
		closeButton_.onClick.AddListener(CloseClick);
		refreshButton_.onClick.AddListener(RefreshCardClick);
		refreshSellButton_.onClick.AddListener(RefreshCardClick);
		sellCardButton_.onClick.AddListener(SellCardClick);
		rewardButton_.onClick.AddListener(RewardClick);
	}

	private void RewardClick()
	{
		CMM.current.ui.showScale<CupMatchRewardBoard>().loadTacticianData();
		CMM.current.playSoundEffect("Audio/hitButton");
	}


	/// <summary>
	/// Added as the click handler of the player's own border in setMyMessage, so clicking it opens
	/// the player's own club info.
	/// </summary>
	private void showClickSelf()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(tacticianlineupClickValue(GM.current.playerClub.id,CMM.current.user.areaId));
	}

	/// <summary>
	/// Fetches club info for clubId in areaId for the current cup mode and shows it on a share
	/// board. On a server error it stops and no board is shown. Setting isShareBoard tells the next
	/// IELoadData to restore the shared game fields from cached lineup data.
	/// </summary>
	public IEnumerator tacticianlineupClickValue(int clubId,int areaId)
	{
		GetTacticianClubInfoWrapper wraper = new GetTacticianClubInfoWrapper();
		wraper.clubId = clubId;
		wraper.areaId = areaId;
		wraper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wraper.sync());
		
		if (wraper.hasServerError)
		{
			yield break;
		}
		wraper.syncToMemory();
		
		// Both lineups are turned into cards from the same card list in the response.
		Card[] lineupCards = GM.current.playerClub.getLineupCards(wraper.tacticianLineup, wraper.tacticianCards);
		Card[] guestCards = GM.current.playerClub.getLineupCards(wraper.tacticianLineupGuest, wraper.tacticianCards);
		
		ArenaClub au = new ArenaClub();
		au.id = wraper.clubId;
		au.borderId = wraper.tacticianClub.borderId;
		au.clubName = wraper.tacticianClub.clubName;
		au.badgeId = wraper.tacticianClub.badgeId;
		au.commonAttribute = new CommonAttribute();
		au.commonAttribute.jerseyId = wraper.tacticianClub.jerseyId;
		au.commonAttribute.clubLevel = wraper.tacticianClub.level;
		au.commonAttribute.societyName = wraper.tacticianClub.societyName;
		au.commonAttribute.societyId = wraper.tacticianClub.societyId;
		au.commonAttribute.vipLevel = wraper.tacticianClub.vipLevel;
		au.tmpTotalCardList = wraper.tacticianTotalCardList;
		au.lineup = getRankLineUp(wraper.tacticianLineup);
		au.lineupGuest = getRankLineUp(wraper.tacticianLineupGuest);
		au.lineupGuestCards = guestCards;
		au.lineupCards = lineupCards;
		au.clubAreaId = wraper.tacticianClub.areaId;

		ShareBoard clubInfoBoard = CMM.current.ui.show<ShareBoard>();
		GM.current.playerClub.isShareBoard = true;
		clubInfoBoard.NotShowSecretary();
		clubInfoBoard.loadDataFromGuildMatch(au, lineupCards, wraper.tacticianClub.serverName,false);
	}

	
	/// <summary>
	/// Copies the Lineup fields that ArenaClub needs into a new RankLineUpData. cardStartingIds is
	/// assigned, not copied, so both objects point to the same array, and a null lineup throws.
	/// </summary>
	public RankLineUpData getRankLineUp(Lineup lineup)
	{
		RankLineUpData rankLineUp = new RankLineUpData();
		rankLineUp.strength = lineup.strength;
		rankLineUp.captainCardId = lineup.captainCardId;
		rankLineUp.formationId = lineup.formationId;
		rankLineUp.cardStartingIds = lineup.cardStartingIds;
		rankLineUp.coachId = lineup.coachId;
		rankLineUp.tmpFormationBuff = lineup.tmpFormationBuff;
		rankLineUp.newTacticsAttackId = lineup.newTacticsAttackId;
		rankLineUp.newTacticsDefendId = lineup.newTacticsDefendId;
		return rankLineUp;
	}
	

	/// <summary>
	/// tacticianWrapper_ is set before the coroutine starts, so click handlers see the new snapshot
	/// at once, even while the fetches are still pending.
	/// </summary>
	public void LoadData(TacticianWrapper tacticianWrapper)
	{
		tacticianWrapper_ = tacticianWrapper;
		StartCoroutine(IELoadData(tacticianWrapper));
	}

	private IEnumerator IELoadData(TacticianWrapper tacticianWrapper)
	{
		// Every particle setter below this board gets the same bounds before the layout is set up.
		var particles = transform.GetComponentsInChildren<SetParticlesSystems>();
		if (particles != null)
		{
			for (int i = 0, iMax = particles.Length; i < iMax; ++i)
			{
				var particle = particles[i];
				particle.loadData(-50f, -50f, 50f, 50f);
			}
		}

		// cupMatch 0 to 3 each turn on exactly one background; any other value leaves all four
		// hidden.
		bgImage1_.gameObject.SetActive(tacticianWrapper.cupMatch==0);
		bgImage2_.gameObject.SetActive(tacticianWrapper.cupMatch==1);
		bgImage3_.gameObject.SetActive(tacticianWrapper.cupMatch==2);
		bgImage4_.gameObject.SetActive(tacticianWrapper.cupMatch==3);

		skillTitleText_.gameObject.SetActive(tacticianWrapper.infiniteSkill==1);
		titleText_.gameObject.SetActive(tacticianWrapper.cupMatch == 1 || tacticianWrapper.cupMatch == 3);
		rewardButton_.gameObject.SetActive(tacticianWrapper.cupMatch == 1 || tacticianWrapper.cupMatch == 3);
		
		// The title blocks below run in order, and later ones overwrite earlier text. For cupMatch
		// 1 with curRound 2, the knockout block sets titleText_, and the curRound < 3 block then
		// sets only title_ and the rank headers.
		if (tacticianWrapper.cupMatch == 2)
		{
			title_.text = "新战术大师";
		}


		// Knockout rounds: the cup controls are shown only when the player joined. These lines and
		// the next block set the same buttons again, and reload sets them once more afterwards.
		if (tacticianWrapper.cupMatch == 1 && tacticianWrapper.curRound > 0)
		{
			title_.text = "战术大师杯赛";
			matchLogButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			lineUpButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			battleButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			// The round numbers come from the player's own round, myTacticianCurRound, not from
			// curRound. For example, own round 1 fills the format with 32 and 16.
			titleText_.text = string.Format(l.localize("战术大师杯赛{0}进{1}淘汰赛"),cupMatchNumber[GM.current.playerClub.myTacticianCurRound],cupMatchNumber[GM.current.playerClub.myTacticianCurRound]/2 );
			if (tacticianWrapper.curRound == 4)
			{
				// curRound 4 is the final and gets its own title text; the format arguments are
				// still passed.
				titleText_.text = string.Format(l.localize("战术大师杯赛最终赛"),cupMatchNumber[GM.current.playerClub.myTacticianCurRound],cupMatchNumber[GM.current.playerClub.myTacticianCurRound]/2 );
			}
		}
		
		if (tacticianWrapper.cupMatch == 3 && tacticianWrapper.curRound > 0)
		{
			title_.text = "战术PK杯赛";
			matchLogButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			lineUpButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			battleButton_.gameObject.SetActive(tacticianWrapper.isJoin == 1);
			titleText_.text = string.Format(l.localize("战术PK杯赛{0}进{1}淘汰赛"),cupMatchNumber[GM.current.playerClub.myTacticianCurRound],cupMatchNumber[GM.current.playerClub.myTacticianCurRound]/2 );
			if (tacticianWrapper.curRound == 4)
			{
				titleText_.text = string.Format(l.localize("战术PK杯赛最终赛"),cupMatchNumber[GM.current.playerClub.myTacticianCurRound],cupMatchNumber[GM.current.playerClub.myTacticianCurRound]/2 );
			}
		}
		


		// Covers the qualifier (curRound 0) and the first two knockout rounds. Only the qualifier
		// replaces titleText_, using the field size sent as cupMatchNubmer.
		if (tacticianWrapper.cupMatch == 1 && tacticianWrapper.curRound <3)
		{

			if (tacticianWrapper.curRound == 0)
			{
				titleText_.text = string.Format(l.localize("战术大师杯赛{0}强预选赛"), tacticianWrapper.cupMatchNubmer);
				
			}
			title_.text = "战术大师杯赛";
			title1Text_.text = "第一名";
			title2Text_.text = "第二名";
			title3Text_.text = "第三名";
		}
		
		if (tacticianWrapper.cupMatch == 3 && tacticianWrapper.curRound <3)
		{

			if (tacticianWrapper.curRound == 0)
			{
				titleText_.text = string.Format(l.localize("战术PK杯赛{0}强预选赛"), tacticianWrapper.cupMatchNubmer);
				
			}
			title_.text = "战术PK杯赛";
			title1Text_.text = "第一名";
			title2Text_.text = "第二名";
			title3Text_.text = "第三名";
		}
		


		// Rewards are fetched before anything else. If this fails the coroutine ends, reload never
		// runs, and the board keeps its previous content.
		GetTacticianRewardsWrapper wrapper = new GetTacticianRewardsWrapper();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		
		this.reload(tacticianWrapper);

		// Lineup data is fetched only when it was asked for, the stage is below 3, and
		// getInfoState allows it, which for modes 2 and 3 needs the player to have joined.
		if (needToGetLineUpData && tacticianWrapper.stage < 3 && getInfoState(tacticianWrapper))
		{
			getTacticianLineupDataWrapper wrapper_getTacticianLineupData = new getTacticianLineupDataWrapper();
			wrapper_getTacticianLineupData.cupMatch = GM.current.playerClub.tacticianCupMatch;
			yield return StartCoroutine(wrapper_getTacticianLineupData.sync());
		
			if (wrapper_getTacticianLineupData.hasServerError)
			{
				yield break;
			}
		
			wrapper_getTacticianLineupData.syncToMemory();
			getTacticianLineupDataWrapper_ = wrapper_getTacticianLineupData;
			needToGetLineUpData = false;
			
			// These cached fields feed LineupClick, SellCardClick and IEBattleClick.
			cards_ = wrapper_getTacticianLineupData.tacticianCards;

			lineup_ = wrapper_getTacticianLineupData.tacticianLineup;
			lineupGuest_ = wrapper_getTacticianLineupData.tacticianLineupGuest;
			
			tacticianCardPrices_ = wrapper_getTacticianLineupData.tacticianCardPrices;

			// Fills the shared game fields for this mode: the card list, -99 or null in the fields
			// this board does not use, and the formation buffs from the response.
			GM.current.playerClub.gameTotalCardList = wrapper_getTacticianLineupData.tacticianTotalCardList;
			GM.current.playerClub.gameSecretaryClothId = -99;
			GM.current.playerClub.gameCaptainCardId = -99;
			GM.current.playerClub.gameSecretaryFashionClothId = -99;
			GM.current.playerClub.guildBuffId = -99;
			GM.current.playerClub.gameLendCardIds = null;
			GM.current.playerClub.gameLotBuffInfo = null;
			GM.current.playerClub.gameformationBuffs = wrapper_getTacticianLineupData.formationBuffs;

			if (GM.current.playerClub.gameformationBuffs != null)
			{
				// FirstOrDefault gives null when no buff matches the lineup's formation, so
				// gameFormationBuff may be null even when the buff list is not.
				GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == lineup_.formationId);
			}
			else
			{
				GM.current.playerClub.gameFormationBuff = null;
			}
			
			GM.current.playerClub.isAlreadyCopyLineup = wrapper_getTacticianLineupData.isAlreadyCopyLineup;

			GM.current.playerClub.gameCardStartingIds = lineup_.cardStartingIds;

			// Recomputes card links from the full card list and the lineup cards just fetched.
			GM.current.playerClub.resetTacticianCardFetter(GM.current.playerClub.gameTotalCardList, cards_);

			// Both branches run this CCScaleTo action on the two buttons; hideLineUpButton sets
			// their scale to zero.
			matchLogButton_.transform.runAction(new CCScaleTo(1f, 0.2f));
			lineUpButton_.transform.runAction(new CCScaleTo(1f, 0.2f));
			
			lineUpFx_.SetActive(GM.current.playerClub.isSignUpNew);
			GM.current.playerClub.isShareBoard = false;
		}
		else
		{
			matchLogButton_.transform.runAction(new CCScaleTo(1f, 0.2f));
			lineUpButton_.transform.runAction(new CCScaleTo(1f, 0.2f));
			// Without a new fetch, the shared game fields are restored only if lineup data was
			// fetched earlier and a share board set isShareBoard. The buffs come from
			// gameformationBuffs_, captured by SetLineup, not from the cached response.
			if (getTacticianLineupDataWrapper_ != null && GM.current.playerClub.isShareBoard)
			{
				GM.current.playerClub.gameTotalCardList = getTacticianLineupDataWrapper_.tacticianTotalCardList;
				GM.current.playerClub.gameSecretaryClothId = -99;
				GM.current.playerClub.gameCaptainCardId = -99;
				GM.current.playerClub.gameSecretaryFashionClothId = -99;
				GM.current.playerClub.guildBuffId = -99;
				GM.current.playerClub.gameLendCardIds = null;
				GM.current.playerClub.gameLotBuffInfo = null;
				GM.current.playerClub.gameformationBuffs = gameformationBuffs_;

				if (GM.current.playerClub.gameformationBuffs != null)
				{
					GM.current.playerClub.gameFormationBuff = gameformationBuffs_.FirstOrDefault(a => a.formationId == lineup_.formationId);
				}
				else
				{
					GM.current.playerClub.gameFormationBuff = null;
				}
			
				GM.current.playerClub.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;

				GM.current.playerClub.gameCardStartingIds = lineup_.cardStartingIds;

				GM.current.playerClub.resetTacticianCardFetter(getTacticianLineupDataWrapper_.tacticianTotalCardList, cards_);
				GM.current.playerClub.isShareBoard = false;
			}
		}
	}

	/// <summary>
	/// Modes 0 and 1 always allow the lineup fetch; modes 2 and 3 allow it only when isJoin is 1.
	/// Any other mode returns false.
	/// </summary>
	bool getInfoState(TacticianWrapper tacticianWrapper)
	{


		if(tacticianWrapper.cupMatch == 0 ||
			 tacticianWrapper.cupMatch == 1 ||
			(tacticianWrapper.cupMatch == 2 && tacticianWrapper.isJoin == 1) ||
			(tacticianWrapper.cupMatch == 3 && tacticianWrapper.isJoin == 1))
		{
			return true;
		}

		return false;
	}



	/// <summary>
	/// Each time the board is enabled, the guards are cleared so an interrupted request cannot
	/// block the buttons. Every enable after the first refetches the snapshot.
	/// </summary>
	private void OnEnable()
	{
		isExe = false;
		isExe1 = false;
		isExe2 = false;
		if (!isFirstIn)
		{
			StartCoroutine(RefreshData());			
		}
		isFirstIn = false;
	}
	
	public void ToRefreshData()
	{
		StartCoroutine(RefreshData());			
	}
	
	/// <summary>
	/// Fetches a fresh snapshot for the current cup mode. Error code 3490 closes the board, and so
	/// does stage 4. Otherwise LoadData runs the full reload with the new snapshot.
	/// </summary>
	private IEnumerator RefreshData()
	{
		TacticianWrapper wrapper = new TacticianWrapper();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			if (wrapper.errorCode == 3490)
			{
				transform.CCClose(true);
			}
			yield break;
		}
		wrapper.syncToMemory();
		
		tacticianWrapper_ = wrapper;

		if (wrapper.stage == 4)
		{
			transform.CCClose(true);
		}
		else
		{
			LoadData(tacticianWrapper_);
		}
	}

	/// <summary>
	/// Called from IELoadData with the same object that LoadData stored in tacticianWrapper_, so
	/// the parameter and the field can be used interchangeably here.
	/// </summary>
	protected void reload(TacticianWrapper wrapper)
	{
		battleNum_.text = string.Format("{0}/{1}", wrapper.battleTime, wrapper.totalBattleTime);

		myMessage_.SetActive(tacticianWrapper_.isJoin==1);
		matchLogButton_.gameObject.SetActive(tacticianWrapper_.isJoin==1);
		lineUpButton_.gameObject.SetActive(tacticianWrapper_.isJoin==1);
		refreshSellButton_.gameObject.SetActive(tacticianWrapper_.isJoin==1 && (wrapper.cupMatch == 0 || wrapper.cupMatch == 1));
		refreshButton_.gameObject.SetActive(tacticianWrapper_.isJoin==1 && (wrapper.cupMatch == 2 || wrapper.cupMatch == 3));
		sellCardButton_.gameObject.SetActive(tacticianWrapper_.isJoin==1 && (wrapper.cupMatch ==2 || wrapper.cupMatch ==3));
		buyImage1_.gameObject.SetActive(tacticianWrapper_.isJoin==1);
		buyImage2_.gameObject.SetActive(tacticianWrapper_.isJoin==1);
		if (tacticianWrapper_.isJoin == 1)
		{
			setMyMessage(wrapper);
		}

		// The battle button is drawn normally only when the player joined, the stage is 2, and, in
		// mode 2, no challenge cooldown is running. Every other case draws it gray.
		if (tacticianWrapper_.isJoin == 1 && tacticianWrapper_.stage == 2)
		{
			if (tacticianWrapper_.cupMatch == 2 && tacticianWrapper_.resetChallengeTime > tacticianWrapper_.serverCurrentTime)
			{
				Material mat = new Material( Shader.Find("Sprites/Gray") );
				battleButton_.image.material = mat;
				battleNum_.color = Color.grey;
				battleText_.color = Color.grey;
			}
			else
			{
				battleNum_.color = Color.white;
				battleText_.color = Color.white;
				battleButton_.image.material = null;
			}
		}
		else
		{
			Material mat = new Material( Shader.Find("Sprites/Gray") );
			battleButton_.image.material = mat;
			battleNum_.color = Color.grey;
			battleText_.color = Color.grey;
		}


		// Order: buy cards, stage timer, cooldown timer. The top-rank coroutine then runs on its
		// own and may finish after this method returns.
		LoadCardData(wrapper);
		
		showStateTimeFun(wrapper.stage);
		
		showCDTime();
		
		StartCoroutine(ShowTopRank());
	}

	/// <summary>
	/// Clears the buy-card items and closes any open confirm board, such as a refresh confirmation,
	/// before creating one item per buy card. An empty or null list leaves the area empty.
	/// </summary>
	private void LoadCardData(TacticianWrapper wrapper)
	{
		tacticianBuyCardTrans_.CCRemoveAllChildren();
		if (CMM.current.ui != null)
		{
			ControllableConfirmBoard controllableConfirmBoard = CMM.current.ui.GetComponentInChildren<ControllableConfirmBoard>();
			if (controllableConfirmBoard != null)
			{
				controllableConfirmBoard.transform.CCClose(true);
			}
		}
		
		if(wrapper.tacticianBuyCards != null && wrapper.tacticianBuyCards.Length > 0)
		{
			for (int i = 0,iMax = wrapper.tacticianBuyCards.Length; i < iMax; ++i)
			{
				TacticianBuyCard buyCard = wrapper.tacticianBuyCards[i];
				// Each item gets this board and whether the player joined.
				CMM.current.ui.show<TacticianBuyCardItem>(tacticianBuyCardTrans_).loadData(this, buyCard, wrapper.isJoin == 1);
			}
		}

	}
	/// <summary>
	/// Builds a new border each call after removing the old one. A Button is added to each new
	/// instance so clicking the border calls showClickSelf.
	/// </summary>
	private void setMyMessage(TacticianWrapper wrapper)
	{
		clubName_.text = string.Format("{0}", GM.current.playerClub.name);
		string clubBorder= "Prefabs/Border/" + GM.current.playerClub.borderId.ToString();
		clubBorderTrans_.CCRemoveAllChildren();
		GameObject clubBorderPrefabs = ZalsaRexManager.loadAsset<GameObject>(clubBorder);
		clubBorder_ = UnityEngine.Object.Instantiate(clubBorderPrefabs);
		clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
		
		BorderAvter clubBorderAvter= clubBorder_.GetComponent<BorderAvter>();
		clubBorderAvter.load(GM.current.playerClub.badgeId, MatchType.None,false,true);
		clubBorderAvter.loadWorldRank(-99,-99);
		clubBorderAvter.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(showClickSelf);
		
		
		rankText_.text = wrapper.myRank.ToString();
		tacticianCurrency_.text = wrapper.myTacticianCurrency.ToString();
		gradeText_.text = wrapper.myGrade.ToString();
	}

	/// <summary>
	/// Picks the countdown target by stage: 1 counts to battle start, 2 to battle end, and 3 to the
	/// next round (cup modes before curRound 4) or to closing. Any other stage closes the board.
	/// </summary>
	private void showStateTimeFun(int openState)
	{
		showStateTime = tacticianWrapper_.serverCurrentTime;
		stateDesc = "";
		switch (openState)
		{
			case 1:
				showStateTime = tacticianWrapper_.battleOpenTime;
				stateDesc = "开始倒计时：";
				break;
			case 2: 
				showStateTime = tacticianWrapper_.battleEndTime;
				stateDesc = "结束倒计时：";
				break;
			case 3: 
				if ((tacticianWrapper_.cupMatch == 1 || tacticianWrapper_.cupMatch == 3) && tacticianWrapper_.curRound < 4)
				{
					showStateTime = tacticianWrapper_.lastEndTime;
					stateDesc = "下轮倒计时：";
				}
				else
				{
					showStateTime = tacticianWrapper_.closeTime;
					stateDesc = "关闭倒计时 ";
				}
				break;
			default:
				transform.CCClose(true);		
				break;
		}
		DateTime serverTimeNow = tacticianWrapper_.serverCurrentTime;
		// The difference is split into days, hours (0 to 23), minutes and seconds. For example, a
		// target 1 day, 2 hours, 3 minutes and 4 seconds ahead shows the day format with 1, 02, 03
		// and 04.
		if (showStateTime > serverTimeNow)
		{
			TimeSpan span = showStateTime - serverTimeNow;
			statedd = span.Days;
			statehh = span.Hours;
			statemm = span.Minutes;
			statess = span.Seconds;

			stateTimeStart = true;

			stateTimeText_.gameObject.SetActive(true);
			if (statedd > 0)
				stateTimeText_.text = string.Format(stateDesc+"{0}天{1}时{2}分{3}秒",statedd, statehh.ToString().PadLeft(2,'0'), statemm.ToString().PadLeft(2,'0'), statess.ToString().PadLeft(2,'0'));
			else
				stateTimeText_.text = string.Format(stateDesc+"{0}时{1}分{2}秒", statehh.ToString().PadLeft(2,'0'), statemm.ToString().PadLeft(2,'0'), statess.ToString().PadLeft(2,'0'));
		}
		else
		{
			// A target at or before server time hides the text instead of counting.
			stateTimeText_.text = "";
			stateTimeText_.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only modes 2 and 3 have a cooldown, and only while resetChallengeTime is after server time.
	/// Days and hours are kept for Update, but the text shows minutes and seconds only. For
	/// example, 1 hour, 5 minutes and 3 seconds left shows 05:03.
	/// </summary>
	private void showCDTime()
	{
		if ((tacticianWrapper_.cupMatch == 2 || tacticianWrapper_.cupMatch == 3) && tacticianWrapper_.resetChallengeTime > tacticianWrapper_.serverCurrentTime)
		{
			TimeSpan span = tacticianWrapper_.resetChallengeTime - tacticianWrapper_.serverCurrentTime;
			cdstatedd = span.Days;
			cdstatehh = span.Hours;
			cdstatemm = span.Minutes;
			cdstatess = span.Seconds;

			cdstateTimeStart = true;

			battleCDObj_.gameObject.SetActive(true);
			battleCDText_.text = string.Format("{0}:{1}",  cdstatemm.ToString().PadLeft(2,'0'), cdstatess.ToString().PadLeft(2,'0'));
		}
		else
		{
			battleCDText_.text = "";
			battleCDObj_.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fetches the rank list for the current cup mode. Slot i gets entry i, or null past the end of
	/// the list. Cup modes 1 and 3 use the cup rank type. The same response then fills the side
	/// rank group.
	/// </summary>
	protected IEnumerator ShowTopRank()
	{
		GetTacticianRankWrapper wrapper_getTacticianRank = new GetTacticianRankWrapper();
		wrapper_getTacticianRank.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper_getTacticianRank.sync());
		if (wrapper_getTacticianRank.hasServerError)
		{
			yield break;
		}
		wrapper_getTacticianRank.syncToMemory();
		
		for (int i = 0,iMax = ladderTournamentItem_.Length; i < iMax; ++i)
		{
			TacticianData data = null;
			if (wrapper_getTacticianRank.tacticianDataList != null && wrapper_getTacticianRank.tacticianDataList.Length > i)
			{
				data = wrapper_getTacticianRank.tacticianDataList[i];
			}
			if (tacticianWrapper_.cupMatch == 1 || tacticianWrapper_.cupMatch == 3)
			{
				ladderTournamentItem_[i].loadData(data, i, HotspotRankType.TacticianRankCup);
			}
			else
			{
				ladderTournamentItem_[i].loadData(data, i, HotspotRankType.TacticianRank);
			}
		}
		
		ShowLeftRank(wrapper_getTacticianRank);
	}

	protected void ShowLeftRank(GetTacticianRankWrapper wrapper)
	{
		// A record whose clubId is 0 or below counts as no own record.
		TacticianData myData = wrapper.myTacticianData;
		if (myData != null && myData.clubId <= 0)
		{
			myData = null;
		}
		
		PlayerClubData data = GM.current.playerClub;
		HomePageRankData[] rankData = data.GetHomePageRankData<SuperArenaData>(wrapper.tacticianDataList, myData, true, 11);
		rankHomePageGroup_.load(9, rankData, true, (tacticianWrapper_.cupMatch == 1 || tacticianWrapper_.cupMatch == 3));
	}

	/// <summary>
	/// Called with no argument, it hides the red point.
	/// </summary>
	public void showRedPoint(bool isShow = false)
	{
		redPoint_.SetActive(isShow);
	}

	/// <summary>
	/// Hides both buttons by setting their scale to zero; IELoadData's CCScaleTo action runs on
	/// them again on the next load.
	/// </summary>
	public void hideLineUpButton()
	{
		lineUpButton_.transform.localScale = Vector3.zero;
		matchLogButton_.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Each of modes 0 to 3 loads its own rule type and title. Any other mode leaves the rule board
	/// open with nothing loaded.
	/// </summary>
	protected void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		LeagueRule board = CMM.current.ui.show<LeagueRule>();
		if (tacticianWrapper_.cupMatch == 1)
		{
			board.load(RuleType.TacticianCup);
			board.setTitleText("战术大师杯赛规则");
		}
		else if (tacticianWrapper_.cupMatch == 2)
		{
			board.load(RuleType.TacticianSpeed);
			board.setTitleText("战术大师规则");
		}
		else if (tacticianWrapper_.cupMatch == 0)
		{
			board.load(RuleType.Tactician);
			board.setTitleText("战术大师规则");
		}
		else if (tacticianWrapper_.cupMatch ==3)
		{
			board.load(RuleType.TacticianSpeedCup);
			board.setTitleText("战术大师杯赛规则");
		}


	}

	/// <summary>
	/// Cup modes 1 and 3 open the cup log; all other modes open the regular log.
	/// </summary>
	protected void matchLogClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		LadderTournamentLogBoard board = CMM.current.ui.show<LadderTournamentLogBoard>();
		if (tacticianWrapper_.cupMatch == 1 || tacticianWrapper_.cupMatch == 3)
		{
			board.LoadData(HotspotLogType.TacticianLogCupMatch);	
		}
		else
		{
			board.LoadData(HotspotLogType.TacticianLog);	
		}
		
	}
	

	
	/// <summary>
	/// Blocks players who have not joined, and stages 3 and 4. The sell board gets the cached
	/// lineup data, whose fields are still null if no lineup fetch has succeeded.
	/// </summary>
	private void SellCardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (tacticianWrapper_.isJoin == 0)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("您没有报名！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 3)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛已经结束！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 4)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("活动已经结束！")), 1.5f);
			return;
		}
		CMM.current.ui.showScale<TacticianSellCardBoard>(transform).loadData(this, lineup_, lineupGuest_, cards_, tacticianCardPrices_);
	}

	/// <summary>
	/// The 50 only appears in the confirm text; the reset request itself sends only cupMatch.
	/// </summary>
	private void resetCDTimeClick()
	{
		int dimondNum = 50;
		string messageText = string.Format("是否花费{0}钻石重置CD时间？", dimondNum);
		ControllableConfirmBoard board =  CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(messageText));
		board.OnConfirm = () => { StartCoroutine(IEResetChallengeTime(board)); };
	}

	/// <summary>
	/// On a server error the guard is cleared and the confirm board stays open. On success the new
	/// reset time is stored, the board closes, the cooldown stops, and a full refresh runs.
	/// </summary>
	protected IEnumerator IEResetChallengeTime(ControllableConfirmBoard board)
	{
		if (isExe2)
			yield break;
		isExe2 = true;

		TacticianResetChallengeTimeWrapper wrapper = new TacticianResetChallengeTimeWrapper();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isExe2 = false;
			yield break;
		}
		wrapper.syncToMemory();
		tacticianWrapper_.resetChallengeTime = wrapper.resetChallengeTime;
		board.gameObject.transform.CCClose(true);
		
		cdstateTimeStart = false;
		battleCDText_.text = "";
		battleCDObj_.gameObject.SetActive(false);
		
		StartCoroutine(RefreshData());
		
		isExe2 = false;
	}

	/// <summary>
	/// The cost check uses the currency held in the shared playerClub, not the snapshot's
	/// myTacticianCurrency.
	/// </summary>
	private void RefreshCardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (tacticianWrapper_.isJoin == 0)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("您没有报名！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 3)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛已经结束！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 4)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("活动已经结束！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.costTacticianCurrency > GM.current.playerClub.myTacticianCurrency)
		{
			CMM.current.ui.showSingletonMessage("战术币不足，请参与比赛获得战术币。", 1.5f);
			return;
		}
		
		string messageText = string.Format("是否花费{0}战术币刷新球员？",tacticianWrapper_.costTacticianCurrency);
		ControllableConfirmBoard board =  CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(messageText));
		board.OnConfirm = () => { StartCoroutine(IERefreshCardClick(board)); };
	}

	/// <summary>
	/// On success only the currency and buy cards in the snapshot are updated, and the card area is
	/// redrawn; no full refresh runs. On error the confirm board stays open.
	/// </summary>
	protected IEnumerator IERefreshCardClick(ControllableConfirmBoard board)
	{
		if (isExe1)
			yield break;
		isExe1 = true;

		RefreshCurAddCardListWrapper wrapper = new RefreshCurAddCardListWrapper();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isExe1 = false;
			yield break;
		}
		wrapper.syncToMemory();
		
		tacticianWrapper_.myTacticianCurrency = wrapper.myTacticianCurrency;
		tacticianWrapper_.tacticianBuyCards = wrapper.tacticianBuyCards;
		
		board.gameObject.transform.CCClose(true);

		RefreshDataAfterRefreshCard();
		
		isExe1 = false;
	}

	private void RefreshDataAfterRefreshCard()
	{
		tacticianCurrency_.text = tacticianWrapper_.myTacticianCurrency.ToString();
		LoadCardData(tacticianWrapper_);
	}
	
	
	

	/// <summary>
	/// Checks run in this order: not joined, stage 1, stage 3, stage 4. Only stage 2 can reach the
	/// confirm board, and only with battles left and, in mode 2, no cooldown running.
	/// </summary>
	private void battleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (tacticianWrapper_.isJoin == 0)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("您没有报名！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 1)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛尚未开始，请耐心等待！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 3)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛已经结束！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 4)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("活动已经结束！")), 1.5f);
			return;
		}
		
		if (tacticianWrapper_.isJoin == 1 && tacticianWrapper_.stage == 2)
		{
			if (tacticianWrapper_.battleTime <= 0)
			{
				CMM.current.ui.showSingletonMessage(string.Format(l.localize("挑战次数已用完!")), 1.5f);
				return;
			}

			if (tacticianWrapper_.cupMatch == 2 && tacticianWrapper_.resetChallengeTime > tacticianWrapper_.serverCurrentTime)
			{
				CMM.current.ui.showSingletonMessage(string.Format(l.localize("退出比赛CD中，不能挑战!")), 1.5f);
				return;
			}
			ControllableConfirmBoard board =  CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", "确定发起挑战？");
			board.OnConfirm = () => { StartCoroutine(IEBattleClick(board)); };
		}
		
	}
	


	/// <summary>
	/// Requests an opponent and starts the match. Team B's header comes from the response club.
	/// Team A is built from getLineup and the shared playerClub fields. Both are stored on
	/// playerClub before the core game scene loads.
	/// </summary>
	protected IEnumerator IEBattleClick(ControllableConfirmBoard board)
	{
		if (isExe)
			yield break;
		isExe = true;

		TacticianChallengeWrapper wrapper = new TacticianChallengeWrapper();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isExe = false;
			yield break;
		}
		wrapper.syncToMemory();

		GM.current.setDelivery(wrapper);

		TeamDataInfo teamBData = new TeamDataInfo();
		teamBData.clubName = wrapper.tacticianClub.clubName;
		teamBData.badgeId = wrapper.tacticianClub.badgeId;
		teamBData.borderId = wrapper.tacticianClub.borderId;
		teamBData.jerseyId = wrapper.tacticianClub.jerseyId;
		teamBData.coachId = wrapper.tacticianClub.coachId;

		teamBData.matchType = MatchType.Tactician;

		// Team B's cards and lineup are read from playerClub after syncToMemory.
		teamBData.cards = GM.current.playerClub.tacticianCards;

		teamBData.lineup = GM.current.playerClub.tacticianLineup;

		GM.current.resetLastShowBoard();
		// Records this board's name as the board to show after the match.
		GM.current.lastShowBoard = "TacticianMainBoard";
		
		board.gameObject.transform.CCClose(true);

		CoreGameManager.currentMatchType = teamBData.matchType;
		CMM.current.ui.show<LoadingBoard>();
		// Waits 0.7 seconds after the loading board appears before the match data is built.
		yield return new WaitForSeconds(0.7f);
		
		
		// Uses lineup_, which needs a lineup fetch or SetLineup to have happened first.
		TacticianMyTeam lineup = getLineup();
		TeamData teamAData = new TeamData();
		teamAData.name = GM.current.playerClub.name;
		teamAData.badgeId = GM.current.playerClub.badgeId;
		teamAData.jerseyId = GM.current.playerClub.jerseyId;
		teamAData.borderId = GM.current.playerClub.borderId;
		Coach coachA = CCEntityFactory.create<Coach>(lineup.coachId);
		int coachPointA = coachA.points;
		teamAData.points = coachPointA;
		// When infiniteSkill is 1, both teams get 500 points instead of their coach's points.
		if (tacticianWrapper_.infiniteSkill == 1)
		{
			teamAData.points = 500;
		}
		teamAData.lineup = lineup.cloneField<TacticianMyTeam>();
		// Team A gets its own starting-id array, so it does not share lineup_'s array.
		teamAData.lineup.cardStartingIds = new int[lineup.cardStartingIds.Length];
		for (int i = 0; i < lineup.cardStartingIds.Length; i++)
		{
			teamAData.lineup.cardStartingIds[i] = lineup.cardStartingIds[i];
		}

		// A negative skillHomeOdds means 100 for the match; other values are copied unchanged.
		for (int i = 0; i < GM.current.playerClub.tacticianMyCards.Length; i++)
		{
			if (GM.current.playerClub.tacticianMyCards[i].skillHomeOdds < 0)
			{
				GM.current.playerClub.tacticianMyCards[i].coreGameSkillHomeOdds = 100;
			}
			else
			{
				GM.current.playerClub.tacticianMyCards[i].coreGameSkillHomeOdds  = GM.current.playerClub.tacticianMyCards[i].skillHomeOdds;
			}
		}


		// Team A's unused fields get the same -99 or null values that IELoadData writes to the
		// general game fields.
		GM.current.playerClub.gameCaptainCardIdTeamA = -99;
		GM.current.playerClub.gameLendCardIdsTeamA = null;

			
		GM.current.playerClub.gameSecretaryClothIdTeamA = -99;
		GM.current.playerClub.gameSecretaryFashionClothIdTeamA = -99;

		GM.current.playerClub.gameTotalCardListTeamA = GM.current.playerClub.gameTotalCardList;
		
		GM.current.playerClub.gameLotBuffInfoTeamA = null;
		// The formation buff is looked up by team A's formation; if nothing matches, the result is
		// null.
		if (GM.current.playerClub.gameformationBuffs != null)
		{
			GM.current.playerClub.gameFormationBuffTeamA = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == teamAData.lineup.formationId);
		}
		else
		{
			GM.current.playerClub.gameFormationBuffTeamA = null;
		}
		
		GM.current.playerClub.gameCardStartingIdsTeamA = lineup.cardStartingIds;

		teamAData.totalAbility = 0;
		GM.current.playerClub.teamDataA = teamAData;


			
		TeamData teamBData2 = new TeamData();
		teamBData2.name = teamBData.clubName;
		teamBData2.badgeId = teamBData.badgeId;
		teamBData2.jerseyId = teamBData.jerseyId;
		// If both jerseys have the same color type, team B switches to its backup jersey id.
		if (teamAData.jersey.colorType == teamBData2.jersey.colorType)
		{
			teamBData2.jerseyId = teamBData2.jersey.backupId;
		}
		teamBData2.borderId = teamBData.borderId;
		Coach coachB = CCEntityFactory.create<Coach>(teamBData.coachId);
		int coachPointB = coachB.points;
		teamBData2.points = coachPointB;
		if (tacticianWrapper_.infiniteSkill == 1)
		{
			teamBData2.points = 500;
		}


		teamBData2.lineup = teamBData.lineup;

		// Team B's match fields are taken from the temporary fields on its lineup. An empty lend
		// list is stored as null.
		GM.current.playerClub.gameCaptainCardIdTeamB = teamBData.lineup.tmpCaptainCardId;
		if (teamBData.lineup.tmpLendCardIdInfos != null && teamBData.lineup.tmpLendCardIdInfos.Length != 0)
		{
			GM.current.playerClub.gameLendCardIdsTeamB = teamBData.lineup.tmpLendCardIdInfos;
		}
		else
		{
			GM.current.playerClub.gameLendCardIdsTeamB = null;
		}

			
		GM.current.playerClub.gameSecretaryClothIdTeamB = teamBData.lineup.tmpSecretaryClothId;
		GM.current.playerClub.gameSecretaryFashionClothIdTeamB = teamBData.lineup.tmpSecretaryFashionClothId;
		GM.current.playerClub.gameTotalCardListTeamB = teamBData.lineup.tmpTotalCardList;
		GM.current.playerClub.gameFormationBuffTeamB = teamBData.lineup.tmpFormationBuff;
		GM.current.playerClub.gameCardStartingIdsTeamB = teamBData.lineup.cardStartingIds;
		GM.current.playerClub.gameLotBuffInfoTeamB = null;

		// The speed-game flag is only set here, for mode 2; it is not cleared here for other
		// modes.
		if(tacticianWrapper_.cupMatch == 2)
		{
			GM.current.playerClub.isTacticsMasterSpeedGame=true;
		}

		GM.current.playerClub.teamDataB = teamBData2;

		GM.current.playerClub.LoadingBusy = true;
		ScoreBoard.startime = false;
		GM.current.playerClub.qualifyCoutdown = DateTime.Now;
		CMM.current.LoadSceneLevel(CMSceneLevel.CoreGame);
		
		// The guard is cleared right after the scene load is requested.
		isExe = false;

	}
	
	/// <summary>
	/// Called by the lineup board. The cast throws if the lineup is not a TacticianMyTeam. The
	/// current formation buffs are kept for IELoadData's restore branch.
	/// </summary>
	public void SetLineup(Lineup lineup)
	{
		lineup_ = (TacticianMyTeam)lineup;
		gameformationBuffs_ = GM.current.playerClub.gameformationBuffs;
		GM.current.playerClub.tacticianMyLineup=lineup_;
	}

	public TacticianMyTeam getLineup()
	{
		return lineup_;
	}

	/// <summary>
	/// needToGetLineUpData is set before the checks, so the next IELoadData refetches lineup data
	/// even when this click is rejected.
	/// </summary>
	private void LineupClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		needToGetLineUpData = true;
		if (tacticianWrapper_.isJoin == 0)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("您没有报名！")), 1.5f);
			return;
		}
		
		if (tacticianWrapper_.stage == 3)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛已经结束！")), 1.5f);
			return;
		}

		if (tacticianWrapper_.stage == 4)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("活动已经结束！")), 1.5f);
			return;
		}
		showRedPoint(false);

		GM.current.playerClub.isSignUpNew = false;
		lineUpFx_.SetActive(GM.current.playerClub.isSignUpNew);

		// The lineup board gets this board so it can call SetLineup back.
		LineupBoard lineupBoard = CMM.current.ui.showScale<LineupBoard>();
		lineupBoard.setTacticianMainBoard(this);
		lineupBoard.loadData(lineup_, lineupGuest_, cards_, LineupMatchType.Tactics);
	}
	
	/// <summary>
	/// This handler only syncs the lineup.
	/// </summary>
	private void CloseClick()
	{
		GM.current.playerClub.syncLineup();
	}
	
	/// <summary>
	/// Each countdown ticks once more than a second has gathered. The counter then resets to zero
	/// and drops the extra time, so each tick takes slightly more than a second.
	/// </summary>
	private void Update()
	{
		if (stateTimeStart)
		{
			stateelapsedTime_ += Time.deltaTime;

			if (stateelapsedTime_ > 1.0f)
			{
				stateelapsedTime_ = 0;
				
				// Borrows through the units like a clock. For example, 1 day and 0:00:00 becomes 0
				// days and 23:59:59; 0:01:00 becomes 0:00:59.
				if (statess <= 0)
				{
					if (statemm <= 0)
					{
						if (statehh <= 0)
						{
							if (statedd <= 0)
							{
								// At zero the countdown stops and its text hides. Stage 4 closes
								// the board; any other stage refetches, which reseeds the timer
								// for the next stage.
								stateTimeStart = false;
								
								stateTimeText_.text = "";
								stateTimeText_.gameObject.SetActive(false);
								if (tacticianWrapper_.stage == 4)
								{
									transform.CCClose(true);
								}
								else
								{
									StartCoroutine(RefreshData());
								}
							}
							else
							{
								statedd--;
								statehh = 23;
								statemm = 59;
								statess = 59;
							}
						}
						else
						{
							statehh--;
							statemm = 59;
							statess = 59;
						}
					}
					else
					{
						statemm--;
						statess = 59;
					}
				}
				else
				{
					statess--;
				}

				// The text is rewritten only while the countdown still runs, so the hidden text
				// stays empty after it ends.
				if (stateTimeStart)
				{
					if (statedd > 0)
						stateTimeText_.text = string.Format(stateDesc + "{0}天{1}时{2}分{3}秒", statedd.ToString(), statehh.ToString().PadLeft(2, '0'), statemm.ToString().PadLeft(2, '0'), statess.ToString().PadLeft(2, '0'));
					else
						stateTimeText_.text = string.Format(stateDesc + "{0}时{1}分{2}秒", statehh.ToString().PadLeft(2, '0'), statemm.ToString().PadLeft(2, '0'), statess.ToString().PadLeft(2, '0'));
				}
			}
		}
		
		if (cdstateTimeStart)
		{
			cdstateelapsedTime_ += Time.deltaTime;

			if (cdstateelapsedTime_ > 1.0f)
			{
				cdstateelapsedTime_ = 0;
				
				if (cdstatess <= 0)
				{
					if (cdstatemm <= 0)
					{
						if (cdstatehh <= 0)
						{
							if (cdstatedd <= 0)
							{
								// When the cooldown ends it hides and a full refresh runs, which
								// redraws the battle button.
								cdstateTimeStart = false;
								
								battleCDText_.text = "";
								battleCDObj_.gameObject.SetActive(false);
								StartCoroutine(RefreshData());
							}
							else
							{
								cdstatedd--;
								cdstatehh = 23;
								cdstatemm = 59;
								cdstatess = 59;
							}
						}
						else
						{
							cdstatehh--;
							cdstatemm = 59;
							cdstatess = 59;
						}
					}
					else
					{
						cdstatemm--;
						cdstatess = 59;
					}
				}
				else
				{
					cdstatess--;
				}

				if (cdstateTimeStart)
				{
					// Only minutes and seconds are shown, as in showCDTime.
					battleCDText_.text = string.Format("{0}:{1}",  cdstatemm.ToString().PadLeft(2,'0'), cdstatess.ToString().PadLeft(2,'0'));
				}
			}
		}
	}
}
