/*
 * Each frame, sets the camera straight above its look target at its current height, facing down
 * with a fixed yaw; correctCamera does the same step at once.
 */
using UnityEngine;

public class DFCVCameraController : PRIVORACameraBaseController
{
	public override void correctCamera()
	{
		LateUpdate();
	}

	private void LateUpdate()
	{
		Vector3 position = getLookTarget().position;
		position.y = base.transform.position.y;
		base.transform.rotation = Quaternion.Euler(90f, 270f, 0f);
		base.transform.position = position;
	}
}
