/*
 * Switches play to auto mode. If the match was not running yet, it starts the match and hides team
 * B players 1 to 10, so only the player in slot 0 remains for team B.
 */
using UnityEngine;

public class KeeperOnlyAttackController : MonoBehaviour {
	void Start () {
        CoreGameManager.current.playMode = PlayMode.AutoPlay;
		if (CoreGameManager.current.timeState == MatchTimeState.Unstarted) {
		CoreGameManager.current.StartGame(MatchTimeState.FirstHalf);
			for (int i = 1; i < 11; i++) {
				CoreGameManager.current.teamB.ballers[i].gameObject.SetActive(false);
			}
		}
	}
}
