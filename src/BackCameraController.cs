/*
 * A chase camera that turns to face the target from getLookTarget. It slides along z to stay 80
 * units behind the target, but never past its starting z, and it widens the field of view as the
 * target falls further back. Start waits for the football before it records the starting z and the
 * FOV. LateUpdate eases the rotation toward the target each frame, while correctCamera snaps to
 * the same pose at once.
 */
using UnityEngine;
using System.Collections;

public class BackCameraController : CameraBaseController {

	private float damping = 6.0f;
	private float defaultZDistance;
	private float startZPos;
	private float defaultFOV;
	/// <summary>
	/// Stays false until Start has recorded its baselines, so LateUpdate does nothing before then.
	/// </summary>
	private bool poseReady = false;
	// Use this for initialization
	IEnumerator Start () {
		while (null == CoreGameManager.current.football) {
			yield return new WaitForEndOfFrame ();
		}
		
		defaultZDistance = 80;		
		startZPos = transform.position.z;
		defaultFOV = GetComponent<Camera>().fieldOfView;
		poseReady = true;
	}

	public override void correctCamera()
	{
		Transform target = getLookTarget();

		Vector3 lookVec = target.position - transform.position;
		if (lookVec.magnitude < 0.001f) { //在LookRotation作用下，会导致z轴丢失，
			Debug.Log("BackCameraController： Look rotation viewing vector is zero -->"+lookVec.magnitude);
			return;
		}

		Quaternion position = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = position;
		
		float zDistance = target.position.z - defaultZDistance;

		transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Max(zDistance, startZPos));
		
		// Example: startZPos -60 and a target at z -100 give zDistance -180 and dif 120, so the
		// field of view becomes at least 60.
		float dif = startZPos - zDistance;
		GetComponent<Camera>().fieldOfView = Mathf.Max (defaultFOV, dif * 0.5f);
	}

    void LateUpdate()
    {
        if (!poseReady)
        {
            return;
        }
        Transform target = getLookTarget();

        Vector3 lookVec = target.position - transform.position;
        if (lookVec.magnitude < 0.001f)
        { //在LookRotation作用下，会导致z轴丢失，
            Debug.Log("2 BackCameraController： Look rotation viewing vector is zero -->" + lookVec.magnitude);
            return;
        }

        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);

        // With damping 6 and a 60 fps frame time, the camera covers about a tenth of the remaining
        // turn each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, GM.current.deltaTime * damping);

        float zDistance = target.position.z - defaultZDistance;

        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Max(zDistance, startZPos));

        float dif = startZPos - zDistance;

        GetComponent<Camera>().fieldOfView = Mathf.Max(defaultFOV, dif * 0.5f);
    }
}
