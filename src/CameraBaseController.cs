/*
 * Base for match cameras: a subclass must supply correctCamera, and getLookTarget picks what to
 * watch. It watches the ball holder if there is one, otherwise the kinetic or the plain football.
 * During a foul it always watches the plain football, which overrides both other choices.
 */
using UnityEngine;

public abstract class CameraBaseController: MonoBehaviour {
    public abstract void correctCamera();

    public virtual Transform getLookTarget() {
        Transform target;
        if (CoreGameManager.current.possessingBaller) {
            target = CoreGameManager.current.possessingBaller.transform;
        } else if (CoreGameManager.current.isUseKinetic()) {
            target = CoreGameManager.current.kFootball.transform;
        } else {
            target = CoreGameManager.current.football.transform;
        }
        if (CoreGameManager.current.matchState == MatchState.Fouling) {
            target = CoreGameManager.current.football.transform;
        }
        return target;
    }
}
