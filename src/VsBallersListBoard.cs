/*
 * At start, fills the versus screen's two team lists: each team's name, then one list item per
 * starting card, matched by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class VsBallersListBoard : MonoBehaviour 
{
	[SerializeField]
	private Text teamAName_;

	[SerializeField]
	private Text teamBName_;

	[SerializeField]
	private RectTransform teamAContent_;

	[SerializeField]
	private RectTransform teamBContent_;

	[SerializeField]
	private VsBallersListItem[] teamAVsBallersListItems;
	[SerializeField]
	private VsBallersListItem[] teamBVsBallersListItems;
	
	void Start () 
	{
		// team name
		teamAName_.text = CoreGameManager.current.teamA.data.name;
		teamBName_.text = CoreGameManager.current.teamB.data.name;

		// Each item array must hold at least as many entries as cardStarting, or indexing it
		// throws; extra items are left untouched.
		for (int i = 0; i < CoreGameManager.current.teamA.data.lineup.cardStarting.Length; i++) 
		{
			CardData perCardData = CoreGameManager.current.teamA.data.lineup.cardStarting[i];
			VsBallersListItem perVsBallersListItem = teamAVsBallersListItems[i];
			perVsBallersListItem.loadData(perCardData);
            // Renames the item's GameObject by index, so the fourth card's item becomes
            // VsBallersListItem3.
            perVsBallersListItem.name = "VsBallersListItem" + i.ToString();
		}

		for (int i = 0; i < CoreGameManager.current.teamB.data.lineup.cardStarting.Length; i++) 
		{
			CardData perCardData = CoreGameManager.current.teamB.data.lineup.cardStarting[i];
			VsBallersListItem perVsBallersListItem = teamBVsBallersListItems[i];
			perVsBallersListItem.loadData(perCardData);
            perVsBallersListItem.name = "VsBallersListItem" + i.ToString();
		}
	}
}
