/*
 * Toggles a chat panel between a collapsed and an expanded height when its button is clicked, and
 * rotates an icon to match. Start works out the initial state from the panel's current height, and
 * CanClick blocks new clicks while SyncClick is switching state.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

 
public class ChatOpen : CCButtonClickBehaviour {

	[SerializeField]
	RectTransform panel_ ;
	[SerializeField]
	RectTransform icon_ ;
	 

	bool isOpen_ ;

	bool canClick_ = true;

	void Start()
	{
		// Any height above 150 counts as open; the two target heights used below are 110 and 191.
		isOpen_ = panel_.sizeDelta.y > 150  ;
		if(isOpen_)
		{
				icon_.Rotate(new Vector3(0 , 0 ,180));
		}
	}

	protected override  bool CanClick()
	{
		return     canClick_;
	}

	protected override IEnumerator SyncClick( ) {
		canClick_ = false;
		yield return new WaitForEndOfFrame();
		panel_.stopAllAction();
		if(isOpen_)
		{
			panel_.runAction(new CCEaseBackOut(new CCResizeToAP(new Vector2(panel_.sizeDelta.x , 110) , 0.15f )));
			panel_.runAction(new CCEaseBackOut(new CCMoveToAP(new Vector2(panel_.anchoredPosition.x , 110) , 0.15f )));

		}else{
			panel_.runAction(new CCEaseBackOut(new CCResizeToAP(new Vector2(panel_.sizeDelta.x , 191) , 0.15f )));
			panel_.runAction(new CCEaseBackOut(new CCMoveToAP(new Vector2(panel_.anchoredPosition.x , 191) , 0.15f )));
		}
		
	 
		icon_.Rotate(new Vector3(0 , 0 ,180));

		isOpen_ = !isOpen_;
		canClick_ = true;
	}
}
