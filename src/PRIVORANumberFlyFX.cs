/*
 * Number effect that queues a 15-unit rise over 0.6×duration, a fade to 0 over 0.5×duration, and
 * then a call to end, which deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORANumberFlyFX : PRIVORANumberFX {

	void Start () {
		
	}
	
	public void runAction(){
		transform.runActions(
			new CCMoveByAP(new Vector3(0, 15 , 0), 0.6f * duration),
			new CCSpawn(
				new CCFadeAllTo(0 , 0.5f * duration)
			),
			new CCCallFunc(end)
		);
	}

	protected override void end(){
		gameObject.SetActive(false);
	}
}
