/*
 * Fills a friend-match result panel from one ChallengeMatchLogInfo record. It shows badges, names,
 * levels, per-leg and total scores, possession for both legs, win/lose markers and per-stat
 * analysis rows. Start only wires the close button, so whoever opens the panel must call loadData,
 * which writes every shown field in one pass. Analysis rows are created through
 * CMM.current.ui.show under the two content transforms, one row per stat on each side.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FriendMatchResultInfoBoard : MonoBehaviour
{
	//我方球队标记图片
	[SerializeField]
	protected Image ourBadgeImage_;
	//对方球队标记图片
	[SerializeField]
	protected Image opponentBadgeImage_;
	//我方球队名字
	[SerializeField]
	protected Text ourClubName_;
	//对方球队名字
	[SerializeField]
	protected Text opponentClubName_;
	//我方球队等级
	[SerializeField]
	protected Text ourClubLevel_;
	//对方球队等级
	[SerializeField]
	protected Text opponentClubLevel_;
	//主场进球
	[SerializeField]
	protected Text ourHomeGoal_;
	//对方主场进球
	[SerializeField]
	protected Text opponentHomeGoal_;
	//客场进球
	[SerializeField]
	protected Text ourAwayGoal_;
	//对方客场进球
	[SerializeField]
	protected Text opponentAwayGoal_;
	//我方总进球
	[SerializeField]
	protected Text ourTotalGoal_;
	//对方总进球
	[SerializeField]
	protected Text opponentTotalGoal_;
	//我方胜利标识
	[SerializeField]
	protected Image ourWinImage_;
	//我方失败标识
	[SerializeField]
	protected Image ourLoseImage_;
	//对方胜利标识
	[SerializeField]
	protected Image opponentWinImage_;
	//对方失败标识
	[SerializeField]
	protected Image opponentLoseImage;
	//主场球队名字1
	[SerializeField]
	protected Text homeClubNameTextLeft_;
	//客场球队名字1
	[SerializeField]
	protected Text awayClubNameTextLeft_;
	//主场控球率1
	[SerializeField]
	protected Text homePossessionTextLeft_;
	//客场控球率1
	[SerializeField]
	protected Text awayPossessionTextLeft_;
	//主场球队名字2
	[SerializeField]
	protected Text homeClubNameTextRight_;
	//客场球队名字2
	[SerializeField]
	protected Text awayClubNameTextRight_;
	//主场控球率2
	[SerializeField]
	protected Text homePossessionTextRight_;
	//客场控球率2
	[SerializeField]
	protected Text awayPossessionTextRight_;
	//主场球队分析数据
	[SerializeField]
	protected RectTransform homeAnalysisContent_ ;
	//客场球队分析数据
	[SerializeField]
	protected RectTransform awayAnalysisContent_;
	//关闭按钮
	[SerializeField]
	protected Button closeButton_ ; 

	void Start ()
	{
		closeButton_.onClick.AddListener(closeButton_click);

	}
	//加载数据
	public void loadData(ChallengeMatchLogInfo challengeMatchLogInfo)
	{
		//我方球队标记
		ClubTeamLogo team = CCEntityFactory.create<ClubTeamLogo>(challengeMatchLogInfo.ourClubBadgeId);
		// Each badge id is turned into a ClubTeamLogo entity whose resType and resId pick the
		// sprite. The opponent badge below does the same with awayClubBadgeId.
		ourBadgeImage_.sprite = CMM.current.ui.createSprite((ClassType)team.resType,team.resId);
		//对方球队标记
		ClubTeamLogo teamLogo = CCEntityFactory.create<ClubTeamLogo>(challengeMatchLogInfo.awayClubBadgeId);
		opponentBadgeImage_.sprite = CMM.current.ui.createSprite((ClassType)teamLogo.resType,teamLogo.resId);
		//我方球队名字
		ourClubName_.text = challengeMatchLogInfo.ourClubName;
		//对方球队名字
		opponentClubName_.text = challengeMatchLogInfo.awayClubName;
		//我方球队等级
		ourClubLevel_.text = challengeMatchLogInfo.ourClubLevel.ToString();
		//对方球队等级
		opponentClubLevel_.text = challengeMatchLogInfo.awayClubLevel.ToString();
		//总比分
		ourTotalGoal_.text = challengeMatchLogInfo.ourTotalGoal.ToString();
		// Totals are read straight from the record; nothing here adds up the home and away goals.
		opponentTotalGoal_.text = challengeMatchLogInfo.opponentTotalGoal.ToString();
		//客场得分
		ourAwayGoal_.text = challengeMatchLogInfo.awayOurGoal.ToString();
		opponentAwayGoal_.text = challengeMatchLogInfo.awayOpponentGoal.ToString();
		//主场得分
		ourHomeGoal_.text = challengeMatchLogInfo.homeOurGoal.ToString();
		opponentHomeGoal_.text = challengeMatchLogInfo.homeOpponentGoal.ToString();


		// The left block is the home leg. It shows both club names, and possession from the
		// home-leg fields with a percent sign, e.g. homeOurPossession 55 shows "55%".
		homeClubNameTextLeft_.text = challengeMatchLogInfo.ourClubName;
		awayClubNameTextLeft_.text = challengeMatchLogInfo.awayClubName;
		homePossessionTextLeft_.text = challengeMatchLogInfo.homeOurPossession.ToString() + "%";
		awayPossessionTextLeft_.text = challengeMatchLogInfo.homeOpponentPossession.ToString() + "%";



		// The right block repeats the same names but reads the away-leg possession fields, so the
		// two blocks differ only in their numbers.
		homeClubNameTextRight_.text = challengeMatchLogInfo.ourClubName;
		awayClubNameTextRight_.text = challengeMatchLogInfo.awayClubName;
		homePossessionTextRight_.text = challengeMatchLogInfo.awayOurPossession.ToString() + "%";
		awayPossessionTextRight_.text = challengeMatchLogInfo.awayOpponentPossession.ToString() + "%";
		#region 胜利显示
		// Only result 1 counts as our win; any other value shows our lose marker and the opponent
		// win marker. All four markers are set in both branches, so none keeps the state from an
		// earlier call.
		if (challengeMatchLogInfo.result == 1) {
			ourWinImage_.gameObject.SetActive(true);
			ourLoseImage_.gameObject.SetActive(false);
			opponentWinImage_.gameObject.SetActive(false);
			opponentLoseImage.gameObject.SetActive(true);
		} else {
			ourWinImage_.gameObject.SetActive(false);
			ourLoseImage_.gameObject.SetActive(true);
			opponentWinImage_.gameObject.SetActive(true);
			opponentLoseImage.gameObject.SetActive(false);
		}
		#endregion

		// The entry named "控球率" is skipped; possession is shown through the Text fields above
		// instead. Every other stat adds one row under each content with the same name and record,
		// passing true for our side and false for the opponent.
		foreach (var item in MatchData.NameKeys.Keys.ToArray()) {
			if (!MatchData.NameKeys [item].Equals ("控球率")) {
				//我方球队分析数据				
				CMM.current.ui.show<FriendMatchResultInfoAnalysisItem> (homeAnalysisContent_).loadData(MatchData.NameKeys[item],challengeMatchLogInfo,true);
				//对方球队分析数据
				CMM.current.ui.show<FriendMatchResultInfoAnalysisItem> (awayAnalysisContent_).loadData(MatchData.NameKeys[item],challengeMatchLogInfo,false);
			}
		}
	}

	//关闭按钮点击"event"
	void closeButton_click(){
		transform.CCClose (true);
	}



}
