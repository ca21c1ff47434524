/*
 * Shows a team's name, localized memo and flag sprite, looked up by team id.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawCardFlagShow : MonoBehaviour {
	[SerializeField]
	Text name_;
	[SerializeField]
	Text desc_;
	[SerializeField]
	Image teamFlag_;
	public void loadData(int teamID) {
		var team=CCEntityFactory.create<DrawTeamShow>(teamID);
		this.name_.text=team.team;
		// Ordinary spaces in the memo are swapped for full-width spaces before display.
		this.desc_.text=l.localize(team.memo).Replace(" ", "　");
		this.teamFlag_.sprite=CMM.current.ui.createSprite<DrawCard>(team.resId);
	}
}
