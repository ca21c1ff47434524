/*
 * Each physics step rebuilds the predicted flight of the football from its trajectory's start
 * position and velocity. It advances in short, gravity-bent segments and raycasts each one,
 * stopping at the first collider. The points go to the attached LineRenderer, fading from opaque
 * to transparent red, and hitObject exposes the collider struck, or null.
 */
using UnityEngine;

public class TrajectorySimulation : MonoBehaviour
{

	public int segmentCount = 20;
	public float segmentScale = 1;

    LineRenderer sightLine;
    
    Collider _hitObject;
    public Collider hitObject {
        get { return _hitObject; }
    }

    public Football football;
    void Start()
    {
        sightLine = GetComponent<LineRenderer>();
    }

	void FixedUpdate() {
		simulatePath();
	}

	void simulatePath() {
		Vector3[] segments = new Vector3[segmentCount];
        transform.position = football.trajectory.initPosition;
        segments[0] = football.trajectory.initPosition;
        Vector3 segVelocity = football.trajectory.initVelocity;
        _hitObject = null;
        int lastIndex = segmentCount - 1;
        for (int i = 1; i < segmentCount; i++) {
            // Time step sized so each segment is about a quarter of segmentScale long. With
            // segmentScale 1 and speed 20, the step is 0.0125. Zero velocity gives step 0, so the
            // points stop advancing.
            float velocityScale = (segVelocity.sqrMagnitude == 0) ? 
                0 : segmentScale / segVelocity.magnitude;
            velocityScale *= 0.25f;
            segVelocity += Physics.gravity * velocityScale;
            RaycastHit hit;
            if (Physics.Raycast(segments[i-1], segVelocity, out hit, segmentScale)) {
                lastIndex = i;
                _hitObject = hit.collider;
                segments[i] = segments[i-1] + segVelocity.normalized * hit.distance;
                segVelocity -= Physics.gravity * (segmentScale - hit.distance) / segVelocity.magnitude;
                segVelocity = Vector3.Reflect(segVelocity, hit.normal);
                break;
            } else {
                segments[i] = segments[i-1] + segVelocity * velocityScale;
            }
        }

        Color c1 = Color.red;
        Color c2 = c1;
        c1.a = 1;
        c2.a = 0;
        sightLine.SetColors(c1, c2);
        sightLine.SetVertexCount(lastIndex + 1);
		for (int i = 0; i < lastIndex + 1; i++){
			sightLine.SetPosition(i, segments[i]);
		}
	}
}
