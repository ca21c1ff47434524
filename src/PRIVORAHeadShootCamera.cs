/*
 * Places a shot camera beside the last player to hold the ball and aims it at that player's
 * position raised to height 2; its look target is the football.
 */
using UnityEngine;

public class PRIVORAHeadShootCamera : PRIVORACameraBaseController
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
		Transform holder = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		// Random.Range with ints returns 0 to 99, so the low right-side offset (4, 0.5, 0) is
		// chosen for 51 to 99, just under half the time. Otherwise the camera sits at (-6, 2, 0)
		// in the holder's local space.
		Vector3 p = holder.transform.TransformPoint(new Vector3(-6f, 2f, 0f));
		if (Random.Range(0, 100) > 50)
		{
			p = holder.transform.TransformPoint(new Vector3(4f, 0.5f, 0f));
		}
		Vector3 p2 = new Vector3(holder.transform.position.x, 2f, holder.transform.position.z);
		base.transform.position = new Vector3(p.x, p.y, p.z);
		base.transform.LookAt(p2);
	}

	/// <summary>
	/// Same placement as correctCamera, but it always uses the (4, 0.5, 0) offset.
	/// </summary>
	public void correctCameraForOnlyLookup()
	{
		Transform holder = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		Vector3 p = holder.transform.TransformPoint(new Vector3(4f, 0.5f, 0f));
		Vector3 p2 = new Vector3(holder.transform.position.x, 2f, holder.transform.position.z);
		base.transform.position = new Vector3(p.x, p.y, p.z);
		base.transform.LookAt(p2);
	}
}
