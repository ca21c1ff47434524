/*
 * Pre-match screen for a friend challenge: it shows the player's club beside the challenged club
 * and counts down before entering the match. loadData stores the challenge ids, starts the
 * countdown that Update advances, fills the player side and starts fetching the opponent into
 * clubData. When the countdown ends, or a cancel request fails, startGame fetches the friend's
 * lineup, enters the challenge room and passes the team data on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//---------------------------------------------
// 好友挑战进入对战面板
//---------------------------------------------
public class FriendChallengeMatchBoard : CCMaskBehaviour 
{
	[SerializeField]
	protected Text name_ = null;
	[SerializeField]
	protected Text allTotalRank_ = null;
	[SerializeField]
	protected Text lineupTotalAbillity_ = null;
	[SerializeField]
	protected Text society_ = null;
	[SerializeField]
	protected Text supportClub_ = null;
	[SerializeField]
	protected Image club_ = null;

	[SerializeField]
	protected Text nameOpponent_ = null;
	[SerializeField]
	protected Text allTotalRankOpponent_ = null;
	[SerializeField]
	protected Text lineupTotalAbillityOpponent_ = null;
	[SerializeField]
	protected Text societyOpponent_ = null;
	[SerializeField]
	protected Text supportClubOpponent_ = null;
	[SerializeField]
	protected Image clubOpponent_ = null;

	[SerializeField]
	protected Button shareBoardButton_ = null;		// 分享按钮

	[SerializeField]
	protected Text countdownText_ = null;
	[SerializeField]
	protected Button cancelButton_ = null;

	/// <summary>
	/// Countdown in milliseconds. loadData converts it to whole seconds in ss, and Update subtracts
	/// 1000 per elapsed second.
	/// </summary>
	int countdownTime = 10000;
	/// <summary>
	/// While true, Update runs the countdown. Both paths that start the game clear it first, so a
	/// failed cancel and the countdown cannot both start it.
	/// </summary>
	bool timeStart = false;
	int ss = 0;
	float elapsedTime_ = 0f;

	/// <summary>
	/// Filled by getChallengeClubInfo and read by the share button and by startGame. Both see the
	/// starting values until that fetch succeeds.
	/// </summary>
	private ArenaClub clubData = new ArenaClub();
	GetSocietyClubInfoByIdWrapper getSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper();

	int challengeClubId_ = 0;
	int challengeBorderId_ = 0;
	int challengeBadgeId_ = 0;
	string challengeName_ = null;
	string challengeRoomId_ = null;
	void Start()
	{
		cancelButton_.onClick.AddListener(cancelButton_click);
		shareBoardButton_.onClick.AddListener(shareBoardButton_click);
	}

	public void loadData(string challengeName, string challengeRoomId, int challengeClubId, int challengeBorderId, int challengeBadgeId)
	{
		challengeRoomId_ = challengeRoomId;
		challengeClubId_ = challengeClubId;
		challengeBorderId_ = challengeBorderId;
		challengeBadgeId_ = challengeBadgeId;
		challengeName_ = challengeName;

		// With the default 10000 ms, ss is 10. A countdownTime under 1000 leaves timeStart false,
		// so the game never starts on its own.
		ss = countdownTime / 1000;
		if (ss > 0)
		{
			ss = ss % 60;
			countdownText_.text = "<color=yellow>" + ss + "</color>秒后开始";
			timeStart = true;
		}


		name_.text = GM.current.playerClub.name;
		lineupTotalAbillity_.text = GM.current.playerClub.lineup.getTotalAbillity().ToString();
		// A societyId of -1 means the club has no society.
		if (GM.current.playerClub.societyId != -1)      // 有俱乐部
		{
			society_.text = GM.current.playerClub.society.name;
		}
		else
		{
			society_.text = "无";
			supportClub_.text = "无";
		}
		ClubTeamLogo crest = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
		club_.sprite = CMM.current.ui.createSprite((ClassType)crest.resType, crest.resId);

		// Runs alongside the countdown; nothing waits for it.
		StartCoroutine(getChallengeClubInfo());
	}

	IEnumerator getChallengeClubInfo()
	{
		getSocietyClubInfoByIdWrapper.societyClubId = challengeClubId_;
		yield return StartCoroutine(getSocietyClubInfoByIdWrapper.sync());
		if (getSocietyClubInfoByIdWrapper.hasServerError)
		{
			yield break;
		}

		getSocietyClubInfoByIdWrapper.syncToMemory();

		clubData.id = challengeClubId_;
		clubData.borderId = challengeBorderId_;
		clubData.clubName = challengeName_;
		clubData.badgeId = challengeBadgeId_;
		clubData.commonAttribute = getSocietyClubInfoByIdWrapper.commonAttribute;
		clubData.tmpTotalCardList = getSocietyClubInfoByIdWrapper.tmpTotalCardList;
		clubData.lineup = getSocietyClubInfoByIdWrapper.lineup;
		clubData.lineupGuest = getSocietyClubInfoByIdWrapper.lineupGuest;
		clubData.lineupGuestCards = getSocietyClubInfoByIdWrapper.lineupGuestCards;
		clubData.lineupCards = getSocietyClubInfoByIdWrapper.lineupCards;
		clubData.clubAreaId = CMM.current.user.areaId;

		nameOpponent_.text = challengeName_;
		lineupTotalAbillityOpponent_.text = getSocietyClubInfoByIdWrapper.lineup.strength.ToString();
		if (getSocietyClubInfoByIdWrapper.commonAttribute.societyName != null)      // 有俱乐部
		{
			societyOpponent_.text = getSocietyClubInfoByIdWrapper.commonAttribute.societyName;
		}
		else
		{
			societyOpponent_.text = "无";
			supportClubOpponent_.text = "无";
		}
		ClubTeamLogo crest = CCEntityFactory.create<ClubTeamLogo>(challengeBadgeId_);
		clubOpponent_.sprite = CMM.current.ui.createSprite((ClassType)crest.resType, crest.resId);
	}

	void shareBoardButton_click()
	{
		CMM.current.ui.show<ShareBoard>().loadData(clubData, getSocietyClubInfoByIdWrapper.lineupCards);
	}

	void Update()
	{
		if (timeStart)
		{
			countdownText_.text = "<color=yellow>" + ss + "</color>秒后开始";
			elapsedTime_ += Time.deltaTime;
			// Once the accumulated time passes one second it resets to 0, dropping the overshoot.
			// With the default, ss shows 10, 9, … 0 over ten ticks, and the eleventh tick starts
			// the game.
			if (elapsedTime_ > 1f)
			{
				elapsedTime_ = 0f;
				if (ss <= 0)
				{
					timeStart = false;
					StartCoroutine(startGame());
					return;
				}
				countdownTime -= 1000;
				ss = countdownTime / 1000;
				if (ss < 0)
				{
					timeStart = false;
					StartCoroutine(startGame());
				}
			}
		}
	}

	void cancelButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(cancelButton_clickIE());
	}

	IEnumerator cancelButton_clickIE()
	{
		var friendCancelChallengeWrapper = new FriendCancelChallengeWrapper();
		yield return StartCoroutine(friendCancelChallengeWrapper.sync());
		if (friendCancelChallengeWrapper.hasServerError)
		{
			yield break;
		}

		friendCancelChallengeWrapper.syncToMemory();

		// A server error leaves the countdown running. A canCancel of 1 stops it for good. Any
		// other value means the match goes ahead at once.
		if (friendCancelChallengeWrapper.canCancel == 1)
		{
			timeStart = false;
			CMM.current.ui.showSingletonMessage(l.localize("取消成功"), 1.5f);
		}
		else
		{
			CMM.current.ui.showSingletonMessage(l.localize("取消失败"), 1.5f);
			if (timeStart)
			{
				timeStart = false;
				StartCoroutine(startGame());
			}
		}
	}

	protected IEnumerator startGame()
	{
		var getFirendLineupWrapper = new GetFirendLineupWrapper();
		getFirendLineupWrapper.friendClubId = challengeClubId_;
		yield return StartCoroutine(getFirendLineupWrapper.sync());
		// A failure here or below ends without retry, and the countdown is already stopped.
		if (getFirendLineupWrapper.hasServerError)
		{
			yield break;
		}

		getFirendLineupWrapper.syncToMemory();

		var friendChallengeEnterMatchWrapper = new FriendChallengeEnterMatchWrapper();
		friendChallengeEnterMatchWrapper.challengeId = challengeRoomId_;
		yield return StartCoroutine(friendChallengeEnterMatchWrapper.sync());
		if (friendChallengeEnterMatchWrapper.hasServerError)
		{
			yield break;
		}

		// 传送数据
		GM.current.setDelivery<FriendChallengeEnterMatchWrapper>(friendChallengeEnterMatchWrapper);

		var teamDataInfo = new TeamDataInfo();

		// These fields come from clubData, so they depend on getChallengeClubInfo having
		// completed.
		teamDataInfo.clubName = clubData.clubName;
		teamDataInfo.badgeId = clubData.badgeId;
		teamDataInfo.borderId = clubData.borderId;
		teamDataInfo.jerseyId = clubData.commonAttribute.jerseyId;
		teamDataInfo.coachId = 10;			// **这里写死**
		teamDataInfo.matchType = MatchType.FriendChallenge;
		teamDataInfo.cards = null;        // 交给服务器获取
		teamDataInfo.lineup = getFirendLineupWrapper.lineupInfo;
		
		// Started as a separate coroutine; startGame does not wait for it.
		StartCoroutine(LoadTeamData(teamDataInfo));
	}
}
