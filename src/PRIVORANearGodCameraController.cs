/*
 * A closer variant of the overhead camera. The constructor retunes the inherited offsets, bounds
 * and poses, and LateUpdate repeats the base per-frame logic without the training pre-start
 * branch.
 */
using UnityEngine;

public class PRIVORANearGodCameraController : PRIVORAGodCameraController
{
	/// <summary>
	/// Runs when the component is created, replacing the base defaults before any frame;
	/// defualtEulerAngle keeps the base value. Example: a look target at x = 0 gives a desired
	/// camera x of 30, which lies within 8.3..52.6, at height 16.3.
	/// </summary>
	public PRIVORANearGodCameraController()
	{
		base.damping = 6f;
		base.X_DISTANSE_LIMIT_MAX = 30f;
		base.defultPosition = new Vector3(47.17f, 30.2f, -0.14f);
		base.initPosition = new Vector3(30f, 16.3f, -0.14f);
		base.initEulerAngle = new Vector3(29.9f, 269.6946f, 359.8774f);
		base.cameraMoveTargetLeftTop = new Vector3(8.3f, 0f, -42.6f);
		base.cameraMoveTargetRightBottom = new Vector3(52.6f, 0f, 42.6f);
		base.defaultY = 16.3f;
	}

	private void LateUpdate()
	{
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart || PRIVORACoreGameManager.current.mainCameraBeforeFarToNear)
		{
			Quaternion rotation = Quaternion.Euler(defualtEulerAngle);
			base.transform.rotation = rotation;
			base.transform.position = defultPosition;
		}
		else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart)
		{
			Quaternion rotation2 = Quaternion.Euler(initEulerAngle);
			base.transform.rotation = rotation2;
			base.transform.position = initPosition;
		}
		else
		{
			Vector3 lookPosition = getLookPosition();
			Quaternion rotation3 = Quaternion.Euler(initEulerAngle);
			base.transform.rotation = rotation3;
			Vector3 cameraWillPosition = getCameraWillPosition(lookPosition);
			Vector3 p = new Vector3(lookPosition.x, 0f, lookPosition.z);
			Vector3 p2 = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
			// The 15-unit horizontal gap switches easing between 6 and 12, as in the base class.
			if (Vector3.Distance(p, p2) > 15f)
			{
				base.damping = 12f;
			}
			else
			{
				base.damping = 6f;
			}
			Vector3 position = (base.transform.position = Vector3.Slerp(base.transform.position, cameraWillPosition, Time.fixedDeltaTime * base.damping));
		}
	}
}
