/*
 * Runs the shot camera. correctCamera places it at height 2 behind the last ball holder, on the
 * line running away from the opposing goal centre, and looks at that player. LateUpdate runs only
 * while a shot camera is requested during normal play, and it trails the football by diff along
 * followDirection.
 */
using UnityEngine;

public class ShootCameraController : CameraBaseController
{
    public Vector3 localPosRight = new Vector3(3f, 2f, -8f);
    public Vector3 initLocalPos = new Vector3(-1.5f, 2f, -6f);

    protected Vector3 velocity;

    protected float followDamp = 0.2f;
    protected float lookAtDamp = 5f;

    protected float dampTime = 2.5f;
    protected float dampMaxSpeed = 2;

    public override Transform getLookTarget()
    {
        return CoreGameManager.current.football.transform;
    }

    public override void correctCamera()
    {
        Transform hitTransform = CoreGameManager.current.lastHoldingBaller.transform;

        // The vector from the goal centre to the shooter is normalised and scaled by
        // |initLocalPos.z|, which is 6, putting the camera 6 units behind the shooter.
        Vector3 _local = hitTransform.transform.position- CoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint;

        Vector3 temp = hitTransform.transform.position+_local.normalized*Mathf.Abs(initLocalPos.z);
        Vector3 lookAtTargetPositon = new Vector3(hitTransform.transform.position.x, 2f, hitTransform.transform.position.z);

        transform.position = new Vector3(temp.x, 2f, temp.z);
        transform.LookAt(lookAtTargetPositon);
    }

    void LateUpdate()
    {
        if (!CoreGameManager.current || !CoreGameManager.current.needShowShootCamera || CoreGameManager.current.matchState != MatchState.Normal)
        {
            return;
        }
        Transform lookAtTransform = getLookTarget();

        Vector3 up = Vector3.up * 1.2f;

        Vector3 viewVector = lookAtTransform.position - transform.position + up;

        if (viewVector.magnitude < 0.001f)
        {

            Debug.Log("2 FollowCameraController： Look rotation viewing vector is zero -->" + viewVector.magnitude);
            return;
        }


        Vector3 localPos = CoreGameManager.current.football.transform.position - CoreGameManager.current.followDirection * CoreGameManager.current.diff;

        localPos.y = localPosRight.y;

        // Once the trailing point's |z| reaches half the field length minus 10 (for example 40 for
        // a length of 100), the position is left unchanged and the camera only turns toward the
        // ball.
        float pitchMax = GM.current.field.Length * 0.5f - 10f;

        if (Mathf.Abs(localPos.z) >= pitchMax)
        {
            localPos.z = localPos.z/Mathf.Abs(localPos.z) * pitchMax;
            transform.LookAt(lookAtTransform);
        }
        else {
            transform.position = localPos;
        }

        
    }
}
