/*
 * Shows the card's memo text in the introduction panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallerInfoIntroduceBoard : BalerInfoBoardBase
{
	[SerializeField]
	protected Text playerInfo_;

	override public	void loadData(Card card)
	{


		playerInfo_.text = card.memo;
	}


}
