/*
 * Confirmation dialog shown before a preliminary cup challenge. load lists the entry cost from an
 * ItemGroup and keeps the opponent. Confirming sends the challenge request, stores the opponent,
 * builds a TeamDataInfo and loads the team, then hands the request on through setDelivery. load
 * must run before the button is pressed, because the request reads the stored opponent.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class CupMatchTipsBoard : CCMaskBehaviour
{
	[SerializeField] protected Button confirmBtn;
	[SerializeField] protected Text content;
	private Transform parent_;

	private CupMatchClub cupMatchClub;
	private float time_;
	private bool isClick;

	private void Awake()
	{
		time_ = -0.5f;
		confirmBtn.onClick.AddListener(confirmClick);
	}

	public void load(CupMatchClub club,ItemGroup item)
	{
		cupMatchClub = club;
		string costText = "";
		var items = CCEntityFactory.createBySource<ItemType>();
		for (int i = 0,l = item.groupItems.Length; i < l; i++) 
		{
			// Only entries with a positive number are listed, and each is followed by the "、"
			// separator. Currency-like types take their name from the ItemType whose id equals the
			// enum value and use "点". Item types build the entity by type and id and use "个". Any
			// other type is left out.
			if(item.groupItems[i] != null && item.groupItems[i].number > 0)
			{
				switch (item.groupItems[i].type) {
				case ClassType.Money:
				case ClassType.Diamond:
				case ClassType.TacticsMoney:
				case ClassType.ClubExp:
				case ClassType.Energy:
				case ClassType.PopularityNumbers:
				case ClassType.LeagueCount:
				case ClassType.SocietyCount:
				case ClassType.ExpeditionMoney:
				case ClassType.GoldenAwardsCount:
				case ClassType.VIPExp:
				case ClassType.SocietySum:
				case ClassType.SocietyLeaguePoints:
				case ClassType.SocietyReputationPoints:
				case ClassType.SocietyMoney:
					var itemType = items.FirstOrDefault( (a)=>a.id == (int)item.groupItems[i].type);
					costText+=item.groupItems[i].number+"点"+itemType.name + "、";
					break;
				case ClassType.Armor:
				case ClassType.ArmorDebris:
				case ClassType.CardSoulStone:
				case ClassType.ConsumeItem:
				case ClassType.ConsumeItemDebris:
				case ClassType.DesignScroll:
				case ClassType.DesignScrollDebris:
				case ClassType.FreeArmorDebris:
				case ClassType.FreeArmorMaterial:
					var costItem = CCEntityFactory.create(item.groupItems[i].type,item.groupItems[i].id) as Item;
					costText+=item.groupItems[i].number+"个"+costItem.name + "、";
					break;
				}
			}
		}
		content.text = string.Format("参赛需要消耗{0}是否确认？",costText);
	}

	private void confirmClick()
	{
		// isClick blocks repeat presses while a request is in flight; it is cleared on a server
		// error or after the team data loads.
		if(isClick)return;
		isClick = true;
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine( click() );
	}

	IEnumerator click()
	{
		var launch = new LaunchPreCupMatchChallenge();
		launch.matchId = GM.current.playerClub.matchId;
		launch.ranking = cupMatchClub.id;
		launch.otherClubId = cupMatchClub.clubId;
		launch.npc = cupMatchClub.npc;
		launch.otherClubAreaId = cupMatchClub.clubAreaId;

		yield return StartCoroutine( launch.sync() );
		if(launch.hasServerError)
		{
			isClick = false;
			UIExtend.CCClose(transform,true);
			yield break;
		}
		launch.syncToMemory();
		GM.current.playerClub.cupMatchInfoClub = cupMatchClub;
		var teamData = new TeamDataInfo();
		teamData.clubName = cupMatchClub.name;
		teamData.badgeId = cupMatchClub.badgeId;
		teamData.borderId = cupMatchClub.borderId;
		teamData.jerseyId = cupMatchClub.clothId;
		teamData.coachId = cupMatchClub.coachId;
		teamData.matchType = MatchType.CupRacePreliminary;
		// The opponent supplies the names and visuals, while the player's own arena cards and
		// lineup fill the team.
		teamData.cards = GM.current.playerClub.arenaCards;
		teamData.lineup = GM.current.playerClub.arenaLineup;
		
		yield return StartCoroutine( LoadTeamData(teamData) );
		isClick = false;
		GM.current.setDelivery(launch);
	}
}
