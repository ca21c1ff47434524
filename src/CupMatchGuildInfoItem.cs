/*
 * One clickable row of a guild member list. loadData keeps the club and shows only the cell that
 * matches the list type. A click, throttled to once per half second, asks the server for that
 * club's challenger info and opens a ShareBoard built from the reply.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Spine.Unity;
using Spine;
using DG.Tweening;
using System.Collections.Generic;

public class CupMatchGuildInfoItem : MonoBehaviour
{
	[SerializeField] protected Button ItemButton_;
	CupMatchSocietyClub societyClub_;
	[SerializeField] protected CupMatchGuildInfoItemCell cupMatchGuildInfo1;
	[SerializeField] protected CupMatchGuildInfoItemCell cupMatchGuildInfo2;
	[SerializeField] protected CupMatchGuildInfoItemCell cupMatchGuildInfo3;
	/// <summary>
	/// Holds the time of the last accepted click; starting at -0.5 lets a click at Time.time 0
	/// pass, since 0 - (-0.5) is not under 0.5.
	/// </summary>
	float time_;

	void Awake()
	{
		ItemButton_.onClick.AddListener(OnClick);
		time_ = -0.5f;
	}

	public void loadData(SocietyCupMatchType type, CupMatchSocietyClub societyClub,bool isMyRank)
	{
		societyClub_ = societyClub;
		cupMatchGuildInfo1.gameObject.SetActive(type == SocietyCupMatchType.Record);
		cupMatchGuildInfo2.gameObject.SetActive(type == SocietyCupMatchType.NotRecord);
		cupMatchGuildInfo3.gameObject.SetActive(type == SocietyCupMatchType.Rank);
		switch (type)
		{
			case SocietyCupMatchType.Record:
				cupMatchGuildInfo1.Show(type, societyClub,isMyRank);
				break;
			case SocietyCupMatchType.NotRecord:
				cupMatchGuildInfo2.Show(type, societyClub,isMyRank);
				break;
			case SocietyCupMatchType.Rank:
				cupMatchGuildInfo3.Show(type, societyClub,isMyRank);
				break;
			// Any other type leaves all three cells hidden and none filled.
			default:
				break;
		}
	}

	void OnClick()
	{
		// A click less than 0.5 seconds after the last accepted one is dropped, for example a
		// click at 3.2 after one at 3.0.
		if (Time.time - time_ < 0.5f)
			return;
		time_ = Time.time;
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(InfoClick());
	}

	IEnumerator InfoClick()
	{
		var matchInfo = new QuerySocietyCupMatchChallengerInfo
		{
			matchId = GM.current.playerClub.matchId,
			otherClubID=societyClub_.id,
			otherClubAreaID=societyClub_.areaId,
			npc=societyClub_.npcId,
			homeoraway=1
		};
		yield return StartCoroutine(matchInfo.sync());
		if (matchInfo.hasServerError)
			yield break;
		matchInfo.syncToMemory();

		// The ArenaClub combines identity fields from the stored row with the lineup and card data
		// from the server reply.
		var c = new ArenaClub();
		c.id = societyClub_.id;
		c.borderId = societyClub_.borderId;
		c.clubName = societyClub_.name;
		c.badgeId = societyClub_.badgeId;
		c.commonAttribute = matchInfo.commonAttribute;
		c.clubAreaName = societyClub_.clubAreaName;
		// NPC clubs, those with npcId above zero, get -99 in place of their area id.
		c.clubAreaId = societyClub_.npcId > 0 ? -99 : societyClub_.areaId;
		c.tmpTotalCardList = matchInfo.tmpTotalCardList;
		c.lineup = matchInfo.lineup;
		c.lineupGuest = matchInfo.lineupGuest;
		c.lineupGuestCards = matchInfo.lineupGuestCards;
		c.lineupCards = matchInfo.lineupCards;

		var sbd = CMM.current.ui.show<ShareBoard>();
		sbd.loadDataFromGuildMatch(c, matchInfo.lineupCards, societyClub_.clubAreaName, false);
	}
}
