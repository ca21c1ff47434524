/*
 * Shows one starting card in a versus list: a position sprite, the name, the primary position, and
 * the ability value times seven, so 12 displays as 84.
 */
using UnityEngine;
using UnityEngine.UI;

public class VsBallersListItem : MonoBehaviour 
{
	[SerializeField]
	private Image image_;
	[SerializeField]
	private Text ballerName_;
	[SerializeField]
	private Text ballerPosition_;
	[SerializeField]
	private Text ballerAbility_;
	
	public void loadData(CardData cardData)
	{
        image_.sprite = CMM.current.ui.createSprite<CardPostion>((int)cardData.footballerPosition1.mini());
		
		ballerName_.text = cardData.name.ToString();
		
		ballerPosition_.text = cardData.footballerPosition1.ToString();
		
		ballerAbility_.text = (cardData.abilityValue * 7).ToString();
	}
}
