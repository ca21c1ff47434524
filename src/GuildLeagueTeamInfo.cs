/*
 * Fills one side of the league match preview with a club's name, strength, record, points and
 * border badge. isMe chooses between the player club in GM.current and the opponent inside the
 * StartSocietyMatchWrapper. The player's strength is worked out locally from the line-up, while
 * the opponent's comes from the wrapper.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildLeagueTeamInfo : MonoBehaviour {
	[SerializeField]
	protected Transform clubBorderTrans_;
	[SerializeField]
	protected GameObject clubBorder_;
	[SerializeField]
	protected Text Name_;
	[SerializeField]
	protected Text Strength_;
	[SerializeField]
	protected Text BattleResult_;
	[SerializeField]
	protected Text Points_;

	public void loadData(bool isMe, StartSocietyMatchWrapper wrapper) {
		Name_.text = isMe ? GM.current.playerClub.name : wrapper.opponentClub.matchSocietyClub.name;
		if (isMe) {
			Strength_.text = "战斗力：" + getLineupCardsAbillity(GM.current.playerClub.
				getLineupCards(GM.current.playerClub.lineup));
			// The result arrays hold wins at [0], draws at [1] and losses at [2], which is why the
			// format arguments pass [0], [2], [1] for win/loss/draw.
			BattleResult_.text = string.Format("战绩：{0}胜{1}负{2}平", wrapper.mySingleResult[0],
				wrapper.mySingleResult[2], wrapper.mySingleResult[1]);
		} else {
			Strength_.text = "战斗力：" + wrapper.opponentClub.matchSocietyClub.strength;
			BattleResult_.text = string.Format("战绩：{0}胜{1}负{2}平", wrapper.opponentClub.matchSocietyClub
				.singleResult[0], wrapper.opponentClub.matchSocietyClub.singleResult[2], wrapper.opponentClub
				.matchSocietyClub.singleResult[1]);
		}
		Points_.text = isMe ? "积分：" + wrapper.mySinglePoint : "积分：" + wrapper.opponentClub.matchSocietyClub.singlePoint;
		// Only the opponent's border id is raised to a minimum of 25, and this changes the
		// wrapper's data in place.
		if (!isMe && wrapper.opponentClub.matchSocietyClub.borderId < 25) {
			wrapper.opponentClub.matchSocietyClub.borderId = 25;
		}

		int playerBorder = GM.current.playerClub.GetBorderId(GM.current.
			playerClub.borderId, GM.current.playerClub.id,-99);
		int enemyBorder = GM.current.playerClub.GetBorderId(wrapper.opponentClub.matchSocietyClub.
			borderId, wrapper.opponentClub.matchSocietyClub.id,wrapper.enemyAreaId);
		int borderId = isMe ? playerBorder : enemyBorder;
		GameObject clubBorder = ZalsaRexManager.loadAsset<GameObject>(
			string.Concat("Prefabs/Border/" + borderId));
		clubBorder_ = GameObject.Instantiate(clubBorder);
		clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
		BorderAvter borderAvter = clubBorder_.GetComponent<BorderAvter>();
		int badgeId = isMe ? GM.current.playerClub.badgeId : wrapper.opponentClub.matchSocietyClub.badgeId;
		borderAvter.load(badgeId, MatchType.None, false, true, true);
		if (isMe == true) {
			borderAvter.loadWorldRank(-99, -99);
		} else {
			borderAvter.loadWorldRank(wrapper.opponentClub.matchSocietyClub.id, wrapper.enemyAreaId);
		}
	}

	/// <summary>
	/// Sums each card's ability at its line-up position under the current formation, then
	/// multiplies by 7. Abilities 10, 20 and 30 give 60 × 7 = 420.
	/// </summary>
	private int getLineupCardsAbillity(Card[] cards) {
		return cards.Select((a,i) => a.getAbilityValueByFormation(GM.current.playerClub.
			lineup.formation, i)).Sum() * 7;
	}
}
