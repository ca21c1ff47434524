/*
 * Drives the lineup screen: it holds a home and a guest lineup, shows one of them in the lineup
 * area, and fills either a bench panel or a rent panel with card items, depending on the selected
 * tab. The four-argument loadData picks the side from playerClub.isGuest and passes it to the
 * single-lineup loadData. That overload snapshots the starters, reloads the lineup area and starts
 * the reload coroutine that fills the panels. Edits go back through server wrappers that are
 * awaited one after another, and the chain that runs depends on matchType_ (None, Tactics or
 * Battle). tempRentCardDic_ links borrowed cards to the own cards locked to them and is rebuilt
 * from the rent panel before saves. backTapped saves, resets the side to home and closes the
 * board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using IFix.Core;
using DG.Tweening;
using System.IO;

public class LineupBoard : CCTabs {												//阵容面板
	[SerializeField] protected internal LineupArea lineupArea = null;			//球员阵容区
	[SerializeField] protected internal BenchCardContent benchCardContent = null;
	[SerializeField] protected internal PrepCardConent prepCardConent = null;	//备选球员区
	/// <summary>
	/// Same component type as prepCardConent; reload activates the parent of one of the two panels
	/// and deactivates the other's.
	/// </summary>
	[SerializeField] protected internal PrepCardConent rentCardConent = null;	//租借球员区
	[SerializeField] protected internal TacticAndFormationArea tacticAndFormationArea = null;	//战术区和阵型区
	[SerializeField] protected internal LineupTip lineupTip = null;				//阵容提示条
	[SerializeField] protected GameObject leftPart_ = null;						//左声调球员部分
	[SerializeField] protected GameObject rightPart_ = null;					//右声调球员部分
	[SerializeField] protected Button homeButton_ = null;	//主场
	[SerializeField] private GameObject homeSelect_;
	[SerializeField] private GameObject homeUnselect_;
	[SerializeField] private GameObject guestSelect_;
	[SerializeField] private GameObject guestUnselect_;
	[SerializeField] protected Button guestButton_ = null;	//客场
	[SerializeField] protected Button homeToGuestCopyButton_;	//主场复制到客场按钮
	[SerializeField] protected Button guestToHomeCopyButton_;	//客场复制到主场按钮
	[SerializeField] protected GameObject homeToGuestCopyBtnFx_;	//主场复制到客场按钮光效
	[SerializeField] protected GameObject guestToHomeCopyBtnFx_;	//客场复制到主场按钮光效
	[SerializeField] protected GameObject lineupSameImage_;		//阵容一样标记
	
	[SerializeField] protected Image BGImageHome_;
	[SerializeField] protected Image BGImageGuest_;
	
	[SerializeField] protected Button girlBuffButton_;//女秘书buff
	[SerializeField] protected Button captainBuffButton_;//队长buff
	[SerializeField] protected Button[] rentCardSkillButtons_;//租借球员技能buff
	[SerializeField] protected Button guildBuffButton_;//公会buff
	[SerializeField] protected LineUpLotsBuff lineUpLotsBuff_;
	
	[SerializeField] protected Image girlBuffImage_;//女秘书buff
	[SerializeField] protected Image captainBuffImage_;//队长buff
	[SerializeField] protected Image ClubImage_;//球队技能
	
	[SerializeField] protected Image[] rentBuffImages_;//租借球员技能
	[SerializeField] protected Image RentClubImage_;//租借球员球队技能
	
	[SerializeField] protected Image GuildBuffImage_;//公会技能
	
	[SerializeField] protected Image FWRedPoint;
	[SerializeField] protected Image GKRedPoint;
	[SerializeField] protected Image DFRedPoint;
	[SerializeField] protected Image MFRedPoint;
	
	[SerializeField] protected Button backButton_;
	[SerializeField] public Text NO_rentCard;
	[SerializeField] protected Image logoImage_;
	[SerializeField] protected Button shareButton_;

	[SerializeField] protected GameObject prepPanel_;
	[SerializeField] protected GameObject rentPanel_;
	[SerializeField] protected GameObject homeGuestPanel_;
	[SerializeField] protected GameObject copyPanel_;
	[SerializeField] protected GameObject replacePanel_;
	[SerializeField] public Text replaceNumber_;

	[SerializeField] protected Button revertButton_;
	
	public Sprite captainNoBuffImage_;
	
	/// <summary>
	/// The lineup being edited right now, home or guest, as chosen in the four-argument loadData
	/// from playerClub.isGuest; getLineupData returns it and the placement and tactician saves read
	/// from it.
	/// </summary>
	private Lineup lineup_;
	private bool isSaveServer_;
	
	private LineupType lineupType_;
	public int tempFormationId;
	public bool fromRentBoard = false;
	
	private LineupMatchType matchType_;
	
	/// <summary>
	/// Stays -1 until loadData receives another value; a -1 argument keeps whatever id was stored
	/// earlier.
	/// </summary>
	private int matchSmallId_ = -1;
	/// <summary>
	/// The last clicked tab that implements ILineupCardBagData. While it is null, the bench shows
	/// every prep card as sorted by benchCardSorted.
	/// </summary>
	private ILineupCardBagData data_;
	
	/// <summary>
	/// Keys are rent cards; each value is the own card locked to that rent card, or null when there
	/// is none. Entries are added while the rent panel fills, their values are refreshed from the
	/// panel by getRentCardDic, and the pairs are sent as locked ids when the lineup is saved.
	/// </summary>
	private Dictionary<Card, Card> tempRentCardDic_;
	
	/// <summary>
	/// Cards whose id is above playerClub.rentIdAdds, sorted by id and picked by SetRentCard; the
	/// rent skill buttons and icons index into this array.
	/// </summary>
	public Card[] rentCards;
	public bool isOneKeyClick = false;

	/// <summary>
	/// Records which panel reload filled last. It starts true, so the first reload started from
	/// loadData fills the rent panel.
	/// </summary>
	private bool isRentTabNow = true;
	protected override void Awake(){												//生命に代わる初期化処理
		tempRentCardDic_ = new Dictionary<Card, Card>();
		base.Awake();

		for (int i = 0; i<rentCardSkillButtons_.Length;i++)
		{
			// Each listener captures its own copy of i. Capturing the shared loop variable would
			// make every button pass rentCardSkillButtons_.Length.
			int index = i;
			rentCardSkillButtons_[i].onClick.AddListener(()=>{
				rentCardSkillButton_click(index);
			});
		}
	}

	/// <summary>
	/// Runs as a coroutine. Waiting for the end of the first frame lets a loadData call made in
	/// that frame set matchType_ and both lineups before this code reads them.
	/// </summary>
	IEnumerator Start()												//生命に代わる初期化(全てのUpdate処理の前にCoroutine方式で1度だけ呼ばれる)
	{
		yield return new WaitForEndOfFrame();

		BGImageGuest_.gameObject.SetActive(false);
		BGImageHome_.gameObject.SetActive(true);
		
		shareButton_.onClick.AddListener(shareButton_click);
		
		revertButton_.onClick.AddListener(revertButton_Click);
		backButton_.onClick.AddListener(OnBackTapped);

		logoImage_.gameObject.SetActive(false);
		shareButton_.gameObject.SetActive(false);

		// The secretary badge uses the fashion sprite only when a fashion cloth id above 0 is set
		// and clothesState is 1; otherwise it uses the plain jersey badge.
		if (GM.current.playerClub.CanLoadAssistantJerseyModel)
		{
			if (matchType_ == LineupMatchType.None || matchType_ == LineupMatchType.Battle)
			{
				AssistantJersey Wear = GM.current.playerClub.GetWearAssistantJersey;
				if (Wear != null)
				{
					if (GM.current.playerClub.secretaryFashionClothId > 0 && GM.current.playerClub.clothesState == 1)
						girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(Wear.badgeId);
					else
						girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(Wear.badgeId);

				}
			}
		}
		
		
		// A guildSecretaryClothId of -99 hides the guild buff button; any other id shows that
		// jersey's badge in None and Battle modes.
		if (GM.current.playerClub.guildSecretaryClothId != -99)
		{
			if (matchType_ == LineupMatchType.None || matchType_ == LineupMatchType.Battle)
			{
				AssistantJersey jersey = GM.current.playerClub.GetAssistantJersey(GM.current.playerClub.guildSecretaryClothId);
				GuildBuffImage_.sprite =  CMM.current.ui.createSprite<AssistantJersey>(jersey.badgeId);
			}
		}
		else
		{
			guildBuffButton_.gameObject.SetActive(false);
		}

		// Lots buffs load for plain lineup editing and for battles that are not of Tactician type;
		// the Tactics screen skips them.
		if (matchType_ == LineupMatchType.None || 
		    (matchType_ == LineupMatchType.Battle && coreGameMatchType_ != MatchType.Tactician))
		{
			lineUpLotsBuff_.Load(OpenLineUpType.LineUp);
			if (CMM.current.isFirstForGM && GM.current.playerClub.level >= 3)
			{
				CMM.current.ui.show<GuideFirst>();
			}
			
		}
		
		// refreshCaptainSkill looks up the captain of lineupData_ or lineupGuestData_, so loadData
		// must already have set both.
		refreshCaptainSkill();

		// Waits about 0.2 s of unscaled time, so a changed timeScale does not stretch the wait.
		// The home, guest, copy and buff buttons get their listeners only after this wait, so taps
		// made earlier do nothing.
		const float tInckss = 0.2f;
		float tmpTime = 0f;
		while (tmpTime <= tInckss)
		{
			tmpTime += Time.unscaledDeltaTime;
			yield return new WaitForEndOfFrame();
		}

		refreshRedPoint();
		
		homeButton_.onClick.AddListener(homeButton_click);
		guestButton_.onClick.AddListener(guestButton_click);

		guestToHomeCopyBtnFx_.gameObject.SetActive(false);
		homeToGuestCopyBtnFx_.gameObject.SetActive(false);

		// In Battle the home/guest switch and the copy panel are hidden and the replace counter is
		// shown; every other mode gets the reverse.
		homeGuestPanel_.gameObject.SetActive(matchType_ != LineupMatchType.Battle);
		copyPanel_.gameObject.SetActive(matchType_ != LineupMatchType.Battle);
		replacePanel_.gameObject.SetActive(matchType_ == LineupMatchType.Battle);

		if (GM.current.playerClub.isAlreadyCopyLineup == 1)//初始化是否已复制
		{
			showSameImage();
		}
		else
		{
			hideSameImage();
		}
		
		homeToGuestCopyButton_.onClick.AddListener(homeToGuestCopyButton_click);
		guestToHomeCopyButton_.onClick.AddListener(guestToHomeCopyButton_click);
		
		girlBuffButton_.onClick.AddListener(girlBuffButton_click);
		captainBuffButton_.onClick.AddListener(captainBuffButton_click);
		
		guildBuffButton_.onClick.AddListener(guildBuffButton__click);
		
		StartCoroutine(IEGetFormationBuffsWrapper());
		
	}
	
	/// <summary>
	/// Card currently being dragged. This class only stores it and hands it back through the two
	/// accessors.
	/// </summary>
	private Card tmpDraggingCardItem_;
	public void setDraggingCardItem(Card tmpDraggingCardItem)
	{
		tmpDraggingCardItem_ = tmpDraggingCardItem;
	}

	public Card getDraggingCardItem()
	{
		return tmpDraggingCardItem_;
	}
	

	public Card[] getCards(){
		return allCards_;
	}

	public Lineup getLineupHomeData()
	{
		return lineupData_;
	}

	public Lineup getLineupGuestData()
	{
		return lineupGuestData_;
	}
	
	public LineupMatchType getLineupMatchType()
	{
		return matchType_;
	}

	public MatchType getcoreGameMatchType()
	{
		return coreGameMatchType_;
	}
	
	/// <summary>
	/// Snapshot of the home starting ids taken by initCardStartIds; backTapped compares the
	/// on-screen starters against it. It is fixed at 11 slots.
	/// </summary>
	private int[] initCardStartIds_ = new int[11];

	/// <summary>
	/// Copies every field of lineup_ into temporaryData_, and copies playerClub's originalCardIds
	/// and nowCardIds into fresh lists, so revertButton_Click can restore them after edits.
	/// loadData calls this only in Battle mode. The starting-id array has 11 slots, and the list
	/// loop reads nowCardIds at the indexes of originalCardIds, so nowCardIds must be at least as
	/// long.
	/// </summary>
	private void SaveLineupData()
	{
		temporaryData_ = new Lineup();
		temporaryData_.cardStartingIds = new int[11];
		
		temporaryData_.captainCardId = this.getLineupData().captainCardId;
		temporaryData_.coachId = this.getLineupData().coachId;
		temporaryData_.formationId = this.getLineupData().formationId;
		temporaryData_.freeKickCardId = this.getLineupData().freeKickCardId;
		temporaryData_.leftCornerKickCardId = this.getLineupData().leftCornerKickCardId;
		temporaryData_.leftLineThrowCardId = this.getLineupData().leftLineThrowCardId;
		temporaryData_.penaltyKickCardId = this.getLineupData().penaltyKickCardId;
		temporaryData_.rightCornerKickCardId = this.getLineupData().rightCornerKickCardId;
		temporaryData_.rightLineThrowCardId = this.getLineupData().rightLineThrowCardId;
		temporaryData_.strength = this.getLineupData().strength;
		temporaryData_.tacticsAttackId = this.getLineupData().tacticsAttackId;
		temporaryData_.tacticsDefendId = this.getLineupData().tacticsDefendId; 
		temporaryData_.newTacticsAttackId = this.getLineupData().newTacticsAttackId;
		temporaryData_.newTacticsDefendId = this.getLineupData().newTacticsDefendId;
		for (int i = 0; i < this.getLineupData().cardStartingIds.Length; i++)
		{
			temporaryData_.cardStartingIds[i] = this.getLineupData().cardStartingIds[i];
		}
		
		originalCardIds = new List<int>();
		nowCardIds = new List<int>();
		for (int i = 0; i < GM.current.playerClub.originalCardIds.Count; i++)
		{
			originalCardIds.Add(GM.current.playerClub.originalCardIds[i]);
			nowCardIds.Add(GM.current.playerClub.nowCardIds[i]);
		}
	}
	
	private Lineup temporaryData_;
	private List<int> originalCardIds;
	private List<int> nowCardIds;
	/// <summary>
	/// Writes the snapshot back into lineup_ field by field, using a new starting-id array so the
	/// snapshot's array is not shared. For each restored starter, coreGameSkillHomeOdds is reset to
	/// skillHomeOdds. Every starter id is expected to be among getCards(), because a missing id
	/// gives null from FirstOrDefault.
	/// </summary>
	private void loadSaveLineupData()
	{
		lineup_.cardStartingIds = new int[temporaryData_.cardStartingIds.Length];
		
		lineup_.captainCardId = temporaryData_.captainCardId;
		lineup_.coachId = temporaryData_.coachId;
		lineup_.formationId = temporaryData_.formationId;
		lineup_.freeKickCardId = temporaryData_.freeKickCardId;
		lineup_.leftCornerKickCardId = temporaryData_.leftCornerKickCardId;
		lineup_.leftLineThrowCardId = temporaryData_.leftLineThrowCardId;
		lineup_.penaltyKickCardId = temporaryData_.penaltyKickCardId;
		lineup_.rightCornerKickCardId = temporaryData_.rightCornerKickCardId;
		lineup_.rightLineThrowCardId = temporaryData_.rightLineThrowCardId;
		lineup_.strength = temporaryData_.strength;
		lineup_.tacticsAttackId = temporaryData_.tacticsAttackId;
		lineup_.tacticsDefendId = temporaryData_.tacticsDefendId;
		lineup_.newTacticsAttackId = temporaryData_.newTacticsAttackId;
		lineup_.newTacticsDefendId = temporaryData_.newTacticsDefendId;
		for (int i = 0; i < temporaryData_.cardStartingIds.Length; i++)
		{
			lineup_.cardStartingIds[i] = temporaryData_.cardStartingIds[i];
			var tmpCard = this.getCards().FirstOrDefault(a => a.id == temporaryData_.cardStartingIds[i]);
			tmpCard.coreGameSkillHomeOdds = tmpCard.skillHomeOdds;
		}
	}
	
	/// <summary>
	/// Shown only in Battle mode, where loadData has taken the snapshot. Restores lineup_ and the
	/// two id lists, forces the home side and drops the rent pairings. It then reruns the full
	/// loadData, which reloads the lineup area and takes a new snapshot from the restored data.
	/// </summary>
	public void revertButton_Click()
	{
		loadSaveLineupData();

		GM.current.playerClub.isGuest = false;
		// The playerClub lists now point at the snapshot lists themselves; the next SaveLineupData
		// call makes new copies.
		GM.current.playerClub.originalCardIds = originalCardIds;
		GM.current.playerClub.nowCardIds = nowCardIds;
		tempRentCardDic_.Clear();
		loadData(lineup_, lineupGuestData_, allCards_, LineupMatchType.Battle, coreGameMatchType_);
		this.tacticAndFormationArea.OnCardPositionChanged();
		
		// Passing true skips a second lineupArea.reload, because loadData above already did one.
		refreshCaptainSkill(true);
	}
	
	private Lineup lineupData_;
	private Lineup lineupGuestData_;

	private MatchType coreGameMatchType_;
	/// <summary>
	/// Entry point for the screen that opens the board. It stores both lineups and the card pool,
	/// then hands the side picked by playerClub.isGuest to the single-lineup overload with
	/// isSaveServer true, LineupType.None and matchSmallId -1, so an earlier matchSmallId_
	/// survives. tempFormationId starts from the home formation even when the guest side is shown.
	/// </summary>
	[IDTag(1)]
	public void loadData(Lineup lineup, Lineup lineupGuest, Card[] allCards, 
	                     LineupMatchType lineupMatchType = LineupMatchType.None, MatchType coreGameMatchType = MatchType.None)	
	{
		lineupData_ = lineup;
		lineupGuestData_ = lineupGuest;
		tempFormationId = lineup.formationId;
		allCards_ = allCards;
		
		matchType_ = lineupMatchType;
		coreGameMatchType_ = coreGameMatchType;

		revertButton_.gameObject.SetActive(lineupMatchType == LineupMatchType.Battle);

		if (GM.current.playerClub.isGuest)
		{
			loadData(lineupGuest, true, LineupType.None, -1);
		}
		else
		{
			loadData(lineup, true, LineupType.None, -1);
		}

		// Tactics screens and Tactician battles hide the left part; nothing in this class turns it
		// back on.
		if (lineupMatchType == LineupMatchType.Tactics || coreGameMatchType == MatchType.Tactician)
		{
			leftPart_.gameObject.SetActive(false);
		}

		// The Battle snapshot is taken after the inner loadData has set lineup_, so it captures
		// the side being shown.
		if (matchType_ == LineupMatchType.Battle)
		{
			SaveLineupData();
			setReplaceNumber();
		}
	}

	/// <summary>
	/// Shows 3 minus the number of entries in playerClub.nowCardIds; with one entry it reads 2.
	/// </summary>
	public void setReplaceNumber()
	{
		replaceNumber_.text = string.Format("{0}", 3-GM.current.playerClub.nowCardIds.Count);
	}
	
	private Card[] allCards_;

	/// <summary>
	/// Makes lineup the lineup_ edited on screen. The starter snapshot is taken only while the home
	/// side is shown, so loading the guest side never replaces it. After the guide checks and
	/// lineupArea.reload, it picks the formation buff that matches lineup.formationId (null when
	/// none matches). It then restarts the panel reload for whichever tab was shown last.
	/// </summary>
	[IDTag(0)]
	
	public void loadData(Lineup lineup, bool isSaveServer, LineupType lineupType, int matchSmallId)
	{
		lineup_ = lineup;
		isSaveServer_ = isSaveServer;
		lineupType_ = lineupType;
		if (!GM.current.playerClub.isGuest)
		{
			initCardStartIds();
		}
		
		if (matchSmallId != -1)
		{
			matchSmallId_ = matchSmallId;
		}
		
		if (GM.current.playerClub.needGuide(6300) && !GM.current.playerClub.needGuide(6301))
		{
			CMM.current.ui.show<GuideStep6_301>();
		}

		if (GM.current.playerClub.needGuide(6301) && !GM.current.playerClub.needGuide(2501))
		{
			CMM.current.ui.show<GuideStepSkillSetting>();
		}

		lineupArea.reload();

		if (GM.current.playerClub.isAlreadyCopyLineup == 1)//初始化是否已复制
		{
			showSameImage();
		}
		else
		{
			hideSameImage();
		}
		
		GM.current.playerClub.gameFormationBuff = GM.current.playerClub.gameformationBuffs.FirstOrDefault(a => a.formationId == lineup.formationId);
		StartCoroutine(reload(isRentTabNow));
	}

	public Lineup getLineupData(){
		return lineup_;
	}

	public bool IsSaveServer()
	{
		return isSaveServer_;
	}
	
	public int getMatchSmallId()
	{
		return matchSmallId_;
	}

	public LineupType getLinupType()
	{
		return lineupType_;
	}

	/// <summary>
	/// Only the golden-awards lineup type is written to disk; every other type returns without
	/// writing. The key joins the channel, area and account ids with underscores. The starting ids
	/// come from the cards currently in the lineup area, not from lineup_.
	/// </summary>
	public void saveLocal()
	{
		var userId = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		
		if (lineupType_ == LineupType.LineupGoldenAwardsMatch)
		{
			var data = DiskDataFactory.createFromDisk<GoldenAwardsMatchLineupData>(userId, GM.current.playerClub.id, LineupType.LineupGoldenAwardsMatch);
			data.cardStartingIds = generateCardStartingIds();
			data.save(userId, GM.current.playerClub.id, LineupType.LineupGoldenAwardsMatch);

		}
	}

    public void OnBackTapped()
    {
	    // The coroutine belongs to this board, so Unity stops it if the board's GameObject is
	    // deactivated partway through.
	    StartCoroutine(backTapped());	    
    }
    public IEnumerator backTapped()
    {
	    // isClick_ is set to true here and cleared only when the sync fails, so a second back tap,
	    // or a tap while a save is still running, does nothing.
	    if (isClick_)
	    {
		    yield break;
	    }
	    else
	    {
		    yield return null;
	    }
	    isClick_ = true;
        // lineup_.cardStartingIds is rewritten from the cards now in the lineup area before
        // branching, so every branch and the change check below use the on-screen order.
        lineup_.cardStartingIds = generateCardStartingIds();
        // None mode saves the placement takers and the lineup, then syncs the new-card flags. A
        // server error in the first two saves ends only that save and the flow continues. An error
        // in the last sync clears isClick_ and leaves the board open without resetting isGuest.
        if (matchType_ == LineupMatchType.None)
        {
	        yield return StartCoroutine(IEReturnPlacementBallersDataToServer());
	        yield return StartCoroutine( IESaveLineupToServer(false, false));
	        
	        GM.current.playerClub.syncLineup();
	        if (GM.current.playerClub.needGuide(2504) && !GM.current.playerClub.needGuide(2506))
	        {
		        GM.current.playerClub.closeGuide(2506);
		        CMM.current.ui.show<LeftToMain>();
	        }

	        CardSaveNewToOldWrapper wp_ = new CardSaveNewToOldWrapper();
	        yield return StartCoroutine(wp_.sync());
	        if (wp_.hasServerError)
	        {
		        isClick_ = false;
		        yield break;
	        }
		  
	        wp_.syncToMemory();
		    
	        if (GM.current != null && GM.current.im != null && Application.loadedLevel == 4)
	        {
		        GM.current.im.showPanel = true;
	        }
		    
	        GM.current.playerClub.syncLineup();

        }
        else if (matchType_ == LineupMatchType.Tactics)
        {
	        // Tactics mode clears the isNew flag on every card before saving, then passes
	        // lineupData_ to the tactician board if one was set.
	        for (int i = 0; i < allCards_.Length; i++)
	        {
		        allCards_[i].isNew = 0;
	        }
	        yield return StartCoroutine(IESaveTeciticianData());

	        if (tacticianMainBoard_ != null)
	        {
		        tacticianMainBoard_.SetLineup(lineupData_);
	        }
        }
        else if (matchType_ == LineupMatchType.Battle)
        {
	        // Battle mode sends nothing to the server. It writes the starters, the captain and the
	        // matching formation buff into playerClub's team-A fields, and for Tactician matches
	        // the captain becomes -99.
	        lineup_.cardStartingIds = generateCardStartingIds();

	        // Builds a comma-led list for the log; ids 4 and 9 give ",4,9".
	        string ss = "";
	        for (int i = 0; i < lineup_.cardStartingIds.Length; i++)
	        {
		        ss = ss + "," + lineup_.cardStartingIds[i];
	        }
	        Debug.Log("this.lineup_.cardStartingIds:" + ss);

	        GM.current.playerClub.gameCaptainCardIdTeamA = lineup_.captainCardId;
	        // When formationBuffs is null, the team-A buff is cleared rather than kept.
	        if(GM.current.playerClub.formationBuffs != null)
		        GM.current.playerClub.gameFormationBuffTeamA = GM.current.playerClub.formationBuffs.FirstOrDefault(a => a.formationId == lineup_.formationId);
	        else 
		        GM.current.playerClub.gameFormationBuffTeamA = null;
	        GM.current.playerClub.gameCardStartingIdsTeamA = lineup_.cardStartingIds;

	        if (coreGameMatchType_ == MatchType.Tactician)
	        {
		        GM.current.playerClub.gameCaptainCardIdTeamA = -99;
	        }
	        
	        // changeLineup_ is set through setChangeLineup; when it is unset, nothing is played.
	        if (changeLineup_ != null)
	        {
		        changeLineup_.play();
	        }

        }

        // isCardStartIdsChange returns false as soon as one slot differs from the snapshot, so
        // this marks isChangeBaller whenever a starter was moved or swapped. Once set to true, it
        // is not cleared here.
        if (!isCardStartIdsChange() && GM.current.playerClub.isChangeBaller == false)
        {
	        GM.current.playerClub.isChangeBaller = true;
        }
        Debug.Log("isChangeBaller:" + GM.current.playerClub.isChangeBaller.ToString());
        // The Dead Ball notice shows only in Battle mode.
        if (GM.current.playerClub.isChangeBaller == true && matchType_ == LineupMatchType.Battle)
        {
	        CMM.current.ui.showSingletonMessage("所有调整将在Dead Ball后生效！", 2.5f);
        }
        // Every path that reaches this point resets the side to home before the board closes.
        GM.current.playerClub.isGuest = false;
        transform.CCClose();
    }
    
	/// <summary>
	/// Copies lineup_'s starting ids into the 11-slot snapshot. A lineup with fewer ids leaves the
	/// remaining slots from the previous snapshot, and more than 11 ids would overrun the array.
	/// </summary>
	private void initCardStartIds()
	{
		for (int i = 0; i < lineup_.cardStartingIds.Length; i++)
		{
			initCardStartIds_[i] = lineup_.cardStartingIds[i];
		}
		string str = "";
		for (int i = 0; i < initCardStartIds_.Length; i++)
		{
			str = str+ "," +initCardStartIds_[i];
		}
		Debug.Log("initCardStartIds_:"+str);
	}

	/// <summary>
	/// Returns true only when every slot of lineup_.cardStartingIds equals the snapshot at the same
	/// index; the first mismatch returns false. Order matters: a snapshot of 10,11,… against a
	/// lineup of 11,10,… gives false.
	/// </summary>
	private bool isCardStartIdsChange()
	{
		bool isChange = true;
		for (int i = 0; i < lineup_.cardStartingIds.Length; i++)
		{
			if (initCardStartIds_[i] != lineup_.cardStartingIds[i])
			{
				isChange = false;
				break;
			}
		}

		return isChange;
	}

	private ChangeLineup changeLineup_;
	public void setChangeLineup(ChangeLineup changeLineup)
	{
		changeLineup_ = changeLineup;
	}
	
	private TacticianMainBoard tacticianMainBoard_;
	public void setTacticianMainBoard(TacticianMainBoard tacticianMainBoard)
	{
		tacticianMainBoard_ = tacticianMainBoard;
	}

	private bool isClick_;
	
	/// <summary>
	/// Reads the ids of the CardItem components under lineupArea in hierarchy order. The array
	/// therefore follows the on-screen slot order, and its length is the number of items present,
	/// not a fixed 11.
	/// </summary>
	public int[] generateCardStartingIds(){
		return lineupArea.GetComponentsInChildren<CardItem>().Select(a => a.getBagCard().id).ToArray();
	}

	/// <summary>
	/// Maps each id to playerClub's normal id and keeps the order; a null input gives null.
	/// </summary>
	public int[] generateCardStartingNormalIds(int[] cardIDs)
	{
		if (cardIDs != null)
		{
			var tmpIds = new List<int>();
			for (int i = 0; i < cardIDs.Length; i++)
			{
				var normalId = GM.current.playerClub.GetNormalIdByCardId(cardIDs[i]);
				tmpIds.Add(normalId);
			}
			
			return tmpIds.ToArray();	
		}
		return null;
	}
	
	public Card[] generateCardStartings(){
		return lineupArea.GetComponentsInChildren<CardItem>().Select(a => a.getBagCard()).ToArray();
	}

	public Card[] generateStartingCards()
	{
		return lineupArea.GetComponentsInChildren<CardItem>().Select(a => a.getBagCard()).ToArray();
	}
	
	/// <summary>
	/// Bench ids come from the CardItem components under benchCardContent, in hierarchy order.
	/// </summary>
	public int[] generateCardBenchIds()
	{
		return benchCardContent.GetComponentsInChildren<CardItem>().Select(a => a.getBagCard().id).ToArray();
	}

	public void showExchangeArea(){
		tacticAndFormationArea.hide();
	}

	public void hideExchangeArea(){
		tacticAndFormationArea.show();
	}


	/// <summary>
	/// Clears the copied flag and hides the same-lineup mark. The copy buttons change only while
	/// needGuide(2504) is true: the button that copies from the shown side appears and the other
	/// one hides, and their glows follow only above level 3. Otherwise the buttons keep their
	/// current state.
	/// </summary>
	public void hideSameImage()//隐藏阵容一样标记
	{
		GM.current.playerClub.isAlreadyCopyLineup = 0;
		if (GM.current.playerClub.needGuide(2504))
		{
			if (!GM.current.playerClub.isGuest)
			{
				guestToHomeCopyButton_.gameObject.SetActive(false);
				homeToGuestCopyButton_.gameObject.SetActive(true);
				if (GM.current.playerClub.level > 3)
				{
					guestToHomeCopyBtnFx_.gameObject.SetActive(false);
					homeToGuestCopyBtnFx_.gameObject.SetActive(true);
				}

			}
			else
			{
				guestToHomeCopyButton_.gameObject.SetActive(true);
				homeToGuestCopyButton_.gameObject.SetActive(false);
				if (GM.current.playerClub.level > 3)
				{
					guestToHomeCopyBtnFx_.gameObject.SetActive(true);
					homeToGuestCopyBtnFx_.gameObject.SetActive(false);
				}
			}

		}
		lineupSameImage_.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the copied flag and hides both copy buttons, so no copy can start until something shows
	/// them again.
	/// </summary>
	public void showSameImage()//显示阵容一样标记
	{
		GM.current.playerClub.isAlreadyCopyLineup = 1;
		guestToHomeCopyButton_.gameObject.SetActive(false);
		homeToGuestCopyButton_.gameObject.SetActive(false);
		lineupSameImage_.gameObject.SetActive(true);
	}

	/// <summary>
	/// Handles to the running bench and rent fill coroutines, kept so reload can stop a fill before
	/// starting another into the same panel.
	/// </summary>
	private IEnumerator reloadCardsIEnumerator;
	private IEnumerator reloadRentCardIEnumerator;

	/// <summary>
	/// Builds the prep list, which is all cards minus the starters, and in Battle also minus
	/// originalCardIds, then fills one panel. The rent panel is rebuilt only after a one-key fill
	/// or when tempRentCardDic_ is empty; when pairs are already recorded, the existing rent items
	/// stay as they are. The bench branch stops only the bench fill.
	/// </summary>
	protected IEnumerator reload(bool isRentCardTab)
	{
		isRentTabNow = isRentCardTab;
		Card[] prepCards;
		prepCards = getPrepCards(getCards(), generateCardStartingIds(), GM.current.playerClub.originalCardIds);
		if (isRentCardTab)
		{
			if (reloadRentCardIEnumerator != null)
				StopCoroutine(reloadRentCardIEnumerator);
			if (reloadCardsIEnumerator != null)
				StopCoroutine(reloadCardsIEnumerator);
		
			// Bench items are destroyed only when the bench panel was the active one.
			if (prepCardConent.transform.parent.gameObject.activeSelf)
			{
				prepCardConent.rectTrans_.CCRemoveAllChildrenImmediate();
			}

			rentCardConent.transform.parent.gameObject.SetActive(true);
			prepCardConent.transform.parent.gameObject.SetActive(false);
			// After a one-key fill the pairings are dropped, and the panel then lists only the
			// rentCards array, so no own card stays locked.
			if (isOneKeyClick)//如果点了一键上场
			{
				isOneKeyClick = false;
				tempRentCardDic_.Clear();
				reloadRentCardIEnumerator = reloadRentAfterOneKey(rentCards);
				yield return StartCoroutine(reloadRentCardIEnumerator);
			}
			else
			{
				if (tempRentCardDic_.Count == 0)
				{
					reloadRentCardIEnumerator = reloadRent(prepCards);
					yield return StartCoroutine(reloadRentCardIEnumerator);
				}
			}
		
		}
		else
		{
			if (reloadCardsIEnumerator != null)
				StopCoroutine(reloadCardsIEnumerator);
		
			rentCardConent.transform.parent.gameObject.SetActive(false);
			prepCardConent.transform.parent.gameObject.SetActive(true);
			Card[] AllPrepCards = GM.current.playerClub.benchCardSorted(prepCards, CardPostionMini.ST);
			// A selected tab supplies its own bench list; the sorted list is used only before any
			// tab has been clicked.
			Card[] benchCards = data_ == null ? AllPrepCards : data_.getBenchCards();
			reloadCardsIEnumerator = reloadAll(benchCards);
			yield return StartCoroutine(reloadCardsIEnumerator);
		}
	}
	
	
	/// <summary>
	/// Shows rent cards and own cards locked to a borrowed card, one per frame, and records each in
	/// tempRentCardDic_. A rent card maps to null, and a borrowed card found in rentCards maps to
	/// the own card locked to it. reload starts this only when the dictionary is empty, because
	/// Dictionary.Add throws on an existing key.
	/// </summary>
	protected IEnumerator reloadRent( Card[] prepCards) 
	{
		// SetRentCard must run first so that rentCards is current for NoRentCard and for the
		// GetRentCardById lookups below.
		SetRentCard();//初始化幕には
		NoRentCard();
		GameObject cardItemPrefab_ = CMM.current.ui.createPrefab<CardItem>();

		rentCardConent.rectTrans_.CCRemoveAllChildrenImmediate();
		int cardindex = -1;
		
		for (int i = 0; i < prepCards.Length; i++) {
			
			Card card = prepCards [i];
			LockedCardIdInfo info = lineup_.GetLockedCardsInfoById(card.id);
			if (GM.current.playerClub.isRentCardId(card.id) ||
			    info != null)
			{
				
				CardItem cardItem_ = CMM.current.ui.show<CardItem>(rentCardConent.rectTrans_.transform, cardItemPrefab_);

				cardItem_.dragResponseEnable = false;
				cardItem_.lineupBoard = this;

				cardItem_.loadData(card, false);
				cardItem_.onBenchCard(true);

				// For a locked own card the overlay shows the borrowed card's id; for a rent card
				// it shows the card's own id.
				int tmpBorrowCardId = info != null ? info.borrowCardId : card.id;
				if (matchType_ == LineupMatchType.None)
				{
					CMM.current.ui.show<RentCardItem>(cardItem_.transform).LoadData(tmpBorrowCardId);	
				}
				
				if(GM.current.playerClub.isRentCardId(card.id))
					tempRentCardDic_.Add(card, null);

				if (info != null)
				{
					Card tmp = GM.current.playerClub.GetRentCardById(rentCards, info.borrowCardId);
					if (tmp != null)
					{
						tempRentCardDic_.Add(tmp, card);
					}
				}

				cardindex++;

				// Items are appended, then moved to the index of their borrowCardInfos entry,
				// capped at the number already placed. If the first item shown (cardindex 0)
				// matches entry j 2, it goes to index 0; if the third item shown (cardindex 2)
				// matches entry j 0, it moves to index 0.
				var borrowCardInfos = GM.current.playerClub.borrowCardInfos;
				if (borrowCardInfos != null) {
					for (int j = 0, max = borrowCardInfos.Length; j < max; j++) {
						if (tmpBorrowCardId == borrowCardInfos [j].borrowCardId) {
							int ss = j < cardindex ? j : cardindex;//顺序游移后出现bug
							cardItem_.transform.SetSiblingIndex (ss);
							break;
						}
					}
				}

				yield return new WaitForEndOfFrame ();
	
			}
		}
	}
	
	
	/// <summary>
	/// Rent cards are told apart by id alone: every card with an id above rentIdAdds. With
	/// rentIdAdds 100000 and ids 7, 100003 and 100001, the result is 100001, 100003. Only None mode
	/// stores the list on playerClub, but the rent skill icons are refreshed in every mode.
	/// </summary>
	public void SetRentCard()
	{
		rentCards = getCards().Where(a => a.id > GM.current.playerClub.rentIdAdds).OrderBy(a => a.id).ToArray();
        
		if (matchType_ == LineupMatchType.None) {
			GM.current.playerClub.rentCards = rentCards;
		}
        
		refreshRentSkill(rentCards);
	}
	
	/// <summary>
	/// Returns cardsData minus the starting ids, and in Battle also minus removeIds; ids not
	/// present in cardsData are ignored. Card ids in cardsData must be unique, because
	/// Dictionary.Add throws on a repeat. Cards 1,2,3,4 with starter 2 and removeIds 4 in Battle
	/// give 1 and 3.
	/// </summary>
	public Card[] getPrepCards(Card[] cardsData, int[] cardStartingIds, List<int> removeIds)
	{
		Card[] cards = cardsData;
		
		Dictionary<int, Card> dic = new Dictionary<int, Card> ();
		for (int i = 0; i < cards.Length; i++) {
			Card card = cards [i];
			dic.Add (card.id, card);
		}

		for (int i = 0; i < cardStartingIds.Length; i++) {
			int cardid = cardStartingIds [i];
			if (dic.ContainsKey (cardid)) {
				dic.Remove (cardid);
			}
		}
        
		if (matchType_ == LineupMatchType.Battle && removeIds != null)
		{
			for (int i = 0; i < removeIds.Count; i++) {
				int cardid = removeIds [i];
				if (dic.ContainsKey (cardid)) {
					dic.Remove (cardid);
				}
			}
		}
		
		return dic.Values.ToArray ();
	}
	
	
	private void NoRentCard() {
		if (rentCards == null || rentCards.Length == 0) {
			NO_rentCard.gameObject.SetActive (true);
		} else {
			NO_rentCard.gameObject.SetActive (false);
		}
	}
	
	//一键上场后更新租借球员区
	protected IEnumerator reloadRentAfterOneKey(Card[] rentCards) 
	{

		// Unlike reloadRent, this shows only cards that pass isRentCardId and records each of them
		// with a null value, because reload cleared the pairings just before. The sibling ordering
		// follows the same capped rule.
		GameObject cardItemPrefab_ = CMM.current.ui.createPrefab<CardItem>();
		rentCardConent.rectTrans_.CCRemoveAllChildrenImmediate();
		int cardindex = -1;
		for (int i = 0; i < rentCards.Length; i++) {

			Card card = rentCards[i];
			
			if (GM.current.playerClub.isRentCardId(card.id)) {

				CardItem cardItem_ = CMM.current.ui.show<CardItem>(rentCardConent.rectTrans_.transform, cardItemPrefab_);

				cardItem_.dragResponseEnable = false;
				cardItem_.lineupBoard = this;

				cardItem_.loadData(card, false);

				cardItem_.onBenchCard(true);

				int tmpCardId = card.id;
				if (matchType_ == LineupMatchType.None) {
					RentCardItem rentItem = CMM.current.ui.show<RentCardItem>(cardItem_.transform);
					rentItem.LoadData (tmpCardId);
				}
				if (GM.current.playerClub.isRentCardId(card.id))
				{
					tempRentCardDic_.Add(card, null);
				}
				
				cardindex++;

				var borrowCardInfos = GM.current.playerClub.borrowCardInfos;
				if (borrowCardInfos != null) {
					for (int j = 0, max = borrowCardInfos.Length; j < max; j++) {
						if (tmpCardId == borrowCardInfos [j].borrowCardId) {
							int ss = j < cardindex ? j : cardindex;//顺序游移后出现bug
							cardItem_.transform.SetSiblingIndex (ss );
							break;
						}
					}
				}

				yield return new WaitForEndOfFrame ();

			}
			
		}
		
	}
	
	/// <summary>
	/// For a paired entry it matches the own (value) card's id; for an unpaired entry it matches
	/// the key's id. A paired borrowed card's id is therefore not matched. reloadAll uses this to
	/// keep these cards off the bench.
	/// </summary>
	private bool RentCardDicContains(int cardId)
	{
		bool result = false;
		foreach (KeyValuePair<Card,Card> kvp in this.tempRentCardDic_)
		{
			if (kvp.Value != null)
			{
				if (cardId == kvp.Value.id)
				{
					result = true;
					break;
				}
			}
			else
			{
				if (cardId == kvp.Key.id)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// On the rent tab the pairs are first refreshed from the panel. Recorded pairs become
	/// "borrowId_lockedId" strings, so key 100001 with value 25 gives "100001_25", and unpaired
	/// keys are left out. With no recorded entries, lineup_'s own lockedCardIdInfos are sent in the
	/// same format.
	/// </summary>
	public string[] getLockedCardIdInfos()
	{
		if (isRentTabNow)
		{
			Debug.Log("isRentTabNow==" + isRentTabNow);
			getRentCardDic();
		}
		
		List<string> result = new List<string>();
		if (tempRentCardDic_.Count > 0)
		{
			foreach (KeyValuePair<Card, Card> kvp in this.tempRentCardDic_)
			{
				Debug.Log("kvp.Key.id==" + kvp.Key.id);
				if (kvp.Value != null)
				{
					var lockedCardIdInfo = kvp.Key.id + "_" + kvp.Value.id;
					Debug.Log("lockedCardIdInfo==" + lockedCardIdInfo);
					result.Add(lockedCardIdInfo);
				}
			}
		}
		else
		{
			LockedCardIdInfo[] lockeds = lineup_.lockedCardIdInfos;
			if (lockeds != null && lockeds.Length > 0)
			{
				for (int i = 0, max = lockeds.Length; i < max; i++) {
					LockedCardIdInfo kvp = lockeds[i];
					var lockedCardIdInfo = kvp.borrowCardId + "_" + kvp.lockedCardId;
					Debug.Log("111lockedCardIdInfo==" + lockedCardIdInfo);
					result.Add(lockedCardIdInfo);
				}
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Works only on the rent tab. It finds the entry whose key or value has cardId and returns
	/// both ids, with lockedCardId 0 for an unpaired rent card; every other case returns null.
	/// </summary>
	public LockedCardIdInfo getTempLockedCardIdInfo(int cardId)
	{
		if (isRentTabNow)
		{
			getRentCardDic();
			if (tempRentCardDic_.Count > 0)
			{
				foreach (KeyValuePair<Card, Card> kvp in this.tempRentCardDic_)
				{
					if (kvp.Key.id == cardId ||
					    kvp.Value != null && kvp.Value.id == cardId)
					{
						return new LockedCardIdInfo(){borrowCardId = kvp.Key.id, lockedCardId = kvp.Value == null?0:kvp.Value.id};
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Reconciles tempRentCardDic_ with the items now in the rent panel. A rent card item clears
	/// its key's pairing, and an own card item that carries a RentCardItem overlay becomes the
	/// value of the key whose id equals the overlay's RentCardId. Keys are never added or removed
	/// here. When the panel is inactive, GetComponentsInChildren finds no items and the dictionary
	/// comes back unchanged.
	/// </summary>
	public Dictionary<Card, Card> getRentCardDic()
	{
		var cardItems = rentCardConent.GetComponentsInChildren<CardItem>();
		// The keys are copied to a list because setting a value while enumerating the dictionary's
		// key collection would throw.
		var tmpCards = new List<Card>(tempRentCardDic_.Keys);
		if (cardItems != null)
		{
			for (int i = 0, max = cardItems.Length; i < max; i++)
			{
				var cardBagItem = cardItems[i];
				var cardBag = cardBagItem.getBagCard();
				
				if (GM.current.playerClub.isRentCardId(cardBag.id))
				{
					if (tempRentCardDic_.ContainsKey(cardBag))
					{
						tempRentCardDic_[cardBag] = null;
					}
				}
				else
				{
					RentCardItem rentCardItem = cardBagItem.GetComponentInChildren<RentCardItem>();
					if (rentCardItem != null && tmpCards != null)
					{
						for (int j = 0,maxj=tmpCards.Count; j < maxj; j++)
						{
							if (tmpCards[j].id == rentCardItem.RentCardId)
							{
								tempRentCardDic_[tmpCards[j]] = cardBag;
								break;
							}
						}
					}
				}
			}
		}
		
		return tempRentCardDic_;
	}
	
	/// <summary>
	/// Fills the bench panel one card per frame. It skips rent cards and own cards tied to a rent
	/// card: those in tempRentCardDic_ when it has entries, otherwise those locked in lineup_.
	/// After the last card, a pending fromRentBoard request opens the placement screen once.
	/// </summary>
	protected IEnumerator reloadAll(Card[] benchCards) 
	{

		GameObject cardItemPrefab_ = CMM.current.ui.createPrefab<CardItem>();
		LineupBoard lineupBoardInstance_ = transform.CCFindInParents<LineupBoard>();
		yield return new WaitForEndOfFrame();

		prepCardConent.rectTrans_.CCRemoveAllChildrenImmediate();
		for (int i = 0; i < benchCards.Length; i++) 
		{
			Card card = benchCards [i];
			
			if (GM.current.playerClub.isRentCardId(card.id) || 
			    (tempRentCardDic_.Count > 0 && RentCardDicContains(card.id)) ||
			    (tempRentCardDic_.Count <= 0 && lineup_.GetLockedCardsInfoById(card.id) != null))
			{
				continue;
			}
			
			CardItem cardItem_ = CMM.current.ui.show<CardItem>(prepCardConent.rectTrans_.transform, cardItemPrefab_);
			cardItem_.dragResponseEnable = false;
			cardItem_.lineupBoard = lineupBoardInstance_;
			cardItem_.loadData(card, false);
			cardItem_.onBenchCard(true);
			yield return new WaitForEndOfFrame();
		}

		if (fromRentBoard)
		{
			fromRentBoard = false;
			tacticAndFormationArea.placementBallersClick();
		}
	}
	
	/// <summary>
	/// In None and Battle modes the captain icon follows the shown side's captain. Skill type 1
	/// reuses the club icon, type 2 uses the captain's country flag, and types 3 and 4 use the
	/// card's composed image. Other types keep the previous sprite, and a captainSkill of 0 shows
	/// captainNoBuffImage_. The captain id is expected among getCards(). Unless b_isCardItem is
	/// true, the lineup area is reloaded afterwards in every mode.
	/// </summary>
	public void refreshCaptainSkill(bool b_isCardItem = false)
	{
		if (matchType_ == LineupMatchType.None || matchType_ == LineupMatchType.Battle)
		{
			Card captainCard_;
			if (GM.current.playerClub.isGuest)
			{
				captainCard_ = getCards().FirstOrDefault(a => a.id == lineupGuestData_.captainCardId);
			}
			else
			{
				captainCard_ = getCards().FirstOrDefault(a => a.id == lineupData_.captainCardId);
			}
			
			if (captainCard_.captainSkill != 0)
			{
				CaptainSkill captainSkill_ = CCEntityFactory.create<CaptainSkill>(captainCard_.captainSkill);
				if (captainSkill_.type == 1)
				{
					captainBuffImage_.sprite = ClubImage_.sprite;
				}
				else if (captainSkill_.type == 2)
				{
					CardCountry cardCountry_ = CCEntityFactory.create<CardCountry>(captainSkill_.resId);
					captainBuffImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry,cardCountry_.resId);
				}
				else if (captainSkill_.type == 3)
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captainCard_.composeId);
				}
				else if (captainSkill_.type == 4)
				{
					captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captainCard_.composeId);
				}
				
			}
			else
			{
				if (captainNoBuffImage_ != null && captainBuffImage_ != null)
				{
					captainBuffImage_.sprite = captainNoBuffImage_;
				}
				
			}
		}

		if(!b_isCardItem)
			lineupArea.reload();
	}

	/// <summary>
	/// Fills each icon from the RentCards entry at the same index, using the skill-type handling of
	/// the captain icon. Slots past the end of the list, or whose card has captainSkill 0, get the
	/// no-buff sprite when one is set. With two rent cards and three icons, the third icon shows
	/// captainNoBuffImage_.
	/// </summary>
	public void refreshRentSkill(Card[] RentCards)
	{
		if (rentBuffImages_ != null)
		{
			for (int i = 0,max=rentBuffImages_.Length; i < max; i++)
			{
				if (RentCards != null && i< RentCards.Length && RentCards[i].captainSkill != 0)
				{
					
					var tmpCard = RentCards[i];
					CaptainSkill captainSkill_ = CCEntityFactory.create<CaptainSkill>(tmpCard.captainSkill);
					if (captainSkill_.type == 1)
					{
						rentBuffImages_[i].sprite = RentClubImage_.sprite;
					}
					else if (captainSkill_.type == 2)
					{
						CardCountry cardCountry_ = CCEntityFactory.create<CardCountry>(captainSkill_.resId);
						rentBuffImages_[i].sprite = CMM.current.ui.createSprite(ClassType.CardCountry,cardCountry_.resId);
					}
					else if (captainSkill_.type == 3)
					{
						rentBuffImages_[i].sprite = CMM.current.ui.createSprite<ComposeImage>(tmpCard.composeId);
					}
					else if (captainSkill_.type == 4)
					{
						rentBuffImages_[i].sprite = CMM.current.ui.createSprite<ComposeImage>(tmpCard.composeId + 1000);
					}
				}
				else
				{
					if (captainNoBuffImage_ != null)
					{
						rentBuffImages_[i].sprite = captainNoBuffImage_;
					}
						
				}
			}
		}
	}

	/// <summary>
	/// Searches every child Image, inactive ones included, and returns the first whose GameObject
	/// name equals rpName, or null.
	/// </summary>
	private Image getRedPoint(string rpName)
	{
		Image result = null;
		Image[] images = transform.GetComponentsInChildren<Image>(true);
		foreach (var image in images)
		{
			if (image.gameObject.name.Equals(rpName))
			{
				result = image;
				break;
			}
		}

		return result;
	}
	
	/// <summary>
	/// Red points left unassigned in the inspector are looked up by name once and then kept. A
	/// position's red point shows when at least one card whose first position maps to it has isNew
	/// 1: GK, B for DF, M for MF and ST for FW.
	/// </summary>
	public void refreshRedPoint()
	{
		if (GKRedPoint == null)
		{
			GKRedPoint = getRedPoint("GKRedPoint");
		}
		if (DFRedPoint == null)
		{
			DFRedPoint = getRedPoint("DFRedPoint");
		}
		if (MFRedPoint == null)
		{
			MFRedPoint = getRedPoint("MFRedPoint");
		}
		if (FWRedPoint == null)
		{
			FWRedPoint = getRedPoint("FWRedPoint");
		}

		var panels = getCards().Where(a => a.footballerPosition1.mini() == CardPostionMini.GK)
			.Where(a => a.isNew == 1).ToArray();
		if (panels.Length >= 1)
		{
			if (GKRedPoint != null)
			{
				GKRedPoint.gameObject.SetActive(true);
			}
		}
		else
		{
			if (GKRedPoint != null)
			{
				GKRedPoint.gameObject.SetActive(false);
			}
		}
		
		panels = getCards().Where(a => a.footballerPosition1.mini() == CardPostionMini.B)
			.Where(a => a.isNew == 1).ToArray();
		if (panels.Length >= 1)
		{
			if (DFRedPoint != null)
			{
				DFRedPoint.gameObject.SetActive(true);
			}
		}
		else
		{
			if (DFRedPoint != null)
			{
				DFRedPoint.gameObject.SetActive(false);
			}
		}
		
		panels = getCards().Where(a => a.footballerPosition1.mini() == CardPostionMini.M)
			.Where(a => a.isNew == 1).ToArray();
		if (panels.Length >= 1)
		{
			if (MFRedPoint != null)
			{
				MFRedPoint.gameObject.SetActive(true);
			}
		}
		else
		{
			if (MFRedPoint != null)
			{
				MFRedPoint.gameObject.SetActive(false);
			}
		}
		
		panels = getCards().Where(a => a.footballerPosition1.mini() == CardPostionMini.ST)
			.Where(a => a.isNew == 1).ToArray();
		if (panels.Length >= 1)
		{
			if (FWRedPoint != null)
			{
				FWRedPoint.gameObject.SetActive(true);
			}
		}
		else
		{
			if (FWRedPoint != null)
			{
				FWRedPoint.gameObject.SetActive(false);
			}
		}
	}
	
	

	/// <summary>
	/// Before switching, it reads the previous tab's position group and rent flag, and captures the
	/// rent pairs while the panel still holds the old items. Leaving a non-rent tab saves that
	/// position's new-card flags, or ST's when no tab was selected before. lastSelectedBtn_ is cast
	/// without a null check, so every tab button is expected to implement ILineupCardBagData.
	/// </summary>
	protected override void OnTabClick(CCTabButton tabBtn)
	{
		CardPostionMini footballerClass = CardPostionMini.ST;
		
		bool isRentTab = false;
		if ( lastSelectedBtn_ != null)
		{
			var tmpBagData = lastSelectedBtn_ as ILineupCardBagData;
			footballerClass = tmpBagData.getCardPostionMini();
			isRentTab = tmpBagData.isRentCardTab();

			tempRentCardDic_ = getRentCardDic();
		}

		if (!isRentTab)
		{
			GM.current.playerClub.saveNewCard(allCards_, footballerClass);
		}

		if (GM.current.playerClub.needGuide(582) && !GM.current.playerClub.needGuide(583))
		{
			GM.current.playerClub.closeGuide(583);
		}
		
		base.OnTabClick(tabBtn);

		var tmpData = tabBtn as ILineupCardBagData;
		if (tmpData != null)
		{
			data_ = tmpData;
			refreshRedPoint();
				
			var tmpRent = tmpData.isRentCardTab();
			
			StartCoroutine(reload(tmpRent));
		}
	}

	

	
	/// <summary>
	/// Acts only while the guest side is shown. Passing true saves the guest side;
	/// SaveLineupToServer then sets isGuest to false, which shows home, and reloads.
	/// </summary>
	private void homeButton_click()
	{
		if (!GM.current.playerClub.isGuest)
		{
			CMM.current.ui.showSingletonMessage(l.localize("当前界面是主场阵容界面!"), 1.5f);
			return;
		}
		homeSelect_.SetActive(true);
		homeUnselect_.SetActive(false);
		guestSelect_.SetActive(false);
		guestUnselect_.SetActive(true);
		
		BGImageGuest_.gameObject.SetActive(false);
		BGImageHome_.gameObject.SetActive(true);

		saveLineupToServer(false, true);

	}

	/// <summary>
	/// Mirror of homeButton_click: it saves the home side and passes false, which
	/// SaveLineupToServer turns into isGuest true.
	/// </summary>
	private void guestButton_click()
	{
		if (GM.current.playerClub.isGuest)
		{
			CMM.current.ui.showSingletonMessage(l.localize("当前界面是客场阵容界面!"), 1.5f);
			return;
		}
		homeSelect_.SetActive(false);
		homeUnselect_.SetActive(true);
		guestSelect_.SetActive(true);
		guestUnselect_.SetActive(false);
		
		BGImageGuest_.gameObject.SetActive(true);
		BGImageHome_.gameObject.SetActive(false);
		
		saveLineupToServer(false, false);
	}


	/// <summary>
	/// Copies the shown lineup into a new guest lineup and sets each starter's skillGuestOdds to
	/// its skillHomeOdds; each starter id must be among getCards(). copyLineupToSever(false) runs
	/// the copy chain in None mode and the tactician save in Tactics mode; in Battle nothing is
	/// sent.
	/// </summary>
	private void homeToGuestCopyButton_click()
	{
		Lineup lineup = new Lineup();
		lineup.cardStartingIds = new int[11];
		
		lineup.captainCardId = getLineupData().captainCardId;
		lineup.coachId = getLineupData().coachId;
		lineup.formationId = getLineupData().formationId;
		lineup.freeKickCardId = getLineupData().freeKickCardId;
		lineup.leftCornerKickCardId = getLineupData().leftCornerKickCardId;
		lineup.leftLineThrowCardId = getLineupData().leftLineThrowCardId;
		lineup.penaltyKickCardId = getLineupData().penaltyKickCardId;
		lineup.rightCornerKickCardId = getLineupData().rightCornerKickCardId;
		lineup.rightLineThrowCardId = getLineupData().rightLineThrowCardId;
		lineup.strength = getLineupData().strength;
		lineup.tacticsAttackId = getLineupData().tacticsAttackId;
		lineup.tacticsDefendId = getLineupData().tacticsDefendId;
		lineup.newTacticsAttackId = getLineupData().newTacticsAttackId;
		lineup.newTacticsDefendId = getLineupData().newTacticsDefendId;
		for (int i = 0; i < getLineupData().cardStartingIds.Length; i++)
		{
			lineup.cardStartingIds[i] = getLineupData().cardStartingIds[i];	
			var tmpCard = getCards().FirstOrDefault(a => a.id == getLineupData().cardStartingIds[i]);
			tmpCard.skillGuestOdds = tmpCard.skillHomeOdds;
		}
		
		lineupGuestData_ = lineup;

		showSameImage();

		copyLineupToSever(false);

		CMM.current.playSoundEffect(@"Audio/hitButton");

	}

	/// <summary>
	/// Reverse copy: the shown lineup, which is the guest one while isGuest is true, replaces
	/// lineupData_, and each starter's skillHomeOdds takes skillGuestOdds. The new array has 11
	/// slots and the loop reads 11 source ids, so the source needs at least 11 starting ids.
	/// </summary>
	private void guestToHomeCopyButton_click()
	{
		Lineup lineup = new Lineup();
		lineup.cardStartingIds = new int[11];

		lineup.captainCardId = getLineupData().captainCardId;
		lineup.coachId = getLineupData().coachId;
		lineup.formationId = getLineupData().formationId;
		lineup.freeKickCardId = getLineupData().freeKickCardId;
		lineup.leftCornerKickCardId = getLineupData().leftCornerKickCardId;
		lineup.leftLineThrowCardId = getLineupData().leftLineThrowCardId;
		lineup.penaltyKickCardId = getLineupData().penaltyKickCardId;
		lineup.rightCornerKickCardId = getLineupData().rightCornerKickCardId;
		lineup.rightLineThrowCardId = getLineupData().rightLineThrowCardId;
		lineup.strength = getLineupData().strength;
		lineup.tacticsAttackId = getLineupData().tacticsAttackId;
		lineup.tacticsDefendId = getLineupData().tacticsDefendId;
		lineup.newTacticsAttackId = getLineupData().newTacticsAttackId;
		lineup.newTacticsDefendId = getLineupData().newTacticsDefendId;
		for (int i = 0; i < lineup.cardStartingIds.Length; i++)
		{
			
			lineup.cardStartingIds[i] = getLineupData().cardStartingIds[i];
			var tmpCard = getCards().FirstOrDefault(a => a.id == getLineupData().cardStartingIds[i]);
			tmpCard.skillHomeOdds = tmpCard.skillGuestOdds;
		}
		
		lineupData_ = lineup;

		showSameImage();

		copyLineupToSever(true);

		CMM.current.playSoundEffect(@"Audio/hitButton");
	}

	private void girlBuffButton_click()
	{
		CMM.current.ui.show<LineUpSecretaryTip>().loadData( GM.current.playerClub.gameSecretaryClothId,
			GM.current.playerClub.gameSecretaryFashionClothId);
	}
	
	private void guildBuffButton__click()
	{
		CMM.current.ui.show<CommonTip>().loadData(ClassType.SecretaryCloth,
			GM.current.playerClub.guildBuffId);
	}

	/// <summary>
	/// Shows the captain skill tip when the captain of lineup_ has a skill, otherwise a hint
	/// message. The captain id must be among getCards().
	/// </summary>
	private void captainBuffButton_click()
	{
		var tmpLineupData = getLineupData().captainCardId;
		Card captainCard = getCards().FirstOrDefault(a => a.id == tmpLineupData);

		if (GM.current.playerClub.isGuest)
		{
			var tmpLineupGuestData = getLineupData().captainCardId;
			captainCard = getCards().FirstOrDefault(a => a.id == tmpLineupGuestData);
		}

		if (captainCard.captainSkill != 0)
		{
			
			var captainSkillCard = getCards().FirstOrDefault(a => a.id == getLineupData().captainCardId);	
			CMM.current.ui.show<CommonTip>().loadData("队长技", captainSkillCard.captainSkill, captainCard, false);
		}
		else
		{
			CMM.current.ui.showSingletonMessage(l.localize("需在人员设定中更换。"), 1.5f);
		}
	}
	
	/// <summary>
	/// An index past the end of rentCards shows the tip without a card; with one rent card, buttons
	/// 1 and up show the empty tip.
	/// </summary>
	private void rentCardSkillButton_click(int index)
	{
		if (rentCards == null || rentCards.Length <= index)
		{
			CMM.current.ui.show<CommonTip>().loadData("外援技");
		}
		else
		{
			CMM.current.ui.show<CommonTip>().loadData("外援技", rentCards[index].captainSkill, rentCards[index], true);	
		}
	}

	private int captianIndex;
	private int penaltyKickIndex;
	private int freeKickIndex;
	private int rightCornerKickIndex;
	private int leftCornerKickIndex;
	private int rightLineThrowIndex;
	private int leftLineThrowIndex;

	/// <summary>
	/// Returns the position of cardId among the lineup area cards, or 0 when it is absent, which
	/// cannot be told apart from the first slot.
	/// </summary>
	private int setIndex(int cardId) {
		for (int i = 0,max=generateStartingCards().Length; i<max; i++) {
			if (generateStartingCards()[i].id == cardId) {
				return i;
			}
		}
		return 0;
	}

	private void saveLineupToServer(bool isCopyButton = false, bool isGuest = false)
	{
		StartCoroutine(SaveLineupToServer(isCopyButton, isGuest));
	}

	/// <summary>
	/// Saves the side being left: placement takers then the lineup in None mode, tactician data in
	/// Tactics mode, nothing in Battle. It then sets playerClub.isGuest to the opposite of isGuest
	/// and reloads both lineups. loadData is called without coreGameMatchType, so
	/// coreGameMatchType_ becomes MatchType.None.
	/// </summary>
	IEnumerator SaveLineupToServer(bool isCopyButton = false, bool isGuest = false)
	{
		if (matchType_ == LineupMatchType.None)
		{
			yield return StartCoroutine(IEReturnPlacementBallersDataToServer());
			yield return StartCoroutine( IESaveLineupToServer(isCopyButton, isGuest));
		}
		else if (matchType_ == LineupMatchType.Tactics)
		{
			yield return StartCoroutine(IESaveTeciticianData());
		}

		GM.current.playerClub.isGuest = !isGuest;
		refreshCaptainSkill();
		tempRentCardDic_.Clear();
		isOneKeyClick = false;
		this.loadData(lineupData_, lineupGuestData_, allCards_, matchType_);
		this.tacticAndFormationArea.reload(true);

	}
	
	/// <summary>
	/// isGuest reaches IESaveLineupToServer as the side to write: false sends homeOrGuest 0 and
	/// true sends 1.
	/// </summary>
	private void copyLineupToSever(bool isGuest = false)
	{
		if (matchType_ == LineupMatchType.None)
		{
			StartCoroutine(IECopyLineupToSever(isGuest));
		}
		
		else if (matchType_ == LineupMatchType.Tactics)
		{
			StartCoroutine(IESaveTeciticianData());
		}

	}
	
	/// <summary>
	/// Runs six saves strictly in sequence. A server error ends only the step it hits, and the next
	/// step still starts. The formation, strength and tactics steps pick their lineup from
	/// playerClub.isGuest, not from the isGuest argument.
	/// </summary>
	IEnumerator IECopyLineupToSever(bool isGuest = false)
	{
		
		yield return StartCoroutine(IEReturnPlacementBallersDataToServer());
		yield return StartCoroutine( IESaveLineupToServer(true, isGuest));
		yield return StartCoroutine(IESaveLineupStrengthToSever());
		yield return StartCoroutine(IESaveLineupFormationToSever());
		yield return StartCoroutine(IESaveSkillOddsToSever());
		yield return StartCoroutine(IESaveLineupacticsAttackToSever());
	}
	
	/// <summary>
	/// Sends the new tactic ids of the shown side and, unlike the other steps, always reports
	/// isAlreadyCopyLineup as 1. Memory is updated only when the server call succeeds.
	/// </summary>
	IEnumerator IESaveLineupacticsAttackToSever()
	{
		SetLineupNewTacticsAttackIdWrapper wp = new SetLineupNewTacticsAttackIdWrapper();
		wp.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
		
		if (GM.current.playerClub.isGuest)
		{
			wp.attackId = lineupGuestData_.newTacticsAttackId;
			wp.defendId = lineupGuestData_.newTacticsDefendId;
		}
		else
		{
			wp.attackId = lineupData_.newTacticsAttackId;
			wp.defendId = lineupData_.newTacticsDefendId;
		}

		wp.isAlreadyCopyLineup = 1;
		
		yield return StartCoroutine(wp.sync());
		
		if (wp.hasServerError)
		{
			yield break;
		}

		wp.syncToMemory();
	}

	
	/// <summary>
	/// The side flag follows the shown side: guest sends 1 with the guest formation, and home sends
	/// 0 with the home formation.
	/// </summary>
	IEnumerator IESaveLineupFormationToSever()
	{
		SetLineupFormationWrapper wp = new SetLineupFormationWrapper();
		if (GM.current.playerClub.isGuest)
		{
			wp.homeOrGuest = 1;
			wp.formationId = lineupGuestData_.formationId;
		}
		else
		{
			wp.homeOrGuest = 0;
			wp.formationId = lineupData_.formationId;
		}
		
		wp.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
				
		yield return StartCoroutine(wp.sync());
		
		if (wp.hasServerError)
		{
			yield break;
		}

		wp.syncToMemory();
	}
	
	/// <summary>
	/// Sends the shown side's formation together with the total ability that tacticAndFormationArea
	/// computes at call time.
	/// </summary>
	IEnumerator IESaveLineupStrengthToSever()
	{
		UpdateLineupStrengthWrapper wp = new UpdateLineupStrengthWrapper();
		if (GM.current.playerClub.isGuest)
		{
			wp.homeOrGuest = 1;
			wp.formationId = lineupGuestData_.formationId;
		}
		else
		{
			wp.homeOrGuest = 0;
			wp.formationId = lineupData_.formationId;
		}
		
		wp.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
		wp.tatolAbility = tacticAndFormationArea.getAbilityValue();
		
		yield return StartCoroutine(wp.sync());
		
		if (wp.hasServerError)
		{
			yield break;
		}

		wp.syncToMemory();
	}

	/// <summary>
	/// Saves the placement takers, then the lineup in copy mode with isGuest false. The write
	/// therefore goes to homeOrGuest 0 whichever side is shown, and every card's isLineupCardGuest
	/// is recomputed.
	/// </summary>
	public void SaveToServer()
	{
		StartCoroutine(IESaveToServer());
	}

	IEnumerator IESaveToServer()
	{
		yield return StartCoroutine(IEReturnPlacementBallersDataToServer());
		yield return StartCoroutine( IESaveLineupToServer(true, false));
	}
	
	/// <summary>
	/// Builds one formation request from the screen: starters and bench come from the panels and
	/// the locked pairs from getLockedCardIdInfos. The side is playerClub.isGuest for a normal save
	/// and the isGuest argument for a copy. Guest saves and all copies rewrite each card's
	/// isLineupCardGuest: 1 for a current starter, 0 otherwise. On success both lineups are
	/// replaced with the server's; on a server error the local data stays as it was.
	/// </summary>
	IEnumerator IESaveLineupToServer(bool isCopyButton = false, bool isGuest = false) 
	{
		ChangeFormationWrapper wp = new ChangeFormationWrapper();
		wp.cardStartingIds = generateCardStartingIds();
		wp.cardBenchIds = generateCardBenchIds();
		wp.lockedCardIdInfos = getLockedCardIdInfos();
		if (wp.lockedCardIdInfos != null && wp.lockedCardIdInfos.Length > 0)
		{
			Debug.Log("111111====" + wp.lockedCardIdInfos[0]);
		}
	  
	    wp.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
	    wp.tatolAbility = tacticAndFormationArea.getAbilityValue();
	    if (isCopyButton == false)
	    {
		    
		    if (GM.current.playerClub.isGuest == false)
		    {
			    wp.homeOrGuest = 0;
		    }
		    else
		    {
			    wp.homeOrGuest = 1;
			    for (int i = 0,max=getCards().Length; i < max; i++)
			    {
				    getCards()[i].isLineupCardGuest = 0;
				    for (int j = 0,maxj=generateCardStartingIds().Length; j < maxj; j++)
				    {
					    if (getCards ()[i].id == generateCardStartingIds ()[j]) {
						    getCards () [i].isLineupCardGuest = 1;
							    break;
						}
				    }
				    
			    }
		    }
	    }
	    else
	    {
		    
		    if (isGuest == false)
		    {
			    wp.homeOrGuest = 0;
			    for (int i = 0,max=getCards().Length; i < max; i++)
			    {
				    getCards()[i].isLineupCardGuest = 0;
				    
				    for (int j = 0,maxj=generateCardStartingIds().Length; j < maxj; j++)
				    {
					    if (getCards ()[i].id == generateCardStartingIds ()[j]) {
						    getCards () [i].isLineupCardGuest = 1;
						    break;
					    }
				    }
			    }
		    }
		    else
		    {
			    
			    wp.homeOrGuest = 1;
			    for (int i = 0,max=getCards().Length; i < max; i++)
			    {
				    getCards()[i].isLineupCardGuest = 0;
				    
				    for (int j = 0,maxj=generateCardStartingIds().Length; j < maxj; j++)
				    {
					    if (getCards ()[i].id == generateCardStartingIds ()[j]) {
						    getCards () [i].isLineupCardGuest = 1;
						    break;
					    }
				    }
			    }
		    }    
	    }

	    //复制自己的阵容给对方时
	    if ((lineupData_.cardStartingIds.SequenceEqual(wp.cardStartingIds)) && 
	        (lineupGuestData_.cardStartingIds.SequenceEqual(wp.cardStartingIds)) == false)
	    {
		    // Reached only when the on-screen starters equal lineupData_'s and differ from
		    // lineupGuestData_'s. The side being written then gets the on-screen ids as a new
		    // array before the request is sent.
		    if (isCopyButton == false)
		    {
			    if (GM.current.playerClub.isGuest == false)
			    {
				    lineupData_.cardStartingIds = generateCardStartingIds();
			    }
			    else
			    {
				    lineupGuestData_.cardStartingIds = generateCardStartingIds();
			    }
		    }
		    else
		    {
			    if (isGuest == false)
			    {
				    lineupData_.cardStartingIds = generateCardStartingIds();
			    }
			    else
			    {
				    
				    lineupGuestData_.cardStartingIds = generateCardStartingIds();
			    }    
		    }
	    }

	    yield return StartCoroutine(wp.sync());
        
	    if (wp.hasServerError){
		    yield break;
	    }
		    
	    wp.syncToMemory();

	    // The server's copies replace both references, but lineup_ keeps pointing at the old
	    // object until loadData runs again.
	    lineupData_ = wp.lineup;
	    lineupGuestData_ = wp.lineupGuest;
	    
	    yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Sends lineup_'s captain and set-piece taker ids for the shown side. Memory is updated only
	/// on success, and the trailing frame wait delays the next chained step by one frame.
	/// </summary>
	IEnumerator IEReturnPlacementBallersDataToServer()
	{
		PlacementBallersWrapper wp = new PlacementBallersWrapper();
		wp.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
		wp.captainId = getLineupData().captainCardId;
		wp.penaltyKickCardId = getLineupData().penaltyKickCardId;
		wp.freeKickCardId = getLineupData().freeKickCardId;
		wp.rightCornerKickCardId = getLineupData().rightCornerKickCardId;
		wp.leftCornerKickCardId = getLineupData().leftCornerKickCardId;
		wp.rightLineThrowCardId = getLineupData().rightLineThrowCardId;
		wp.leftLineThrowCardId = getLineupData().leftLineThrowCardId;
		
		wp.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;

		yield return StartCoroutine(wp.sync());
        
		if (wp.hasServerError){
			yield break;
		}
		    
		wp.syncToMemory();
		yield return new WaitForEndOfFrame();
	}

	
	/// <summary>
	/// Collects the id and odds of each card in the lineup area, using guest odds while the guest
	/// side is shown and home odds otherwise, and sends them in one request.
	/// </summary>
	IEnumerator IESaveSkillOddsToSever()
	{
		SetCardSkillOddsWrapper wp = new SetCardSkillOddsWrapper();

		List<int> cards = new List<int>();
		List<int> odds = new List<int>();
		if (GM.current.playerClub.isGuest)
		{
			var tmpData = generateStartingCards();
			for (int i = 0; i < tmpData.Length; i++)
			{
				cards.Add(tmpData[i].id);
				odds.Add(tmpData[i].skillGuestOdds);
			}
			wp.homeOrGuest = 0;
			wp.cards = cards.ToArray();
			wp.odds = odds.ToArray();
			yield return StartCoroutine(wp.sync());
		        
			if (wp.hasServerError){
				yield break;
			}
			    
			wp.syncToMemory();
			wp = null;
		}
		else
		{
			var tmpData = generateStartingCards();
			for (int i = 0; i < tmpData.Length; i++)
			{
				cards.Add(tmpData[i].id);
				odds.Add(tmpData[i].skillHomeOdds);
			}

			wp.homeOrGuest = 1;
			wp.cards = cards.ToArray();
			wp.odds = odds.ToArray();
			yield return StartCoroutine(wp.sync());
		        
			if (wp.hasServerError){
				yield break;
			}
			    
			wp.syncToMemory();
			wp = null;
		}
	}


	/// <summary>
	/// Started once from Start. It fetches the normal formation buffs for None and Battle, and the
	/// tactician buffs for the current cup match in Tactics.
	/// </summary>
	IEnumerator IEGetFormationBuffsWrapper()
	{
		if (getLineupMatchType() == LineupMatchType.None || getLineupMatchType() == LineupMatchType.Battle)
		{
			GetFormationBuffsWrapper wp = new GetFormationBuffsWrapper();
		
			yield return StartCoroutine(wp.sync());
        
			if (wp.hasServerError){
				yield break;
			}
		    
			wp.syncToMemory();
			wp = null;
		}
		else if (getLineupMatchType() == LineupMatchType.Tactics)
		{
			GetTacticianFormationBuffsWrapper wp = new GetTacticianFormationBuffsWrapper();
			wp.cupMatch = GM.current.playerClub.tacticianCupMatch;
            
			yield return StartCoroutine(wp.sync());
        
			if (wp.hasServerError){
				yield break;
			}
		    
			wp.syncToMemory();
			wp = null;
		}
	}

	/// <summary>
	/// Sends lineup_ with its starters taken from the lineup area and its locked pairs replaced by
	/// an empty array, along with the starters' ids and the shown side's odds. The empty locked
	/// array is set before the request, so it stays even when the server fails. On success with the
	/// copied flag at 1, lineupData_ and lineupGuestData_ both become the lineup_ object itself, so
	/// a later change through one shows in the other.
	/// </summary>
	IEnumerator IESaveTeciticianData()
	{
		setTacticianLineupDataWrapper wp = new setTacticianLineupDataWrapper();
		List<int> allCardIdList = new List<int>();
		List<int> allCardOddsList = new List<int>();
		
		var tmpData = generateStartingCards();
		for (int i = 0; i < tmpData.Length; i++)
		{
			allCardIdList.Add(tmpData[i].id);
			if (GM.current.playerClub.isGuest)
			{
				allCardOddsList.Add(tmpData[i].skillGuestOdds);
			}
			else
			{
				allCardOddsList.Add(tmpData[i].skillHomeOdds);
			}
		}
		
		lineup_.cardStartingIds = generateCardStartingIds();
		lineup_.lockedCardIdInfos = new LockedCardIdInfo[0];
		wp.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
		wp.tacticianLineup = lineup_;
		wp.tatolAbility = tacticAndFormationArea.getAbilityValue();
		wp.skillCards = allCardIdList.ToArray();
		wp.odds = allCardOddsList.ToArray();
		wp.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
		wp.cupMatch = GM.current.playerClub.tacticianCupMatch;
		
		yield return StartCoroutine(wp.sync());
		
		if (wp.hasServerError)
		{
			yield break;
		}
		wp.syncToMemory();

		if (GM.current.playerClub.isAlreadyCopyLineup == 1)
		{
			lineupData_ = lineup_;
			lineupGuestData_ = lineup_;
		}
		
	}
	
	
	/// <summary>
	/// Clears the screen for a picture: it shows the logo and hides the share, back and both copy
	/// buttons. Nothing here takes the picture or restores the buttons; waitForScreenShot does the
	/// restore.
	/// </summary>
	private void shareButton_click()
	{
		if (!logoImage_.gameObject.activeSelf)
		{
			logoImage_.gameObject.SetActive(true);
		}
		if (shareButton_.gameObject.activeSelf)
		{
			shareButton_.gameObject.SetActive(false);
		}
		if (backButton_.gameObject.activeSelf)
		{
			backButton_.gameObject.SetActive(false);
		}
		if (homeToGuestCopyButton_.gameObject.activeSelf)
		{
			homeToGuestCopyButton_.gameObject.SetActive(false);
		}
		if (guestToHomeCopyButton_.gameObject.activeSelf)
		{
			guestToHomeCopyButton_.gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// After 0.2 s a notice shows for 1.5 s. Then the share, back and both copy buttons are turned
	/// on and the logo is hidden, whatever their state before, and the share scene board opens.
	/// </summary>
	IEnumerator waitForScreenShot()
	{
		yield return new WaitForSeconds(0.2f);

		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);

		yield return new WaitForSeconds(1.5f);

		if (!shareButton_.gameObject.activeSelf)
		{
			shareButton_.gameObject.SetActive(true);
		}
		if (logoImage_.gameObject.activeSelf)
		{
			logoImage_.gameObject.SetActive(false);
		}
		if (!backButton_.gameObject.activeSelf)
		{
			backButton_.gameObject.SetActive(true);
		}
		if (!homeToGuestCopyButton_.gameObject.activeSelf)
		{
			homeToGuestCopyButton_.gameObject.SetActive(true);
		}
		if (!guestToHomeCopyButton_.gameObject.activeSelf)
		{
			guestToHomeCopyButton_.gameObject.SetActive(true);
		}
		
		CMM.current.ui.show<ShareChooseSceneBoard>();
	}

}
