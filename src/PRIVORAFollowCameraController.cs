/*
 * Follows a match target each frame. The target is normally the possessing player or the ball, and
 * specific players during goal kicks, celebrations and fouls. LateUpdate turns toward a point 1.2
 * units above the target and drifts to a side offset around it at a pinned height. It then eases
 * the rotation toward fixed Euler angles. correctCamera snaps instead: it aims from the current
 * position, then jumps to the position of the previously active switch camera.
 */
using UnityEngine;

public class PRIVORAFollowCameraController : PRIVORACameraBaseController
{
	private const float lookAtDamp = 5f;

	[SerializeField]
	private Vector3 localPosRight = new Vector3(3f, 2f, 3f);

	private Vector3 velocity;

	private Vector3 eulerVelocity;

	private const float followDamp = 1f;

	/// <summary>
	/// The base target is the possessing player, else the kinetic or plain football. The
	/// match-state checks after it override that choice, and the foul case falls back to the
	/// football when no foul player is set.
	/// </summary>
	public override Transform getLookTarget()
	{
		Transform lookTarget;
		if (PRIVORACoreGameManager.current.possessingBaller)
		{
			lookTarget = PRIVORACoreGameManager.current.possessingBaller.transform;
		}
		else if (PRIVORACoreGameManager.current.isUseKinetic())
		{
			lookTarget = PRIVORACoreGameManager.current.kFootball.transform;
		}
		else
		{
			lookTarget = PRIVORACoreGameManager.current.football.transform;
		}
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick)
		{
			lookTarget = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		}
		else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate)
		{
			lookTarget = PRIVORACoreGameManager.current.lastShootBaller.transform;
		}
		else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
		{
			if (PRIVORACoreGameManager.current.foulBaller)
			{
				lookTarget = PRIVORACoreGameManager.current.foulBaller.transform;
			}
			else
			{
				lookTarget = PRIVORACoreGameManager.current.football.transform;
			}
		}
		return lookTarget;
	}

	public override void correctCamera()
	{
		Transform lastCamera = PRIVORACoreGameManager.current.switchCameras.getObjectByIndex(PRIVORACoreGameManager.current.switchCameras.lastIndex).transform;
		Transform lookTarget = getLookTarget();
		Vector3 aimOffset = Vector3.up * 1.2f;
		Vector3 lookDir = lookTarget.position - base.transform.position + aimOffset;
		// Keeps Quaternion.LookRotation away from a near-zero view vector; in that case the method
		// leaves the camera untouched.
		if (lookDir.magnitude < 0.001f)
		{
			Debug.Log("PRIVORAFollowCameraController： Look rotation viewing vector is zero -->" + lookDir.magnitude);
			return;
		}
		Quaternion rotation = Quaternion.LookRotation(lookTarget.position - base.transform.position + aimOffset);
		base.transform.rotation = rotation;
		// The rotation was computed from the old position, so after this jump the view is not
		// re-aimed from the new spot.
		base.transform.position = lastCamera.position;
	}

	private void LateUpdate()
	{
		Transform lookTarget = getLookTarget();
		float smoothTime = 1f;
		UnityEngine.Vector3 lookPos = UnityEngine.Vector3.up * 1.2f;
		UnityEngine.Vector3 lookDir = lookTarget.position - base.transform.position + lookPos;
		if (lookDir.magnitude < 0.001f)
		{
			UnityEngine.Debug.Log("2 PRIVORAFollowCameraController： Look rotation viewing vector is zero -->" + lookDir.magnitude);
			return;
		}
		UnityEngine.Quaternion destLookRot = UnityEngine.Quaternion.LookRotation(lookTarget.position - base.transform.position + lookPos);
		// Turns a fraction of CMM.current.deltaTime * 5 of the way per frame, e.g. 0.1 for a delta
		// of 0.02.
		base.transform.rotation = UnityEngine.Quaternion.Slerp(base.transform.rotation, destLookRot, CMM.current.deltaTime * 5f);
		// A negative local x of the camera relative to the target flips the offset to (-3, 2, 3),
		// so the camera stays on the side it is already on.
		UnityEngine.Vector3 cp = lookTarget.InverseTransformPoint(base.transform.position);
		UnityEngine.Vector3 pos = localPosRight;
		if (cp.x < 0f)
		{
			pos.x *= -1f;
		}
		UnityEngine.Vector3 pos2 = lookTarget.TransformPoint(pos);
		// Uses a 1-second smooth time; velocity must persist in the field between frames for
		// SmoothDamp to work.
		UnityEngine.Vector3 smoothedPos = UnityEngine.Vector3.SmoothDamp(base.transform.position, pos2, ref velocity, smoothTime);
		// Height is pinned to the world y of localPosRight rather than following the target's
		// height.
		smoothedPos.y = localPosRight.y;
		base.transform.position = smoothedPos;
		UnityEngine.Vector3 target = new UnityEngine.Vector3(10f, 90f, 0f);
		// Eases from the current Euler angles toward (10, 90, 0), capped at speed 2, with the
		// slerped rotation only as the starting point.
		UnityEngine.Vector3 smoothedEuler = UnityEngine.Vector3.SmoothDamp(base.transform.rotation.eulerAngles, target, ref eulerVelocity, 1f, 2f);
		base.transform.rotation = UnityEngine.Quaternion.Euler(smoothedEuler);
	}
}
