/*
 * Fills a scroll content with the league reward tables, one section per league level. Each section
 * is a name title followed by the reward rows for that level. Awake loads both tables once, so
 * load must only be called after Awake.
 */
using UnityEngine;

public class LeagueRewardBoard : CCMaskBehaviour {
	[SerializeField]
	RectTransform content_;
	LeagueMatchesName[] leagueMatchesNames;
	LeagueMatchesReward[] leagueMatchesRewards;
	void Awake(){
		leagueMatchesNames = CCEntityFactory.createBySource<LeagueMatchesName>();
		leagueMatchesRewards = CCEntityFactory.createBySource<LeagueMatchesReward>();
	}

	public void load(int level){
		content_.CCRemoveAllChildren ();
		// Both tables are indexed by position. For example, level 2 adds names[0] with the rewards
		// of level 1, then names[1] with the rewards of level 2. A level above the name count
		// throws.
		for (int i = 0; i < level; i++) {
			var leagueMatchesName = leagueMatchesNames [i];
			CMM.current.ui.show<leagueNameTitle> (content_).load (leagueMatchesName.name);
			for (int a = 0; a < leagueMatchesRewards.Length; a++) {
				if (leagueMatchesRewards [a].level == i + 1) {		
					CMM.current.ui.show<leagueRewardItem> (content_).load (leagueMatchesRewards [a]);
				}
			}
		}

	}

}
