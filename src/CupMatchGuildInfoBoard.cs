/*
 * Shows one guild's board in the cup match, with a header filled from a MatchSociety and a list of
 * member clubs fetched from the server. LoadData shows the one list header that matches the
 * SocietyCupMatchType. It then starts a coroutine that fills the header, requests the club list,
 * sorts it and spawns one CupMatchGuildInfoItem per club under contentTrans_, passing isMyRank_ to
 * every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class CupMatchGuildInfoBoard : CCMaskBehaviour {
	//组织基础信息
	[SerializeField] protected Text guildName_;
	[SerializeField] protected Image supportClubImage_;
	[SerializeField] protected Text bossNameText_;
	[SerializeField] protected Text ServerText_;
	[SerializeField] protected Text GuildRankText_;
	[SerializeField] protected Button CloseButton_;
	[SerializeField] protected RectTransform contentTrans_;
	//列表信息头
	[SerializeField] protected GameObject subinfo1;
	[SerializeField] protected GameObject subinfo2;
	[SerializeField] protected GameObject subinfo3;//排行

	/// <summary>
	/// Holds the last list received from the server and is replaced on each successful load.
	/// </summary>
	CupMatchSocietyClub[] cupMatchSocietyClub;
	bool isMyRank_;

	public void LoadData(MatchSociety matchSociety, SocietyCupMatchType type, bool isMyRank = false)
    {
		isMyRank_ = isMyRank;
		subinfo1.gameObject.SetActive(type == SocietyCupMatchType.Record);
		subinfo2.gameObject.SetActive(type == SocietyCupMatchType.NotRecord);
		subinfo3.gameObject.SetActive(type == SocietyCupMatchType.Rank);
		StartCoroutine(IELoadData(type,matchSociety));
    }

	IEnumerator IELoadData(SocietyCupMatchType type, MatchSociety matchSociety)
    {
		// The header is filled before the request, so it shows even when the request fails.
		loadTopData(matchSociety);

		// The Rank list is requested by the player's match id alone, without the guild's id or
		// area.
		if (type == SocietyCupMatchType.Rank)
        {
			var rankr = new GetSocietyCupMatchRankClubList()
			{
				matchId = GM.current.playerClub.matchId
			};
			yield return StartCoroutine(rankr.sync());
			// On a server error the coroutine stops before contentTrans_ is cleared, so rows from
			// an earlier load stay.
			if (rankr.hasServerError) yield break;
			rankr.syncToMemory();
			cupMatchSocietyClub = rankr.societyCupMatchRankClubs;
		}
        else
        {
			var request = new GetSocietyCupMatchClubList()
			{
				oppositeSocietyId = matchSociety.id,
				oppositeSocietyAreaId=matchSociety.areaId,
				matchId = GM.current.playerClub.matchId
			};
			if (type == SocietyCupMatchType.Record)
			{
				request.isScore = 1;
			}
            else
            {
				request.isScore = 0;
			}
			yield return StartCoroutine(request.sync());
			if (request.hasServerError) yield break;
			request.syncToMemory();
			cupMatchSocietyClub = request.oppositeSocietyClubs; 
		}
		// OrderBy starts a new primary sort and is stable, so the effective order is privilege id
		// ascending, then strength descending, then level descending; the isRank ordering only
		// breaks the ties that remain.
		var items = cupMatchSocietyClub.OrderByDescending(a => a.isRank)
			.OrderBy(a => (int)a.societyPrivilegeId)
			.ThenByDescending(a => a.strength)
			.ThenByDescending(a => a.level).ToArray();

		UIExtend.CCRemoveAllChildren(contentTrans_);
		for (int i = 0; i < items.Length; ++i)
		{
			var info = items[i];
			CMM.current.ui.show<CupMatchGuildInfoItem>(contentTrans_).loadData(type, info,isMyRank_);
			// One row is created per frame, so a list of 30 clubs takes 30 frames to fill.
			yield return new WaitForEndOfFrame();
		}
	}

	void loadTopData(MatchSociety Info)
	{
		if (Info != null)
		{
			guildName_.text = Info.name;
			// With no support club id, the badge image keeps whatever sprite it already had.
			if (Info.supportClubId > 0)
            {
				SocietyIcons badge = CCEntityFactory.create<SocietyIcons>(Info.supportClubId);
				supportClubImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(badge.societyResId);
			}
			bossNameText_.text = "会长：" + Info.leaderName;
			GuildRankText_.gameObject.SetActive(false);
			ServerText_.text = string.Format("服务器：{0}", Info.server);
		}
	}
}
