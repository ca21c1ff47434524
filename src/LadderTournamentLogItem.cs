/*
 * Extends the arena log row so its three click handlers choose a server request by the
 * HotspotLogType the board assigned. Ladder logs use the inherited coroutines. Tactician logs
 * fetch club info or detailed results, sending the player's tacticianCupMatch flag, and then open
 * ShareBoard or LeagueFightDetailBoard. setHotspotLogType has to run before any click; until then
 * type_ keeps the enum's default value.
 */
using System.Collections;
using System.Collections.Generic;

public class LadderTournamentLogItem : ArenaMatchLogItem
{
	private HotspotLogType type_;

	public void setHotspotLogType(HotspotLogType type)
	{
		type_ = type;
	}

	/// <summary>
	/// For tactician logs the self view requests the player's own club, using the player club id
	/// and the user's area id.
	/// </summary>
	protected override void showClickSelf()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		switch (type_)
		{
		case HotspotLogType.LadderTournamentLog:
			StartCoroutine(lineupClickValue());
			break;
		case HotspotLogType.TacticianLog:
		case HotspotLogType.TacticianLogCupMatch:
			StartCoroutine(tacticianlineupClickValue(GM.current.playerClub.id, CMM.current.user.areaId));
			break;
		}
	}

	protected override void LogClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		switch (type_)
		{
		case HotspotLogType.LadderTournamentLog:
			StartCoroutine(OnLogClick());
			break;
		case HotspotLogType.TacticianLog:
		case HotspotLogType.TacticianLogCupMatch:
		{
			// The tactician row stores its log in the inherited arenaLog_ field, so it is cast
			// through object to reach oppositeAreaId for the opponent lookup.
			TacticianLog log = (TacticianLog)(object)arenaLog_;
			StartCoroutine(tacticianlineupClickValue(arenaLog_.oppositeId, log.oppositeAreaId));
			break;
		}
		}
	}

	/// <summary>
	/// Fetches the given club's tactician data and turns the main and guest lineups into card
	/// arrays and RankLineUpData. It copies the club display fields into a new ArenaClub and opens
	/// ShareBoard with the main lineup cards. Nothing opens on a server error.
	/// </summary>
	public IEnumerator tacticianlineupClickValue(int clubId, int areaId)
	{
		GetTacticianClubInfoWrapper getInfo = new GetTacticianClubInfoWrapper();
		getInfo.clubId = clubId;
		getInfo.areaId = areaId;
		getInfo.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(getInfo.sync());
		if (!getInfo.hasServerError)
		{
			getInfo.syncToMemory();
			Card[] lineupCards = GM.current.playerClub.getLineupCards(getInfo.tacticianLineup, getInfo.tacticianCards);
			Card[] lineupGuestCards = GM.current.playerClub.getLineupCards(getInfo.tacticianLineupGuest, getInfo.tacticianCards);
			ArenaClub arenaClub = new ArenaClub();
			arenaClub.id = getInfo.clubId;
			arenaClub.borderId = getInfo.tacticianClub.borderId;
			arenaClub.clubName = getInfo.tacticianClub.clubName;
			arenaClub.badgeId = getInfo.tacticianClub.badgeId;
			arenaClub.commonAttribute = new CommonAttribute();
			arenaClub.commonAttribute.jerseyId = getInfo.tacticianClub.jerseyId;
			arenaClub.commonAttribute.clubLevel = getInfo.tacticianClub.level;
			arenaClub.commonAttribute.societyName = getInfo.tacticianClub.societyName;
			arenaClub.commonAttribute.societyId = getInfo.tacticianClub.societyId;
			arenaClub.commonAttribute.vipLevel = getInfo.tacticianClub.vipLevel;
			arenaClub.tmpTotalCardList = getInfo.tacticianTotalCardList;
			arenaClub.lineup = getRankLineUp(getInfo.tacticianLineup);
			arenaClub.lineupGuest = getRankLineUp(getInfo.tacticianLineupGuest);
			arenaClub.lineupGuestCards = lineupGuestCards;
			arenaClub.lineupCards = lineupCards;
			arenaClub.clubAreaId = getInfo.tacticianClub.areaId;
			ShareBoard board = CMM.current.ui.show<ShareBoard>();
			board.NotShowSecretary();
			GM.current.playerClub.isShareBoard = true;
			board.loadDataFromGuildMatch(arenaClub, lineupCards, getInfo.tacticianClub.serverName, false);
		}
	}

	/// <summary>
	/// Copies strength, captain, formation, starting ids, coach, formation buff and both tactic ids
	/// into a new RankLineUpData; a null lineup throws at the first field read.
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

	protected override void ResultLogClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// A negative detailResultId means there is no stored detail, so a short message is shown
		// and no request is made.
		if (arenaLog_.detailResultId < 0)
		{
			CMM.current.ui.showSingletonMessage(l.localize("无战报详情"), 1.5f);
			return;
		}
		switch (type_)
		{
		case HotspotLogType.LadderTournamentLog:
			StartCoroutine(LadderTournamentResult());
			break;
		case HotspotLogType.TacticianLog:
		case HotspotLogType.TacticianLogCupMatch:
			StartCoroutine(TacticianResult());
			break;
		}
	}

	private IEnumerator LadderTournamentResult()
	{
		GetSuperArenaMatchDetailResultById getDetail = new GetSuperArenaMatchDetailResultById();
		getDetail.detailResultId = arenaLog_.detailResultId;
		yield return StartCoroutine(getDetail.sync());
		if (!getDetail.hasServerError)
		{
			// An empty JSON object from the server is treated as a match left midway, so a message
			// is shown instead of the detail board.
			if (getDetail.detailedResult == "{}")
			{
				CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
			}
			else
			{
				showDetailBoard(getDetail.detailedResult);
			}
		}
	}

	private IEnumerator TacticianResult()
	{
		GetTacticianDetailResultById getDetail = new GetTacticianDetailResultById();
		getDetail.detailResultId = arenaLog_.detailResultId;
		// Same flow as LadderTournamentResult, plus the cupMatch flag so the request targets cup
		// or regular tactician records.
		getDetail.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(getDetail.sync());
		if (!getDetail.hasServerError)
		{
			if (getDetail.detailedResult == "{}")
			{
				CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
			}
			else
			{
				showDetailBoard(getDetail.detailedResult);
			}
		}
	}

	private void showDetailBoard(string detailedResult)
	{
		// leagueRaceTable_ is the inherited table, reused on every detail view; its fields are
		// overwritten from this row's log before the board loads.
		leagueRaceTable_.homeOrGuest = (LeagueState)arenaLog_.homeOrAway;
		// score is read as "self:enemy"; e.g. "3:1" gives a colon index of 1, so selfScore is 3
		// from Substring(0, 1) and enemyScore is 1 from Substring(2, 1).
		int result = arenaLog_.score.IndexOf(":");
		leagueRaceTable_.selfScore = System.Convert.ToInt32(arenaLog_.score.Substring(0, result));
		leagueRaceTable_.enemyScore = System.Convert.ToInt32(arenaLog_.score.Substring(result + 1, arenaLog_.score.Length - result - 1));
		leagueRaceTable_.clubName = arenaLog_.oppositeName;
		leagueRaceTable_.badgeId = arenaLog_.oppositeBadgeId;
		leagueRaceTable_.borderId = arenaLog_.oppositeBorderId;
		leagueRaceTable_.clubId = arenaLog_.oppositeId;
		CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, detailedResult);
	}
}
