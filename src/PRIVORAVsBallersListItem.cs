/*
 * Shows one card in the head-to-head list: a position sprite chosen from the card's primary
 * position, its name, position text and a scaled ability value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 球员数据列表版Item
/// </summary>
public class PRIVORAVsBallersListItem : MonoBehaviour {

	[SerializeField]
	private Image image_;

	[SerializeField]
	private Text ballerName_;
	[SerializeField]
	private Text ballerPosition_;
	[SerializeField]
	private Text ballerAbility_;

	public void loadData(PRIVORACardData cardData){
		image_.sprite = CMM.current.ui.createSprite<PRIVORACardPostion>((int)cardData.footballerPosition1.mini());
		ballerName_.text = cardData.name.ToString();
		ballerPosition_.text = cardData.footballerPosition1.ToString();
		// The displayed ability is seven times the stored value; for example, an abilityValue of
		// 10 is shown as "70".
		ballerAbility_.text = (cardData.abilityValue * 7).ToString ();
	}
}
