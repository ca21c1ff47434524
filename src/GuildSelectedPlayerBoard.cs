/*
 * Shows a panel that lists the guild members selected for a match. LoadData picks one of two
 * coroutines, and each fetches the selected club ids from the server. Each coroutine then rebuilds
 * the list from the local society roster, sorted by highest in descending order, adding one item
 * per frame. For the team path, SetTeamId must be called before LoadData, because the title and
 * the request both read teamId_. Closing restores the player club's particle and then closes the
 * board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
public class GuildSelectedPlayerBoard : CCMaskBehaviour {

	[SerializeField]
	protected Text Title_;
	[SerializeField]
	protected Button CloseButton_;
	[SerializeField]
	protected RectTransform contentTrans_;
	private int teamId_;
	// Use this for initialization
	void Awake () {
		CloseButton_.onClick.AddListener (OnCloseClick);
	}

	public void SetTeamId(int teamId = 0){
		teamId_ = teamId;
	}

	/// <summary>
	/// 加载数据
	/// </summary>
	public void LoadData(bool isCup = false){
		// The cup path leaves the title untouched and sends the match id in place of teamId_.
		if (isCup) {
			StartCoroutine (IECupLoadData ());
			return;
		}
		Title_.text = string.Format ("{0}队参赛队员", GM.current.playerClub.getCapitalizationNum(teamId_));
		StartCoroutine (IELoadData ());
	}
	/// <summary>
	/// 加载协程
	/// </summary>
	IEnumerator IELoadData(){
		//参加比赛的队员
		GetSelectedClubIdsWrapper wrapper = new GetSelectedClubIdsWrapper ();
		wrapper.teamId = teamId_;
		wrapper.societyId = GM.current.playerClub.societyId;
		yield return StartCoroutine (wrapper.sync ());
		// On a server error the coroutine stops before the list is cleared, so rows already shown
		// stay.
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory ();
		//选中的队员
		if (wrapper.ClubIds == null)
			yield break;
		SocietyClub[] clubs = GM.current.playerClub.society.clubs.OrderByDescending (a => a.highest).ToArray ();
		// Clearing happens only after a successful fetch with a non-null id list.
		UIExtend.CCRemoveAllChildren (contentTrans_);
		for (int i = 0, count = clubs.Length; i < count; i++) {
			SocietyClub c = clubs [i];
			// Only roster clubs whose id is in the fetched list get a row, and fetched ids missing
			// from the local roster produce nothing.
			if (!wrapper.ClubIds.Contains (c.id))
				continue;
			CMM.current.ui.show<GuildSelectedPlayerItem>(contentTrans_).loadData(c);
			// Yielding after each added row spreads item creation over successive frames.
			yield return null;
		}
	}

	/// <summary>
	/// 比赛
	/// </summary>
	/// <returns>The cup load data.</returns>
	IEnumerator IECupLoadData(){
		getSocietyCupMatchMySelectedClubIds wrapper = new getSocietyCupMatchMySelectedClubIds ();
		wrapper.societyId = GM.current.playerClub.societyId;
		wrapper.matchId = GM.current.playerClub.matchId;
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory ();
		//选中的队员
		if (wrapper.ClubIds == null)
			yield break;
		SocietyClub[] clubs = GM.current.playerClub.society.clubs.OrderByDescending (a => a.highest).ToArray ();
		UIExtend.CCRemoveAllChildren (contentTrans_);
		for (int i = 0, count = clubs.Length; i < count; i++) {
			SocietyClub c = clubs [i];
			if (!wrapper.ClubIds.Contains (c.id))
				continue;
			CMM.current.ui.show<GuildSelectedPlayerItem>(contentTrans_).loadData(c);
			yield return null;
		}
	}

	/// <summary>
	/// 关闭
	/// </summary>
	void OnCloseClick(){
		GM.current.playerClub.RestoreParticle();
		UIExtend.CCClose (transform, true);
	}
}
