/*
 * Shows the RuleMemo text for a rule type, using the enum's integer value as the id. The title is
 * set separately through setTextText.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueRule : CCMaskBehaviour {

	[SerializeField]
	protected Text TitleText_;
	[SerializeField]
	protected Text contentText_;

	public void load(RuleType type){

		var leagular = CCEntityFactory.create<RuleMemo> ((int)type);	
		contentText_.text = leagular.memo;
	}

	public void setTitleText(string text){
		TitleText_.text = text;
	}
}
