/*
 * Extends RankItem with a description label, a value taken from para1, a star for the player's own
 * club, and a button whose action depends on the ranking type. Strength and career-star rankings
 * fetch the club's lineup from the server and show it in a ShareBoard. Badge and cloth collection
 * rankings open RankClubInfoBoard with the row's basic club data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankItemOneText : RankItem
{
	[SerializeField]
	protected Text describeText_;
	[SerializeField]
	protected Text highestText_;
	[SerializeField]
	protected Button button_;
	[SerializeField]
	protected GameObject Star_;

	public override void loadData (RankData rankData)
	{
		// The handlers below read rankData_ when the button is clicked, not the argument.
		rankData_ = rankData;
		base.loadData (rankData);
		button_.onClick.RemoveAllListeners ();
		// rankType is cast to RankType; the topic and collect types, and any value not listed,
		// leave the label unchanged and add no listener.
		switch ((RankType)rankData.rankType) {
		case RankType.RankStrengthStart:
			describeText_.text = "阵容实力：";
			// Listeners are cleared and added again on every loadData, so a reused row fires the
			// action once.
			button_.onClick.AddListener (showLineupClick);
			break;
		case RankType.RankStrengthAll:
			describeText_.text = "全员战斗力：";
			button_.onClick.AddListener (showLineupClick);
			break;
		case RankType.RankStrengthStar:
			describeText_.text = "球员总星级：";
			button_.onClick.AddListener (showLineupClick);
			break;
		case RankType.RankCarrerStar:
			describeText_.text = "生涯赛总星级：";
			button_.onClick.AddListener (showLineupClick);
			break;
		case RankType.RankCarrerEliteStar:
			describeText_.text = "精英生涯赛总星级：";
			button_.onClick.AddListener (showLineupClick);
			break;
		case RankType.RankCollectBadge:
			describeText_.text = "队徽总数：";
			button_.onClick.AddListener (showClubInfoClick);
			break;
		case RankType.RankCollectCloth:
			describeText_.text = "球衣总数：";
			button_.onClick.AddListener (showClubInfoClick);
			break;
		case RankType.RankTopic:
			break;
		case RankType.RankTopicActive:
			break;
		case RankType.RankCollect:
			break;
		}
		highestText_.text = rankData.para1.ToString ();
		// The star shows only when the row's club id equals the player's club id.
		Star_.SetActive (rankData_.clubId == GM.current.playerClub.id);
	}
	
	/// <summary>点击球队挑战球队的时候，弹出球队的 value</summary>
	void showLineupClick ()
	{
		StartCoroutine (lineupClickValue ());
	}
	
	IEnumerator lineupClickValue ()
	{
		// The lineup is fetched on demand for the clicked club, so each click makes a new request.
		GetSocietyClubInfoByIdWrapper wrapper = new GetSocietyClubInfoByIdWrapper ();
		wrapper.societyClubId = rankData_.clubId;
		yield return StartCoroutine (wrapper.sync());
		// On a server error the coroutine stops without opening a board.
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();
		ArenaClub arenaClub = new ArenaClub();
		arenaClub.id = rankData_.clubId;
		arenaClub.borderId = rankData_.borderId;
		arenaClub.clubName = rankData_.clubName;
		arenaClub.badgeId = rankData_.badgeId;
		arenaClub.commonAttribute = wrapper.commonAttribute;
		arenaClub.tmpTotalCardList = wrapper.tmpTotalCardList;
		arenaClub.lineup = wrapper.lineup;
		arenaClub.lineupGuest = wrapper.lineupGuest;
		arenaClub.lineupGuestCards = wrapper.lineupGuestCards;
		arenaClub.lineupCards = wrapper.lineupCards;
		// The area id comes from the current user, not from the row.
		arenaClub.clubAreaId = CMM.current.user.areaId;
		CMM.current.ui.show<ShareBoard> ().loadData (arenaClub, wrapper.lineupCards);
	}
	
	/// <summary>展示球队信息</summary>
	void showClubInfoClick ()
	{
		// Only id, border, name and badge are filled in, and no server request is made.
		ArenaClub clubInfo = new ArenaClub ();
		clubInfo.id = rankData_.clubId;
		clubInfo.borderId = rankData_.borderId;
		clubInfo.clubName = rankData_.clubName;
		clubInfo.badgeId = rankData_.badgeId;
		CMM.current.ui.show<RankClubInfoBoard> ().loadData (clubInfo);
	}
}
