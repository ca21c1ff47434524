/*
 * Base for match cameras. getLookTarget picks the player in possession, else the kinetic ball when
 * kinetic mode is on, else the football, and a foul always forces the football. Subclasses
 * implement correctCamera to snap into place.
 */
using UnityEngine;


public abstract class PRIVORACameraBaseController : MonoBehaviour {
	public virtual Transform getLookTarget(){
		Transform lookT;
		if (PRIVORACoreGameManager.current.possessingBaller) {
			lookT = PRIVORACoreGameManager.current.possessingBaller.transform;
		}else if (PRIVORACoreGameManager.current.isUseKinetic()) {
			lookT = PRIVORACoreGameManager.current.kFootball.transform;
		} else {
			lookT = PRIVORACoreGameManager.current.football.transform;
		}

		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling) {
			lookT = PRIVORACoreGameManager.current.football.transform;
		}

		return lookT;
	}

	public abstract void correctCamera();
}
