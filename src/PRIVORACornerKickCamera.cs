/*
 * Moves this camera to one of four corner anchors, chosen from the ball's quadrant each time
 * correctCamera is called.
 */
using UnityEngine;

public class PRIVORACornerKickCamera : PRIVORACameraBaseController {

	[SerializeField]
	private Transform trans_;

	public override void correctCamera(){
		init ();
	}

	private void init(){
		
		Component com =  PRIVORACoreGameManager.current.football;

		float footballPosZ = com.transform.position.z;
		float footballPosX = com.transform.position.x;

		// Positive z picks a right corner and negative x an UP anchor. A ball at (-3, 0, 40) uses
		// getRightCornerUP. A z or x of exactly 0 falls to the left or Bottom side.
		if(footballPosZ > 0){
			if (footballPosX < 0){
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightCornerUP();
			}else{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightCornerBottom();
			}
		}else {
			if (footballPosX < 0){
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftCornerUP();
			}else{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftCornerBottom();
			}
		}

		gameObject.transform.position = trans_.position;
		gameObject.transform.rotation = trans_.rotation;
	}
}
