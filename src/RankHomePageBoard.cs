/*
 * Fills the home page rank board by fetching rankings from the server in coroutines, converting
 * each into an array of HomePageRankData and caching it in a dictionary keyed by board slot. The
 * dictionary is created once in Awake and outlives each OnEnable, so a slot that loaded once is
 * not fetched again while a failed fetch leaves its slot empty for the next enable. LoadData
 * clears the content, runs the two cross cup loaders one after another and only then builds the
 * groups in Show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using DG.Tweening;

public class RankHomePageBoard : MonoBehaviour
{
	[SerializeField]
	private RectTransform Content_;
	/// <summary>
	/// Slot number to entries: the loaders use 0 (strength or world list), 1 (league), 2
	/// (qualifying), 3 (society), 10 and 11 (the two cross cup lists).
	/// </summary>
	private Dictionary<int, HomePageRankData[]> HomePageData;

	private void Awake ()
	{
		HomePageData = new Dictionary<int, HomePageRankData[]> ();
	}

	private void OnEnable ()
	{
		// Each enable restarts loading; slots cached from an earlier enable are skipped by the
		// ContainsKey guards.
		StartCoroutine (LoadData ());
	}

	protected IEnumerator LoadData ()
	{
		// Clearing first keeps groups built on an earlier enable from being shown twice.
		UIExtend.CCRemoveAllChildren (this.Content_);

		yield return StartCoroutine (this.LoadCrossCuplisthData (HomePageData));
		yield return StartCoroutine (this.LoadCrossTacticianCuplisthData (HomePageData));

		// Show starts only after both cross cup loaders have finished or stopped on a server
		// error.
		yield return StartCoroutine (this.Show (HomePageData));
	}

	protected IEnumerator LoadLeagueScoreData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (1)) {
			yield break;
		}

		LeagueScoreRankWrapper leagueScoreWrapper = new LeagueScoreRankWrapper ();
		yield return StartCoroutine (leagueScoreWrapper.sync ());
		if (leagueScoreWrapper.hasServerError == true) {
			yield break;
		}

		leagueScoreWrapper.syncToMemory ();
		// selfInfo stays null when the list is null or empty or the player's club id is not in it.
		LeagueLog selfInfo = leagueScoreWrapper.scoreRank != null && leagueScoreWrapper.scoreRank.Length > 0 ? leagueScoreWrapper.scoreRank.FirstOrDefault (a => a.id == GM.current.playerClub.id) : null;
		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData <LeagueLog> (leagueScoreWrapper.scoreRank, selfInfo, false, 10);

		HomePageData.Add (1, datas);
	}

	protected IEnumerator LoadQualifyData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (2)) {
			yield break;
		}

		getPayActivityStateWrapper payActivityStateWrapper = new getPayActivityStateWrapper ();
		yield return StartCoroutine (payActivityStateWrapper.sync ());
		if (payActivityStateWrapper.hasServerError == true) {
			yield break;
		}

		payActivityStateWrapper.syncToMemory ();

		// Example: a club at level 4 takes the else branch, so it never asks for qualifying
		// rankings.
		if (GM.current.playerClub.level > 4 && payActivityStateWrapper.notifyQualifyState != 0) {
			GetQualifyRankings ranks = new GetQualifyRankings ();
			yield return StartCoroutine (ranks.sync ());
			if (ranks.hasServerError == true) {
				yield break;
			}

			ranks.syncToMemory ();
			ranks = null;
		} else {
			// Clearing both fields makes the conversion below work from null instead of rankings
			// left from an earlier fetch.
			GM.current.playerClub.rankInfoList = null;
			GM.current.playerClub.selfRankInfo = null;
		}
		yield return new WaitForEndOfFrame ();

		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData <QualifyingClub> (GM.current.playerClub.rankInfoList, GM.current.playerClub.selfRankInfo, false, 10);

		HomePageData.Add (2, datas);
	}

	protected IEnumerator LoadStrengthData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (0)) {
			yield break;
		}

		var wrapper = new GetDifferentRankByTypeWrapper {
			rankType = 2
		};
		yield return StartCoroutine (wrapper.sync ());
		if(wrapper.hasServerError == true){
			yield break;
		}

		wrapper.syncToMemory ();

		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData<RankData>(wrapper.rankDatas, wrapper.selfRankData, false, 10);

		HomePageData.Add (0, datas);
	}

	protected IEnumerator LoadWorldlisthData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		// Shares slot 0 with LoadStrengthData, so whichever of the two runs first fills it and the
		// other stops here.
		if (HomePageData.ContainsKey (0)) {
			yield break;
		}

		GetWorldRankList worldAPI = new GetWorldRankList ();
		yield return StartCoroutine (worldAPI.sync ());
		if (worldAPI.hasServerError == true) {
			yield break;
		}

		worldAPI.syncToMemory ();

		RankWorldListInfo selfInfo = worldAPI.selfInfo;

		// A positive rank means the club is ranked; its display fields are then copied from the
		// player's club, otherwise no self entry is passed on.
		if(selfInfo.rank > 0){
			selfInfo.name = GM.current.playerClub.name;
			selfInfo.level = GM.current.playerClub.level;
			selfInfo.badgeId = GM.current.playerClub.badgeId;
			selfInfo.borderId = GM.current.playerClub.borderId;
			selfInfo.highest = GM.current.playerClub.highest;
		}else{
			selfInfo = null;
		}
		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData<RankWorldListInfo>(worldAPI.list, selfInfo, false, 10);
		HomePageData.Add (0, datas);
	}

	protected IEnumerator LoadSocietyData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (3)) {
			yield break;
		}

		var grankWrapper = new GetDifferentRankByTypeWrapper {
			rankType = 20,
			societyId = GM.current.playerClub.societyId
		};
		yield return StartCoroutine (grankWrapper.sync ());
		if (grankWrapper.hasServerError == true)
			yield break;

		grankWrapper.syncToMemory ();
		// The society list is converted from getRankDatasByRank rather than the raw rankDatas
		// field.
		RankData[] rankDatas = grankWrapper.getRankDatasByRank ();

		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData <RankData> (rankDatas, grankWrapper.selfRankData, false, 10);

		HomePageData.Add (3, datas);
	}

	protected IEnumerator LoadCrossCuplisthData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (10)) {
			yield break;
		}

		var worldAPI = new GetCrossCupRank {
			rankType = 25
		};
		yield return StartCoroutine (worldAPI.sync ());
		if (worldAPI.hasServerError == true) {
			yield break;
		}

		worldAPI.syncToMemory ();

		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData <RankWorldListInfo> (worldAPI.list, worldAPI.selfInfo, false, 10);
		HomePageData.Add (10, datas);
	}

	protected IEnumerator LoadCrossTacticianCuplisthData (Dictionary<int, HomePageRankData[]> HomePageData)
	{
		if (HomePageData.ContainsKey (11)) {
			yield break;
		}

		var worldAPI = new GetCrossCupRank {
			rankType = 27
		};
		yield return StartCoroutine (worldAPI.sync ());
		if (worldAPI.hasServerError == true) {
			yield break;
		}

		worldAPI.syncToMemory ();

		HomePageRankData[] datas = GM.current.playerClub.GetHomePageRankData <RankWorldListInfo> (worldAPI.list, worldAPI.selfInfo, false, 10);
		HomePageData.Add (11, datas);
	}

	private IEnumerator Show (Dictionary<int, HomePageRankData[]> homePageData)
	{
		// Walks slots 0 to 11 but builds groups only for 10 and 11, waiting for the end of a frame
		// on every pass, so the loop lasts twelve frames.
		for (int i = 0; i < 12; i++) {
			if (i == 10 || i == 11) {
				RankHomePageGroup rankHomePageGroup = CMM.current.ui.show<RankHomePageGroup> (this.Content_);
				if (homePageData.ContainsKey (i)) {
					rankHomePageGroup.load (i, homePageData [i], true, false);
				} else {
					// A slot whose fetch failed still gets a group, loaded with null data.
					rankHomePageGroup.load (i, null, true, false);
				}
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return null;
	}
}

/// <summary>
/// One row of a home page ranking as passed to RankHomePageGroup.
/// </summary>
public class HomePageRankData
{
	/// <summary>
	/// -99 stays when no club id has been assigned.
	/// </summary>
	public int clubId = -99;

	public int rank;

	/// <summary>
	/// -99 stays when no score has been assigned.
	/// </summary>
	public int score = -99;

	public string clubName;

	public int isRobot;

	public int areaId;
}
