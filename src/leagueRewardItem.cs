/*
 * Builds one reward row: a title naming the rank or rank range, then one LeagueRewardAccessory per
 * item in the reward group. setMatch gives fixed labels for ranks 1 to 16. Ranges go through the
 * localized format string instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class leagueRewardItem : MonoBehaviour {
	[SerializeField] protected Text title;
	[SerializeField] protected RectTransform contert_;

	/// <summary>
	/// Ranks 1 to 16 map to champion, runner-up, third, and so on up to sixteenth. Any other id
	/// returns an empty string.
	/// </summary>
	string setMatch(int id){
		string text = "";

		if (id == 1) {
			text = "冠军";
		} else if (id == 2) {
			text = "亚军";
		} else if (id == 3) {
			text = "季军";
		} else if (id == 4) {
			text = "第四名";
		} else if (id == 5) {
			text = "第五名";
		} else if (id == 6) {
			text = "第六名";
		} else if (id == 7) {
			text = "第七名";
		} else if (id == 8) {
			text = "第八名";
		} else if (id == 9) {
			text = "第九名";
		} else if (id == 10) {
			text = "第十名";
		} else if (id == 11) {
			text = "第十一名";
		} else if (id == 12) {
			text = "第十二名";
		} else if (id == 13) {
			text = "第十三名";
		} else if (id == 14) {
			text = "第十四名";
		} else if (id == 15) {
			text = "第十五名";
		} else if (id == 16) {
			text = "第十六名";
		}
		return text;
	}


	public void load(LeagueMatchesReward leagueMatchesReward){

		// Equal bounds mean a single rank, such as 1 giving the champion label. Otherwise rankMin
		// 4 and rankMax 8 format to "第4-8名".
		if (leagueMatchesReward.rankMax == leagueMatchesReward.rankMin) {
			title.text = setMatch (leagueMatchesReward.rankMax);
		}else{

		title.text = string.Format (l.localize("第{0}-{1}名"),leagueMatchesReward.rankMin,leagueMatchesReward.rankMax);
		}
		// Each group item gets its own accessory cell inside contert_, in array order.
		var itemGroupigroupItemslength = leagueMatchesReward.itemGroup.groupItems.Length;
		for (int i = 0; i < itemGroupigroupItemslength; i++) {
			CMM.current.ui.show<LeagueRewardAccessory> (contert_).loadData (leagueMatchesReward.itemGroup.groupItems[i]);
		}
	}
}
