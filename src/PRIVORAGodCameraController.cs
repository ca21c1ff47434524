/// <summary>
/// An overhead camera that, in normal play, keeps a fixed tilt and slides toward a point offset
/// along x from the look target, clamped to a rectangle at a fixed height. During the training
/// pre-start of a club flagged isDownPassCenterGame, during PreStart or the far-to-near intro, and
/// at KickStart, it snaps to preset poses instead. Subclasses retune it by overwriting the
/// protected fields and can override the virtual look, target and clamp methods. correctCamera does
/// nothing, so only LateUpdate moves this camera.
/// </summary>
public class PRIVORAGodCameraController : PRIVORACameraBaseController
{
	protected float damping = 6f;

	/// <summary>
	/// Added to the look target's x to get the camera's desired x before clamping.
	/// </summary>
	protected float X_DISTANSE_LIMIT_MAX = 46.77f;

	protected UnityEngine.Vector3 defultPosition = new UnityEngine.Vector3(46.77f, 27.58f, -0.14f);

	protected UnityEngine.Vector3 defualtEulerAngle = new UnityEngine.Vector3(27.3f, -90.30542f, -0.1226196f);

	protected UnityEngine.Vector3 initPosition = new UnityEngine.Vector3(46.77f, 21.4f, -0.14f);

	protected UnityEngine.Vector3 initEulerAngle = new UnityEngine.Vector3(27.3f, -90.30542f, -0.1226196f);

	/// <summary>
	/// Only x and z of these two corners are used, as the minimum and maximum of the allowed camera
	/// area.
	/// </summary>
	protected UnityEngine.Vector3 cameraMoveTargetLeftTop = new UnityEngine.Vector3(38.4f, 0f, -41.5f);

	protected UnityEngine.Vector3 cameraMoveTargetRightBottom = new UnityEngine.Vector3(60f, 0f, 41.5f);

	protected float defaultY = 21.4f;

	public override void correctCamera()
	{
	}

	private void LateUpdate()
	{
		if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isDownPassCenterGame && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
		{
			UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(defualtEulerAngle);
			base.transform.rotation = rotation;
			base.transform.position = defultPosition + new UnityEngine.Vector3(0f, 0f, 25f);
		}
		else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart || PRIVORACoreGameManager.current.mainCameraBeforeFarToNear)
		{
			UnityEngine.Quaternion rotation2 = UnityEngine.Quaternion.Euler(defualtEulerAngle);
			base.transform.rotation = rotation2;
			base.transform.position = defultPosition;
		}
		else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart)
		{
			UnityEngine.Quaternion rotation3 = UnityEngine.Quaternion.Euler(initEulerAngle);
			base.transform.rotation = rotation3;
			base.transform.position = initPosition;
		}
		else
		{
			UnityEngine.Vector3 lookPosition = getLookPosition();
			UnityEngine.Quaternion rotation4 = UnityEngine.Quaternion.Euler(initEulerAngle);
			base.transform.rotation = rotation4;
			UnityEngine.Vector3 cameraWillPosition = getCameraWillPosition(lookPosition);
			UnityEngine.Vector3 p = new UnityEngine.Vector3(lookPosition.x, 0f, lookPosition.z);
			UnityEngine.Vector3 p2 = new UnityEngine.Vector3(base.transform.position.x, 0f, base.transform.position.z);
			// If the horizontal gap between the look point and the camera exceeds 15 units, the
			// easing rate doubles so the camera catches up faster.
			if (UnityEngine.Vector3.Distance(p, p2) > 15f)
			{
				damping = 12f;
			}
			else
			{
				damping = 6f;
			}
			// Slerp clamps its factor to 1. With a fixed step of 0.02 and damping 6, the factor is
			// 0.12 per frame.
			UnityEngine.Vector3 position = (base.transform.position = UnityEngine.Vector3.Slerp(base.transform.position, cameraWillPosition, UnityEngine.Time.fixedDeltaTime * damping));
		}
	}

	protected virtual UnityEngine.Vector3 getLookPosition()
	{
		return getLookTarget().position;
	}

	/// <summary>
	/// Example: a look target at (0, 0, 50) gives x = 46.77, which lies inside 38.4..60, and z =
	/// 50, which is clamped to 41.5. The result is (46.77, 21.4, 41.5).
	/// </summary>
	protected virtual UnityEngine.Vector3 getCameraWillPosition(UnityEngine.Vector3 lookPosition)
	{
		float x = lookPosition.x + X_DISTANSE_LIMIT_MAX;
		float z = lookPosition.z;
		x = setXInRange(x);
		z = setZInRange(z);
		return new UnityEngine.Vector3(x, defaultY, z);
	}

	/// <summary>
	/// Clamps to the x range given by the two corner fields, treating the left-top value as the
	/// lower bound; setZInRange does the same for z.
	/// </summary>
	protected virtual float setXInRange(float x)
	{
		float result = x;
		if (result < cameraMoveTargetLeftTop.x)
		{
			result = cameraMoveTargetLeftTop.x;
		}
		else if (result > cameraMoveTargetRightBottom.x)
		{
			result = cameraMoveTargetRightBottom.x;
		}
		return result;
	}

	protected virtual float setZInRange(float z)
	{
		float result = z;
		if (result < cameraMoveTargetLeftTop.z)
		{
			result = cameraMoveTargetLeftTop.z;
		}
		else if (result > cameraMoveTargetRightBottom.z)
		{
			result = cameraMoveTargetRightBottom.z;
		}
		return result;
	}
}
