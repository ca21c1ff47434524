/*
 * A side-on shot camera built on the behind-the-shooter controller. It uses its own offsets,
 * places itself to the left or right of the shooter, and then tracks the ball from a fixed world
 * offset.
 */
using UnityEngine;

public class PRIVORAShootCameraLateralController : PRIVORAShootCameraController
{
	/// <summary>
	/// Overrides the inherited offsets; correctCamera also rewrites initLocalPos each time it runs.
	/// </summary>
	public PRIVORAShootCameraLateralController()
	{
		base.localPosRight = new Vector3(-3f, 2f, -3f);
		base.initLocalPos = new Vector3(-8f, 2f, 0f);
	}

	public override Transform getLookTarget()
	{
		return PRIVORACoreGameManager.current.football.transform;
	}

	public override void correctCamera()
	{
		// Integers run from 1 to 100, so each side is chosen half the time: 8 units to the
		// shooter's local left or right, at height 2.
		if (Random.Range(1, 101) <= 50)
		{
			initLocalPos = new Vector3(-8f, 2f, 0f);
		}
		else
		{
			initLocalPos = new Vector3(8f, 2f, 0f);
		}
		Transform shooter = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		Vector3 p = shooter.transform.TransformPoint(initLocalPos);
		Vector3 p2 = new Vector3(shooter.transform.position.x, 2f, shooter.transform.position.z);
		base.transform.position = new Vector3(p.x, 2f, p.z);
		base.transform.LookAt(p2);
	}

	private void LateUpdate()
	{
		if (!PRIVORACoreGameManager.current || !PRIVORACoreGameManager.current.needShowShootCamera || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
		{
			return;
		}
		Transform lookTarget = getLookTarget();
		Vector3 lookPos = Vector3.up * 1.2f;
		Vector3 lookDir = lookTarget.position - base.transform.position + lookPos;
		if (!(lookDir.magnitude < 0.001f))
		{
			// initLocalPos is added along world axes, not the ball's local axes. For example, a
			// ball at (5, 0, 20) with (8, 2, 0) gives (13, 2, 20) once y is pinned.
			Vector3 position = lookTarget.position + initLocalPos;
			position.y = localPosRight.y;
			base.transform.position = position;
			base.transform.LookAt(lookTarget);
		}
	}
}
