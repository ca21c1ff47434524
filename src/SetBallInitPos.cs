/*
 * Records the ball's position on Awake and puts the ball back there half a second later, undoing
 * any movement in between.
 */
using UnityEngine;

public class SetBallInitPos : MonoBehaviour {

	Vector3 initBallPos;

	void Awake () {
		initBallPos = CoreGameManager.current.football.transform.position;
		Invoke("setBallPos", 0.5f);
	}
	
	void setBallPos () {
		CoreGameManager.current.football.transform.position = initBallPos;
	}
}
