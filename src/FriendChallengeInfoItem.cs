/*
 * Fills one row of the friend-challenge log from a ChallengeMatchLogInfo: badges, names, levels,
 * goal totals and win/lose markers. The log passed to loadData is kept so the row's button can
 * open FriendMatchResultInfoBoard with it. Before loadData runs, that stored log is null.
 */
using UnityEngine;
using UnityEngine.UI;

//---------------------------------------------
// 好友对战记录面板
//---------------------------------------------
public class FriendChallengeInfoItem : MonoBehaviour 
{
	[SerializeField]
	protected Image ourBadgeImage_ = null;
	[SerializeField]
	protected Image opponentBadgeImage_ = null;
	[SerializeField]
	protected Text ourClubName_ = null;
	[SerializeField]
	protected Text opponentClubName_ = null;
	[SerializeField]
	protected Text ourClubLevel_ = null;
	[SerializeField]
	protected Text opponentClubLevel_ = null;
	[SerializeField]
	protected Text ourTotalGoal_ = null;
	[SerializeField]
	protected Text opponentTotalGoal_ = null;
	[SerializeField]
	protected Image ourWinImage_ = null;
	[SerializeField]
	protected Image ourLoseImage_ = null;
	[SerializeField]
	protected Image opponentWinImage_ = null;
	[SerializeField]
	protected Image opponentLoseImage = null;
	[SerializeField]
	protected Button resultInfoButton_ = null;

	/// <summary>
	/// Set by loadData and read only by resultInfoButton_click.
	/// </summary>
	ChallengeMatchLogInfo challengeMatchLogInfo_ = null;


	void Start()
	{
		resultInfoButton_.onClick.AddListener(resultInfoButton_click);
	}

	public void loadData(ChallengeMatchLogInfo challengeMatchLogInfo)
	{
		challengeMatchLogInfo_ = challengeMatchLogInfo;

		// Each badge id becomes a ClubTeamLogo entity, and that entity's resource type and id
		// select the sprite; both sides use the same path.
		var ourClubBadge = CCEntityFactory.create<ClubTeamLogo>(challengeMatchLogInfo.ourClubBadgeId);
		ourBadgeImage_.sprite = CMM.current.ui.createSprite((ClassType)ourClubBadge.resType, ourClubBadge.resId);
		var opponentClubBadge = CCEntityFactory.create<ClubTeamLogo>(challengeMatchLogInfo.awayClubBadgeId);
		opponentBadgeImage_.sprite = CMM.current.ui.createSprite((ClassType)opponentClubBadge.resType, opponentClubBadge.resId);
		ourClubName_.text = challengeMatchLogInfo.ourClubName;
		opponentClubName_.text = challengeMatchLogInfo.awayClubName;
		ourClubLevel_.text = challengeMatchLogInfo.ourClubLevel.ToString();
		opponentClubLevel_.text = challengeMatchLogInfo.awayClubLevel.ToString();
		ourTotalGoal_.text = challengeMatchLogInfo.ourTotalGoal.ToString();
		opponentTotalGoal_.text = challengeMatchLogInfo.opponentTotalGoal.ToString();
		// Only a result of 1 counts as our win. Any other value shows our lose marker and the
		// opponent's win marker. Each branch sets all four markers, so a reused row keeps nothing
		// from an earlier log.
		if (challengeMatchLogInfo.result == 1)
		{
			// 主队胜
			ourWinImage_.gameObject.SetActive(true);
			ourLoseImage_.gameObject.SetActive(false);
			opponentWinImage_.gameObject.SetActive(false);
			opponentLoseImage.gameObject.SetActive(true);
		}
		else
		{
			ourWinImage_.gameObject.SetActive(false);
			ourLoseImage_.gameObject.SetActive(true);
			opponentWinImage_.gameObject.SetActive(true);
			opponentLoseImage.gameObject.SetActive(false);
		}
	}

	void resultInfoButton_click()
	{
		CMM.current.ui.show<FriendMatchResultInfoBoard>().loadData(challengeMatchLogInfo_);
	}
}
