/*
 * Deactivates itself on Start, so its Update runs only once something activates it again. While
 * active it watches both teams' scores each frame: a change in team A's score hides the effect
 * object, and either change records the new score and calls reload. waitTime shows the effect
 * after half a second and plays a gold count sound.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGoldedAwardsMatchProgress : MonoBehaviour {
	[SerializeField]
	protected Text            progressText_;

	[SerializeField]
	protected GameObject      fx_;

	[SerializeField]
	protected Text            rateValueText_;

	[SerializeField]
	protected GameObject      title_;

	int                       oldTeamAScore_;

	int                       oldTeamBScore_;

	float plusRate_;

	void Start() {
		this.gameObject.SetActive(false);
	}

	void Update() {
		if (PRIVORACoreGameManager.current.teamA != null) {
			if (this.oldTeamAScore_ != PRIVORACoreGameManager.current.teamA.score) {
				this.fx_.gameObject.SetActive(false);

				this.oldTeamAScore_= PRIVORACoreGameManager.current.teamA.score;

				this.reload();
			}

			if (this.oldTeamBScore_ != PRIVORACoreGameManager.current.teamB.score) {
				this.oldTeamBScore_= PRIVORACoreGameManager.current.teamB.score;

				this.reload();
			}
		}
	}

	void reload() {}

	IEnumerator waitTime() {
		yield return new WaitForSeconds(0.5f);

		this.fx_.gameObject.SetActive(true);

		CMM.current.playSoundEffect("Audio/goldCount");
	}
}
