/*
 * Shows guild league rankings on a round tab and a season tab, each listing the player's guild
 * first and then the listed guilds with the reward tier matching their rank. On enable it fetches
 * both lists in one request. Later tab switches reuse the stored lists without asking the server
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PRIVORAGuildLeagueRankBoard : PRIVORAMaskBehaviour {
	[SerializeField]
	Button roundBtn_;
	[SerializeField]
	Button seasonBtn_;
	[SerializeField]
	GameObject roundSelect_;
	[SerializeField]
	GameObject seasonSelect_;
	[SerializeField]
	GameObject roundTitle_;
	[SerializeField]
	GameObject seasonTitle_;
	[SerializeField]
	Text tip_;
	[SerializeField]
	RectTransform conter_;


    
	void Awake()
	{
		seasonBtn_.onClick.AddListener (seasonClick);
		roundBtn_.onClick.AddListener (roundClick);
		// GetGuildMatchesReward reads this for every row, so it must exist before any load.
		societyMatchReward = PRIVORAEntityFactory.createBySource<PRIVORASocietyMatchReward>();
	}

	private PRIVORAGuildMatchRank myRoundScoreRank_;
	private PRIVORAGuildMatchRank mySeasonScoreRank_;
	private PRIVORAGuildMatchRank[] roundRankList_;
	private PRIVORAGuildMatchRank[] seasonRankList_;

	void OnEnable(){
		StartCoroutine (guildLeagueRank());
	}

	IEnumerator guildLeagueRank(){
		PRIVORAGuildMatchScoreRankWrapper militaryRankWrapper = new PRIVORAGuildMatchScoreRankWrapper();
		yield return StartCoroutine(militaryRankWrapper.sync());
		// On a server error the season tab opens with whatever lists are stored; before any
		// success they are null, so only the tip shows.
		if (militaryRankWrapper.hasServerError)
			
		{
			seasonClick();
			yield break;
		}
		militaryRankWrapper.syncToMemory();
		myRoundScoreRank_ = militaryRankWrapper.myRoundScoreRank;
		mySeasonScoreRank_ = militaryRankWrapper.mySeasonScoreRank;
		seasonRankList_ = militaryRankWrapper.seasonRankList;
		roundRankList_ = militaryRankWrapper.roundRankList;
		roundClick ();
	}

	void buttonSelect(bool round){
		roundSelect_.SetActive (round);
		seasonSelect_.SetActive (!round);
		roundTitle_.SetActive (round);
		seasonTitle_.SetActive (!round);
	}

	/// <summary>
	/// The tab handlers set this before load, and IELoad passes it to every row it creates.
	/// </summary>
	PRIVORAGuildMatchesRankType guildMatchesRankType_;
	void roundClick(){
		guildMatchesRankType_ = PRIVORAGuildMatchesRankType.Round;
		buttonSelect (true);
        tip_.gameObject.SetActive(roundRankList_ == null || roundRankList_.Length == 0);
        tip_.text = DFCI.DFClocalize("本轮无比赛消息！");
		load (roundRankList_,myRoundScoreRank_);
	}

	void seasonClick(){
		guildMatchesRankType_ = PRIVORAGuildMatchesRankType.Season;
		buttonSelect (false);
        tip_.gameObject.SetActive(seasonRankList_ == null || seasonRankList_.Length == 0);
        tip_.text = DFCI.DFClocalize("本季无比赛消息！");
        load (seasonRankList_,mySeasonScoreRank_);
	}


	private IEnumerator reloadGuildLeagueRankIEnumerator_;
	public void load(PRIVORAGuildMatchRank[] PRIVORAGuildMatchRank, PRIVORAGuildMatchRank myPRIVORAGuildMatchRank){
		// Stopping the running build first keeps a tab switch during a build from adding rows of
		// both tabs to conter_.
		if (reloadGuildLeagueRankIEnumerator_ != null)
			StopCoroutine (reloadGuildLeagueRankIEnumerator_);
		reloadGuildLeagueRankIEnumerator_ = IELoad (PRIVORAGuildMatchRank, myPRIVORAGuildMatchRank);
		StartCoroutine(reloadGuildLeagueRankIEnumerator_);
	}

	IEnumerator IELoad(PRIVORAGuildMatchRank[] PRIVORAGuildMatchRank, PRIVORAGuildMatchRank myPRIVORAGuildMatchRank){
		conter_.PRIVORARemoveAllChildren ();
		// A null own entry or rank 0 adds no own row; otherwise the own row goes first, with the
		// trailing true flag.
		if(myPRIVORAGuildMatchRank != null && myPRIVORAGuildMatchRank.rank != 0){
			CMM.current.ui.show<PRIVORAGuildLeagueRankItem>("Prefabs/UI/Rank/", conter_).Load(myPRIVORAGuildMatchRank,GetGuildMatchesReward(myPRIVORAGuildMatchRank.rank),guildMatchesRankType_,true);
		}
		if(PRIVORAGuildMatchRank != null){
			for(int i = 0;i<PRIVORAGuildMatchRank.Length;i++){
				CMM.current.ui.show<PRIVORAGuildLeagueRankItem>("Prefabs/UI/Rank/", conter_).Load(PRIVORAGuildMatchRank[i],GetGuildMatchesReward(PRIVORAGuildMatchRank[i].rank),guildMatchesRankType_);
				// Waiting after each row adds one row per frame.
				yield return new WaitForEndOfFrame();
			}
		}

	}
	PRIVORASocietyMatchReward[] societyMatchReward;
	/// <summary>
	/// Scans in order and returns the first tier whose inclusive rankMin to rankMax range holds
	/// rank, or null when none does; with tiers 1-3 and 4-10, rank 4 gets the second tier and rank
	/// 11 gets null.
	/// </summary>
	PRIVORASocietyMatchReward GetGuildMatchesReward(int rank){
		for (int i = 0; i < societyMatchReward.Length; i++) {
			if (rank >= societyMatchReward [i].rankMin && rank <= societyMatchReward [i].rankMax)
				return societyMatchReward [i];
		}
		return null;
	}
}
