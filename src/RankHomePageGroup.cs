/*
 * Fills one panel of a ranking home page. load picks a title and an empty-state message from the
 * group index, then startShow runs a coroutine that clears Content_ and adds one row per entry,
 * one row per frame. Groups 5 to 9 get GuildWorldBossRankItem rows and every other group gets
 * RankHomePageItem rows. index_, fromRankBoard_ and TacticianCup_ are kept from the last load so
 * that the watch button, wired in Start, opens the full board that matches the group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankHomePageGroup : MonoBehaviour
{
	[SerializeField ]
	protected RectTransform Content_;
	[SerializeField ]
	protected GameObject [] Title_;
	[SerializeField ]
	protected Button BtnWatch_;
	[SerializeField ]
	protected Text NoData_;
	
	/// <summary>
	/// Group index from the last load; it selects the title, the empty message, the row type and
	/// the watch target.
	/// </summary>
	protected int index_;
	protected bool fromRankBoard_;
	private bool TacticianCup_;
	/// <summary>
	/// The running Show coroutine, kept so that a new startShow can stop it before it adds more
	/// rows to a list that was just cleared.
	/// </summary>
	private IEnumerator Show_;
	
	void Start ()
	{
		BtnWatch_.onClick.AddListener (OnWatchClick);
	}

	/// <summary>load data</summary>
	public virtual void load ( int index,  HomePageRankData[] homePageRankData,bool FromRankBoard= true,bool TacticianCup = false )
	{
		index_ = index;
		// All titles are hidden first, so a reused panel shows at most the one title chosen below;
		// groups 10 and 11 index Title_ up to slot 5, so Title_ needs at least six entries.
		for(int i=0;i<Title_.Length ;i++)	
			Title_[i].SetActive(false);
		switch(index_)
		{
			case 0:
				Title_[0].SetActive(true);
				break;
			case 1:
				Title_[1].SetActive(true);
				break;
			// Groups 1, 2 and 3 use the title at their own slot; groups 4 to 9 turn no title on.
			case 2:
				Title_[2].SetActive(true);
				break;
			case 3:
			    Title_[3].SetActive(true);
				break;
			// Groups 10 and 11 map to title slots 4 and 5, so here the slot differs from the group
			// index.
			case 10:
				Title_[4].SetActive(true);
				break;
			case 11:
				Title_[5].SetActive(true);
				break;
		}
		// The empty message shows for a null or zero-length array, while its text is set below in
		// either case.
		NoData_.gameObject.SetActive( homePageRankData==null || homePageRankData.Length==0 );
		switch (index_)
		{
			case 0:
				NoData_.text = "未加入世界排名";
				break;
			case 1:
				NoData_.text = "未加入联赛";
				break;
			case 2:
				NoData_.text = "排位赛未开启";
				break;
			case 3:
				NoData_.text = "没有公会排行信息";
				break;
			case 4:
				NoData_.text = "没有全区公会排行信息";
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
				NoData_.text = "暂无排行信息";
				break;
			case 10:
				NoData_.text = "没有年度超级杯赛排行信息";
				break;
			case 11:
				NoData_.text = "没有年度大师排行信息";
				break;
		}
		// Rows are built before the two flags below are stored; Show reads neither flag, so only
		// OnWatchClick depends on them.
		startShow (index, homePageRankData);
		fromRankBoard_ = FromRankBoard;		
		TacticianCup_ = TacticianCup;
	}
	
	/// <summary>start show</summary>
	public void startShow ( int groupIndex, HomePageRankData[] homePageRankData )
	{
		// Stopping the old coroutine matters when load is called again before the previous list
		// has finished; otherwise both coroutines would add rows to Content_.
		if (Show_ != null) {
			StopCoroutine(Show_);
		}
		Show_ = Show (groupIndex, homePageRankData);
		StartCoroutine(Show_);
	}

	/// <summary>show</summary>
	protected virtual IEnumerator Show ( int groupIndex, HomePageRankData[] homePageRankData )
	{
		// remove all content
		Content_.CCRemoveAllChildren();
		// With null data the content stays empty and no rows are added.
		if (homePageRankData == null) yield break;
		int Length = homePageRankData.Length;
		for (int i=0; i<Length; i++) {
			if (groupIndex == 5 || groupIndex == 6 || groupIndex == 7 || groupIndex == 8 || groupIndex == 9) {
				CMM.current.ui.show<GuildWorldBossRankItem> (Content_).load (groupIndex, i, homePageRankData [i]);
			}
			else {
				CMM.current.ui.show<RankHomePageItem> (Content_).load (groupIndex, i, homePageRankData [i]);
			}
			// Rows are spread over frames, so 20 entries fill the list over 20 frames.
			yield return new WaitForEndOfFrame ();
		}
		yield return null;
	}
	
	/// <summary>watch button on click</summary>
	protected virtual void OnWatchClick ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		// rankBoard is looked up among the parents and is used for groups 0 to 2, 10 and 11, and
		// for groups 3 and 4 when fromRankBoard_ is set; the remaining groups open a board through
		// the UI manager instead.
		RankBoard rankBoard = transform.CCFindInParents <RankBoard> ();
		switch(index_)
		{
			case 0: rankBoard.WorldRankClick__click();break;
			case 1: rankBoard.btnLeagueMatchLogClick_click();break;
			case 2: rankBoard.btnQualifingClick_click(); break;
			// Groups 3 and 4 switch inside the existing board when the panel was loaded from it;
			// otherwise they open a new board on the society ranking.
			case 3:
				if(fromRankBoard_)
					rankBoard.btnSocietyReputationRealClick_click();
				else
					CMM.current.ui.showScale<RankBoard> ().initBoard(RankType.RankSociety);
				break;
			case 4:
				if (fromRankBoard_)
					rankBoard.btnSocietyReputationRealClick_click();
				else
					CMM.current.ui.showScale<RankBoard> ().initBoard(RankType.RankSociety) ;
				
				break;
			case 5:
			case 6:
				CMM.current.ui.showScale<RankBoard>().btnWorldBossClick_click();break;
			case 7:
				CMM.current.ui.showScale<SuperCardRankBoard>();break;
			case 8:
				CMM.current.ui.showScale<LadderTournamentRankBoard> ().LoadRankData (HotspotRankType.LadderTournamentRank);break;
			case 9:
				// Group 9 uses the TacticianCup_ flag from load to choose which ranking the board
				// loads.
				LadderTournamentRankBoard rankBoard1 = CMM.current.ui.showScale<LadderTournamentRankBoard> ();
				if (TacticianCup_) {	//主教练杯赛
					rankBoard1.LoadRankData (HotspotRankType.TacticianRankCup);
				}
				else {	//主教练年度联赛
					rankBoard1.LoadRankData (HotspotRankType.TacticianRank);
				}
				break;
			case 10:
				rankBoard.btnYearCupClick_click();break;
			case 11:
				rankBoard.btnTacitcianYearCupClick_click();break;
		}
	}
}
