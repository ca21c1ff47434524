/*
 * Fills one side of a league result card (the player's club or the opponent) with its border
 * prefab, badge, world rank, name and score sprite. Everything is chosen by isMe, and the border
 * id comes from the player club's GetBorderId lookup for the given area.
 */
using UnityEngine;
using UnityEngine.UI;


public class GuildLeagueResultTeamInfo : MonoBehaviour {
	[SerializeField]
	protected Transform ClubBorderTrans_;
	[SerializeField]
	protected GameObject ClubBorder_;
	[SerializeField]
	protected Text ClubName_;
	[SerializeField]
	protected Image Score_;

	public void loadData(bool isMe, OpponentSocietyClub opponentClub_, int goal, int areaId_) {
		// Raises the opponent's border id to at least 25 before the lookup. It writes into the
		// passed object, so later readers see 25 too: a border id of 3 becomes 25.
		if (opponentClub_.matchSocietyClub.borderId < 25) {
			opponentClub_.matchSocietyClub.borderId = 25;
		}
		int playerBorder = GM.current.playerClub.GetBorderId(GM.current.
			playerClub.borderId, GM.current.playerClub.id, areaId_);
		int enemyBorder = GM.current.playerClub.GetBorderId(opponentClub_.matchSocietyClub.
			borderId, opponentClub_.matchSocietyClub.id, areaId_);
		int borderId = isMe ? playerBorder : enemyBorder;
		// The prefab path is the border id appended to the folder, e.g. 30 gives
		// "Prefabs/Border/30". Each call instantiates a new border under ClubBorderTrans_.
		GameObject clubBorder = ZalsaRexManager.loadAsset<GameObject>(
			string.Concat("Prefabs/Border/" + borderId));
		ClubBorder_ = GameObject.Instantiate(clubBorder);
		ClubBorder_.transform.SetParent(ClubBorderTrans_.transform, false);
		BorderAvter borderAvter = ClubBorder_.GetComponent<BorderAvter>();
		int badgeId = isMe ? GM.current.playerClub.badgeId : opponentClub_.matchSocietyClub.badgeId;
		borderAvter.load(badgeId, MatchType.None, false, true, true);
		if (isMe == true) {
			// The player's own side passes -99 for both club id and area, while the opponent
			// passes its club id and areaId_.
			borderAvter.loadWorldRank(-99, -99);
		} else {
			borderAvter.loadWorldRank(opponentClub_.matchSocietyClub.id, areaId_);
		}
		ClubName_.text = isMe ? GM.current.playerClub.name : opponentClub_.matchSocietyClub.name;
		Score_.sprite = CMM.current.ui.createSprite<GameResultScore>(goal);
	}
}
