/*
 * Shows one opponent club in the qualifying ladder and lets the player either challenge it or view
 * its lineup. load fills the row from a QualifyChallengersClub and keeps that club for the button
 * handlers. A click passes a rank-gap check and a remaining-attempts check, then runs the server
 * request in OnChallegeClick, possibly after a confirmation prompt. On success that coroutine
 * stores the opponent on the player club and starts loading match data. The icon button fetches
 * the opponent's lineup and opens a share board. Both handlers share one half-second click
 * throttle.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QualifyingChallengeCell : CCMaskBehaviour
{
	[SerializeField]
	protected Text RankNumTxt;

	[SerializeField]
	protected Transform clubBorderTrans;

	[SerializeField]
	protected GameObject clubBorder;

	[SerializeField]
	protected Text ClubName;

	[SerializeField]
	protected Text ClubCombat;

	[SerializeField]
	protected Button IconBtn;

	[SerializeField]
	protected Text RankingBtnText;

	[SerializeField]
	protected Button RankingBtn;

	[SerializeField]
	protected Button RankingQCBtn;

	[SerializeField]
	protected GameObject butImg;

	[SerializeField]
	protected Image[] fimg;

	[SerializeField]
	protected Text rangkingbtn;

	protected QualifyChallengersClub qualifyClubClub_;

	/// <summary>
	/// Time of the last accepted click, shared by both handlers. It starts at -0.5 so a click at
	/// time 0 already passes the 0.5-second check.
	/// </summary>
	private float time_;

	private void Start()
	{
		RankingBtn.onClick.AddListener(click);
		RankingQCBtn.onClick.AddListener(click);
		IconBtn.onClick.AddListener(showEnemyInfoClick);
		time_ = -0.5f;
	}

	/// <summary>
	/// Must run before any button is pressed, since the handlers read qualifyClubClub_. Each call
	/// instantiates another border prefab under clubBorderTrans.
	/// </summary>
	public void load(QualifyChallengersClub clud)
	{
		qualifyClubClub_ = clud;
		ClubName.text = clud.clubName;
		ClubCombat.text = clud.strength.ToString();
		// Ranks 1 to 3 turn on a medal image at index ranking - 1. Rank 0 or ranks above 3 turn on
		// none.
		if (clud.ranking > 0 && clud.ranking <= 3)
		{
			fimg[clud.ranking - 1].gameObject.SetActive(true);
		}
		RankNumTxt.text = clud.ranking.ToString();
		// RankingBtn and RankingQCBtn are mutually exclusive. The first is shown for clubs ranked
		// above the player (lower number), the second for the player's own rank or lower.
		RankingBtn.gameObject.SetActive(clud.ranking < GM.current.playerClub.qualifyRank);
		if (RankingBtn.enabled && GM.current.playerClub.qualifyRank < 31)
		{
			// Inside the top 30, clubs at most 3 places above the player get brown text on a white
			// button. For example, player rank 10 and club rank 7 give a gap of 3, so brown. Club
			// rank 5 gives a gap of 5, so black.
			RankingBtnText.color = ((GM.current.playerClub.qualifyRank - clud.ranking < 4) ? new Color(0.47058824f, 0.23529412f, 0f, 1f) : Color.black);
			RankingBtn.GetComponent<Image>().color = ((GM.current.playerClub.qualifyRank - clud.ranking < 4) ? Color.white : Color.black);
		}
		RankingQCBtn.gameObject.SetActive(clud.ranking >= GM.current.playerClub.qualifyRank);
		GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId, clud.clubID, -99));
		clubBorder = UnityEngine.Object.Instantiate(original);
		clubBorder.transform.SetParent(clubBorderTrans.transform, false);
		BorderAvter borderAvter = clubBorder.GetComponent<BorderAvter>();
		borderAvter.load(clud.badgeId, MatchType.None, false, true, true);
		borderAvter.loadWorldRank(clud.clubID, -99);
		borderAvter.changImg(0.75f, 1.2f);
	}

	protected void click()
	{
		if (!(UnityEngine.Time.time - time_ < 0.5f))
		{
			time_ = UnityEngine.Time.time;
			// Attempts left are 5 plus purchased attempts minus attempts used. For example, 1
			// bought and 6 used leaves 0, which opens the purchase tips board.
			int remainingTimes = 5 + QualifyingBoard.Instance.qualifyInfo.qualifyBuyTimes - QualifyingBoard.Instance.qualifyInfo.qualifyTime;
			// Inside the top 30, a player may only challenge clubs at most 3 places above them.
			// Larger gaps get a message and no request.
			if (GM.current.playerClub.qualifyRank < 31 && GM.current.playerClub.qualifyRank - qualifyClubClub_.ranking > 3)
			{
				CMM.current.ui.showSingletonMessage(l.localize("排名30内只能挑战排名高于自己3名的玩家"), 1.5f);
			}
			else if (remainingTimes < 1)
			{
				CMM.current.ui.show<QualifyingTipsBoard>().load(QualifyingBoard.Instance.qualifyInfo.qualifyBuyTimes + 1, true);
			}
			else if (qualifyClubClub_.ranking >= GM.current.playerClub.qualifyRank)
			{
				CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "切磋不会影响排名，是否发起切磋？", "").OnConfirm = delegate
				{
					StartCoroutine(OnChallegeClick());
				};
			}
			else
			{
				StartCoroutine(OnChallegeClick());
			}
			CMM.current.playSoundEffect("Audio/hitButton");
		}
	}

	protected IEnumerator OnChallegeClick()
	{
		LaunchQualifyChallenge request = new LaunchQualifyChallenge();
		request.ranking = qualifyClubClub_.ranking;
		request.otherClubId = qualifyClubClub_.clubID;
		request.npc = qualifyClubClub_.npc;
		// The coroutine waits for the server reply. On an error, nothing is stored and no match
		// starts.
		yield return StartCoroutine(request.sync());
		if (!request.hasServerError)
		{
			request.syncToMemory();
			// The opponent is stored and revengeId is cleared so the match counts as a normal
			// qualifying challenge. The team info uses the player's arena cards and lineup.
			GM.current.playerClub.qualifyChallengers = qualifyClubClub_;
			GM.current.playerClub.revengeId = 0;
			GM.current.playerClub.LoadingBusy = true;
			TeamDataInfo matchTeamInfo = new TeamDataInfo();
			matchTeamInfo.clubName = qualifyClubClub_.clubName;
			matchTeamInfo.badgeId = qualifyClubClub_.badgeId;
			matchTeamInfo.borderId = qualifyClubClub_.borderId;
			matchTeamInfo.jerseyId = qualifyClubClub_.jerseyId;
			matchTeamInfo.coachId = qualifyClubClub_.coachId;
			matchTeamInfo.matchType = MatchType.Qualifying;
			matchTeamInfo.cards = GM.current.playerClub.arenaCards;
			matchTeamInfo.lineup = GM.current.playerClub.arenaLineup;
			StartCoroutine(LoadTeamData(matchTeamInfo));
			GM.current.playerClub.qualifyCoutdown = DateTime.Now;
			GM.current.setDelivery(request);
		}
	}

	private void showEnemyInfoClick()
	{
		if (!(UnityEngine.Time.time - time_ < 0.5f))
		{
			time_ = UnityEngine.Time.time;
			StartCoroutine(OnEnemyInfoClick());
			CMM.current.playSoundEffect("Audio/hitButton");
		}
	}

	private IEnumerator OnEnemyInfoClick()
	{
		GetQualifyLeaguerInfo request = new GetQualifyLeaguerInfo();
		request.otherCludID = qualifyClubClub_.clubID;
		request.npc = qualifyClubClub_.npc;
		// Set to 0 before the sync. After the reply, a positive value selects the guest lineup
		// cards instead of the home ones.
		request.homeoraway = 0;
		yield return StartCoroutine(request.sync());
		if (!request.hasServerError)
		{
			request.syncToMemory();
			ArenaClub arenaClub = new ArenaClub();
			arenaClub.id = qualifyClubClub_.clubID;
			arenaClub.borderId = qualifyClubClub_.borderId;
			arenaClub.clubName = qualifyClubClub_.clubName;
			arenaClub.badgeId = qualifyClubClub_.badgeId;
			arenaClub.commonAttribute = request.commonAttribute;
			arenaClub.tmpTotalCardList = request.tmpTotalCardList;
			arenaClub.lineup = request.lineup;
			arenaClub.lineupGuest = request.lineupGuest;
			arenaClub.lineupGuestCards = request.lineupGuestCards;
			arenaClub.lineupCards = request.lineupCards;
			// NPC clubs get area id -99 instead of the user's own area.
			arenaClub.clubAreaId = ((qualifyClubClub_.npc <= 0) ? CMM.current.user.areaId : (-99));
			ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
			Card[] loaduseCards = (request.homeoraway > 0) ? request.lineupGuestCards : request.lineupCards;
			shareBoard.loadData(arenaClub, loaduseCards);
			// NPC opponents have their honor room closed on the share board.
			if (qualifyClubClub_.npc > 0)
			{
				shareBoard.closeHonorRoom();
			}
		}
	}
}
