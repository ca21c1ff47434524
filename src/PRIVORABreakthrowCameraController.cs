/*
 * Drives a breakthrough camera that looks at the football and circles beside it at a fixed height.
 * correctCamera snaps it to initLocalPos relative to the last player who held the ball. While the
 * game manager asks for this camera, LateUpdate eases toward the ball and damps the position to
 * whichever side of the ball the camera already sits on.
 */
using UnityEngine;

public class PRIVORABreakthrowCameraController : PRIVORACameraBaseController {
    const float lookAtDamp = 5;
    const float followDamp = 1;
    public Vector3 localPosRight = new Vector3(5f, 2f, 6f);
    public Vector3 initLocalPos = new Vector3(-5f, 2f, 6f);

    Vector3 velocity;
    Vector3 rotVelocity;

    public override Transform getLookTarget(){
		return PRIVORACoreGameManager.current.football.transform;
	}

	public override void correctCamera(){
		Transform followTarget = PRIVORACoreGameManager.current.lastHoldingBaller.transform;
		Vector3 followRight = followTarget.transform.TransformPoint (initLocalPos);
		Vector3 lookAtPoint = new Vector3 (followTarget.transform.position.x, 2, followTarget.transform.position.z);

		//设置相机位置
		transform.position = new Vector3 (followRight.x, 2, followRight.z);
		transform.LookAt(lookAtPoint);
	}

	void LateUpdate () {
		if (!PRIVORACoreGameManager.current || !PRIVORACoreGameManager.current.needShowBreakthrowCamera) return;

		Transform lookT = getLookTarget ();
		float followSpeed = 1;

		Vector3 tagetLookHeight = Vector3.up * 1.2f;//pvp0508

		Vector3 aimLookDir = lookT.position - transform.position + tagetLookHeight;
        if (aimLookDir.magnitude < 0.001f)
        {
            Debug.Log("2 PRIVORAFollowCameraController： Look rotation viewing vector is zero -->" + aimLookDir.magnitude);
			return;
        }
		Quaternion aimQ = Quaternion.LookRotation (lookT.position - transform.position + tagetLookHeight);
		transform.rotation = Quaternion.Slerp (transform.rotation, aimQ, CMM.current.deltaTime*lookAtDamp);


		//判断左右位置
        var lookTInverse = lookT.InverseTransformPoint(transform.position);
		Vector3 localPos = localPosRight;//pvp0508
		// The camera's position in the ball's local frame picks the side: a negative x mirrors
		// localPosRight, so the camera keeps to its current side instead of crossing over the
		// ball.
		if (lookTInverse.x < 0)
		{
			localPos.x = -localPos.x ;
		}

		Vector3 followRight = lookT.TransformPoint (localPos); //计算目标点的位置
		Vector3 followPos = Vector3.SmoothDamp (transform.position, followRight, ref velocity, followSpeed);//keep y=2
		// Height is pinned to localPosRight.y after damping, so only X and Z follow smoothly.
		followPos.y = localPosRight.y;
		transform.position = followPos;

		Vector3 expecteAngle = new Vector3 (10, 90, 0);
		// The euler angles keep their own velocity, apart from the position SmoothDamp above.
		Vector3 newEuler = Vector3.SmoothDamp(transform.rotation.eulerAngles, expecteAngle, ref rotVelocity, 0.5f,5);
		// This replaces the slerped rotation every frame: the euler angles, starting from what the
		// slerp just set, damp toward (10, 90, 0) over 0.5 s at no more than 5 degrees per second.
		transform.rotation = Quaternion.Euler (newEuler);
	}

    //设置位置，用来调参
    public void setLocalVector(Vector3 v) {
        localPosRight = v;
    }

    //设置位置，用来调参
    public void setInitLocalVector(Vector3 v) {
        initLocalPos = v;
    }

}
