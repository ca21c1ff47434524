/*
 * Fills one cell of a guild member row with the name, a border avatar instantiated from a prefab,
 * job title, strength and level. Depending on the list type it also shows match points and
 * results, or enables a challenge button. In the Rank list, a confirmed press starts a cup match
 * against the club on the server, builds a TeamDataInfo for the opponent and stores the opponent
 * and the reply on GM.current.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using SimpleJson;

public class CupMatchGuildInfoItemCell : CCMaskBehaviour
{
	[SerializeField] protected Text MemberNameText_;
	[SerializeField] protected Transform clubBorderTrans_;
	[SerializeField] protected GameObject clubBorder_;
	[SerializeField] protected Text JobText_;
	[SerializeField] protected Text CombatText_;
	[SerializeField] protected Text ClubLvlText_;
	[SerializeField] protected Text ResultText_;
	[SerializeField] protected Text PointText_;
	BorderAvter borderAvter;
	[SerializeField] protected Button RankButton_;
	[SerializeField] protected Text rankTxt;
	/// <summary>
	/// Job titles are indexed by privilege id minus one.
	/// </summary>
	protected string[] jobs = new string[] { "会长", "副会长", "会员", "新人" };
	CupMatchSocietyClub societyClub_;
	/// <summary>
	/// Holds the time of the last accepted click, starting at -0.5 so the first click passes the
	/// half-second throttle.
	/// </summary>
	float time_;

	void Awake()
	{
		time_ = -0.5f;
	}
	public void Show(SocietyCupMatchType type, CupMatchSocietyClub societyClub,bool isMyRank)
	{
		// A null club leaves the cell unchanged.
		if (societyClub != null)
		{
			societyClub_ = societyClub;
			MemberNameText_.text = societyClub.name;
			// The prefab path ends with the border id that the player club picks from this row's
			// border, club and area ids.
			GameObject borderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(societyClub.borderId, societyClub.id, societyClub.areaId));
			clubBorder_ = UnityEngine.Object.Instantiate(borderPrefab);
			clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
			borderAvter = clubBorder_.GetComponent<BorderAvter>();
			borderAvter.load(societyClub.badgeId, MatchType.None, false, true, true);
			borderAvter.loadWorldRank(societyClub.id, societyClub.areaId);
			int privilegeType = (ushort)societyClub.societyPrivilegeId;
			// Privilege ids 1 to 4 map to jobs[0] to jobs[3]; for example 2 picks the second
			// title, while 0 or 5 leave JobText_ as it was.
			if (privilegeType > 0 && privilegeType <= 4)
			{
				JobText_.text = jobs[privilegeType - 1];
			}
			CombatText_.text = societyClub.strength.ToString();
			ClubLvlText_.text = societyClub.level.ToString();
			if (type == SocietyCupMatchType.Record)
			{
				PointText_.text = societyClub.singlePoint.ToString();
				// singleResult needs at least three entries: index 0 fills the wins slot, index 2
				// the losses slot and index 1 the draws slot.
				if (societyClub.singleResult != null && societyClub.singleResult.Length > 2)
					ResultText_.text = string.Format("{0}胜{1}负{2}平", societyClub.singleResult[0], societyClub.singleResult[2], societyClub.singleResult[1]);
			}else if (type == SocietyCupMatchType.Rank)
			{
				RankButton_.onClick.AddListener(OnClick);
				// The challenge button is disabled and its label greyed when isRank is 0 or when
				// the player's own ranking is being viewed.
				if (societyClub.isRank==0 || isMyRank)
				{
					RankButton_.interactable=false;
					rankTxt.color = new Color(0.58f,0.58f,0.58f); 
				}
			}
		}
	}

	void OnClick()
	{
		if (Time.time - time_ < 0.5f)
			return;
		time_ = Time.time;
		CMM.current.playSoundEffect("Audio/hitButton");
		// The match request is sent only from the confirm callback.
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认挑战该玩家？", "").OnConfirm = () => StartCoroutine(InfoClick());
	}

	IEnumerator InfoClick()
	{
		var matchInfo = new startSocietyCupMatch
		{
			matchId = GM.current.playerClub.matchId,
			otherClubId=societyClub_.id,
			otherClubAreaId=societyClub_.areaId,
			npc=societyClub_.npcId
		};
		yield return StartCoroutine(matchInfo.sync());
		if (matchInfo.hasServerError)
			yield break;
		matchInfo.syncToMemory();

		var teamData = new TeamDataInfo();

		teamData.clubName = matchInfo.opponentClub.matchSocietyClub.name;
		teamData.badgeId = matchInfo.opponentClub.matchSocietyClub.badgeId;
		teamData.borderId = matchInfo.opponentClub.matchSocietyClub.borderId;
		teamData.jerseyId = matchInfo.opponentClub.jerseyId;
		teamData.coachId = matchInfo.opponentClub.coachId;

		teamData.matchType = MatchType.GuildCupRaceRound;
		// The player's side uses the player's own arena cards, while the lineup comes from the
		// server reply.
		teamData.cards = GM.current.playerClub.arenaCards;
		teamData.lineup = matchInfo.arenaLineup;
		StartCoroutine(LoadTeamData(teamData));
		GM.current.playerClub.opponentClub = matchInfo.opponentClub;
		GM.current.setDelivery(matchInfo);
	}
}
