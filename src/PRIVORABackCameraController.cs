/*
 * Keeps a camera behind the play. Once the football exists, it records its starting Z and field of
 * view. Each LateUpdate then eases toward the current look target and slides along Z to stay 80
 * units behind it, never going back past its starting Z and widening the view instead.
 * correctCamera does the same without smoothing, for an instant snap.
 */
using UnityEngine;
using System.Collections;


public class PRIVORABackCameraController : PRIVORACameraBaseController {
	private float defaultZDistance;
	private float startZPos;//记录相机一开始的Z坐标

	private float defaultFOV;

	private float damping = 6;
	private bool poseReady = false;

	/// <summary>
	/// Coroutine that checks every frame until the game manager has a football; LateUpdate stays
	/// idle until poseReady is set after the start values are captured.
	/// </summary>
	IEnumerator Start() {
		while (PRIVORACoreGameManager.current.football == null) {
			yield return new WaitForEndOfFrame ();
		}
		defaultZDistance = 80f;
		startZPos = transform.position.z;
		defaultFOV = GetComponent<Camera>().fieldOfView;
		poseReady = true;
	}

	/// <summary>
	/// Uses the Z distance, start Z and FOV that Start records, so it expects Start to have
	/// finished.
	/// </summary>
	public override void correctCamera(){
		Transform look = getLookTarget ();
		Vector3 aimDir = look.position - transform.position;
		if (aimDir.magnitude < 0.001f) {
			Debug.Log("PRIVORABackCameraController： Look rotation viewing vector is zero -->" + aimDir.magnitude);
			return;
		}
		Quaternion endQ = Quaternion.LookRotation (look.position - transform.position);
		transform.rotation = endQ;

		float followZ = look.position.z - defaultZDistance;
		transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Max (followZ, startZPos));
		float offset = startZPos - followZ;

		// Camera Z is max(target Z − 80, start Z): with start −60 and target −10 the follow Z is
		// −90, so the camera stays at −60, offset is 30 and FOV becomes max(default, 15).
		GetComponent<Camera> ().fieldOfView = Mathf.Max (defaultFOV, offset * 0.5f);
	}


	void LateUpdate () {
		if (!poseReady) {
			return;
		}
		Transform look = getLookTarget ();
		Vector3 aimDir = look.position - transform.position;
		if (aimDir.magnitude < 0.001f) {
			Debug.Log("2 PRIVORABackCameraController： Look rotation viewing vector is zero -->" + aimDir.magnitude);
			return;
		}
		//相机方向
		Quaternion endQ = Quaternion.LookRotation (look.position - transform.position);
		//给相机赋值
		transform.rotation = Quaternion.Slerp (transform.rotation,endQ,CMM.current.deltaTime * damping);

		float followZ = look.position.z - defaultZDistance;
		transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Max (followZ, startZPos));
		float offset = startZPos - followZ;

		GetComponent<Camera> ().fieldOfView = Mathf.Max (defaultFOV, offset * 0.5f);
	}
}
