/*
 * A behind-the-shooter camera. correctCamera places it on the line from the opposing goal through
 * the last ball holder. LateUpdate follows a point trailing the ball, but only in Normal play
 * while the shoot camera is enabled.
 */
using UnityEngine;

public class PRIVORAShootCameraController : PRIVORACameraBaseController
{
	public Vector3 localPosRight = new Vector3(3f, 2f, -8f);

	public Vector3 initLocalPos = new Vector3(-1.5f, 2f, -6f);

	protected float followDamp = 0.2f;

	protected float lookAtDamp = 5f;

	protected float dampTime = 2.5f;

	protected float dampMaxSpeed = 2f;

	protected Vector3 velocity;

	public override Transform getLookTarget()
	{
		return PRIVORACoreGameManager.current.football.transform;
	}

	public override void correctCamera()
	{
		Transform shooter = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		// This is the unit vector from the target goal toward the shooter. Stepping
		// |initLocalPos.z| = 6 along it puts the camera 6 units behind the shooter, away from
		// goal, at height 2, looking at the shooter raised to 2.
		Vector3 normalized = (shooter.position - PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint).normalized;
		Vector3 p = shooter.position + normalized * Mathf.Abs(initLocalPos.z);
		Vector3 p2 = new Vector3(shooter.position.x, 2f, shooter.position.z);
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
		if (lookDir.magnitude < 0.001f)
		{
			return;
		}
		// Trails the ball by diff units against followDirection, at height localPosRight.y = 2.
		Vector3 position = PRIVORACoreGameManager.current.football.transform.position - PRIVORACoreGameManager.current.followDirection * PRIVORACoreGameManager.current.diff;
		position.y = localPosRight.y;
		// Example: a field Length of 100 gives a limit of 40. At or past that z, the camera keeps
		// its position and only turns toward the ball; otherwise it moves to the trailing point
		// without turning.
		float zLimit = DFCGM.current.field.Length * 0.5f - 10f;
		if (Mathf.Abs(position.z) >= zLimit)
		{
			position.z = position.z / Mathf.Abs(position.z) * zLimit;
			base.transform.LookAt(lookTarget);
		}
		else
		{
			base.transform.position = position;
		}
	}
}
