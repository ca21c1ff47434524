/*
 * Fills the head-to-head list with both teams' names and one item per starting card. Start reads
 * each team's lineup from PRIVORACoreGameManager and passes every card to the item with the same
 * index through loadData.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 球员数据列表版
/// </summary>
public class PRIVORAVsBallersListBoard : MonoBehaviour {

	[SerializeField]
	private Text teamAName_;
	[SerializeField]
	private Text teamBName_;
	[SerializeField]
	private RectTransform teamAContent_;
	[SerializeField]
	private RectTransform teamBContent_;
	[SerializeField]
	private PRIVORAVsBallersListItem[] teamAVsBallersListItems;
	[SerializeField]
	private PRIVORAVsBallersListItem[] teamBVsBallersListItems;

	void Start() {
		teamAName_.text = PRIVORACoreGameManager.current.teamA.data.name;
		teamBName_.text = PRIVORACoreGameManager.current.teamB.data.name;

		// The loop is bounded by the lineup length, so each serialized item array needs at least
		// as many entries as that team has starters. Any extra items are left untouched.
		for (int i = 0; i < PRIVORACoreGameManager.current.teamA.data.lineup.cardStarting.Length; i++){
			var cardData = PRIVORACoreGameManager.current.teamA.data.lineup.cardStarting [i];
			var item = teamAVsBallersListItems[i];
			item.loadData (cardData);
			// Items are renamed by index, so teamA and teamB items share the names
			// PRIVORAVsBallersListItem0, 1 and so on.
			item.name = "PRIVORAVsBallersListItem" + i.ToString();
		}

		for (int i = 0; i < PRIVORACoreGameManager.current.teamB.data.lineup.cardStarting.Length; i++){
			var cardData = PRIVORACoreGameManager.current.teamB.data.lineup.cardStarting [i];
			var item = teamBVsBallersListItems[i];
			item.loadData (cardData);
			item.name = "PRIVORAVsBallersListItem" + i.ToString();
		}
	}
}
