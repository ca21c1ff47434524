/*
 * Moves a follow camera that tracks the football, but only while the core game manager's
 * needShowBreakthrowCamera flag is set. correctCamera snaps the camera to initLocalPos in the
 * space of the last player to hold the ball, at a fixed height of 2, facing that player at the
 * same height. Each LateUpdate first turns toward the ball and then eases the position toward
 * localPosRight. That offset is mirrored to whichever side of the ball the camera is already on.
 * Last, the rotation is replaced by easing its Euler angles toward a fixed (10, 90, 0).
 */
using UnityEngine;

public class BreakthrowCameraController : CameraBaseController {
    
    public override Transform getLookTarget() {
        return CoreGameManager.current.football.transform;
    }
    
    private const float lookAtDamp = 5f;
    private const float followDamp = 1f;
    
    public Vector3 localPosRight = new Vector3(5f,2f,6f);
    public Vector3 initLocalPos = new Vector3(-5f, 2f, 6f);
    
    
    private Vector3 velocity = Vector3.zero;
    private Vector3 rotVelocity = Vector3.zero;

    public override void correctCamera() {
        // Both the camera and its look point use height 2, so the camera looks level rather than
        // down at the player.
        var target = CoreGameManager.current.lastHoldingBaller.transform;
        var worldCameraPos = target.transform.TransformPoint(initLocalPos);
        var lookAtPos = new Vector3(CoreGameManager.current.lastHoldingBaller.transform.position.x,2f,CoreGameManager.current.lastHoldingBaller.transform.position.z);
        transform.position = new Vector3(worldCameraPos.x, 2f, worldCameraPos.z);
        transform.LookAt(lookAtPos);
    }
    

    private void LateUpdate() {
        if (!CoreGameManager.current || !CoreGameManager.current.needShowBreakthrowCamera) {
            return;
        }
        var target = getLookTarget();
        var localPos = localPosRight;
        
        var dampTime = 1f;
        
        Vector3 wallOffset = Vector3.up * 1.2f;
        var vectoring = target.position - transform.position + wallOffset;
        // Quaternion.LookRotation cannot use a zero vector, so a near-zero offset skips the whole
        // frame, position included.
        if (vectoring.magnitude < 0.001f) {
            Debug.Log("2 FollowCameraController： Look rotation viewing vector is zero -->" + vectoring.magnitude);
            return;
        }
        var targetRot = Quaternion.LookRotation(target.position - transform.position + wallOffset);
        // The blend is deltaTime times 5, so a 0.02 s frame moves 10% of the way to facing the
        // ball.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, GM.current.deltaTime * lookAtDamp);

        var localTargetCameraPos = target.InverseTransformPoint(transform.position);
        var localChoosePos = localPos;
        // Keeps the camera on its current side of the ball: a camera at local x = -3 gets x = -5
        // instead of 5, so it never swings across.
        if (localTargetCameraPos.x < 0f) {
            localChoosePos.x *= -1f;
        }
        //위치 갱신부
        var targetCameraPos = target.TransformPoint(localChoosePos);
        // The SmoothDamp for rotation below keeps its own velocity, separate from this one.
        var targetPos = Vector3.SmoothDamp(transform.position, targetCameraPos, ref velocity, dampTime);
        // The eased height is discarded and pinned to localPosRight.y, which is 2 by default.
        targetPos.y = localPosRight.y;
        transform.position = targetPos;
        var lookAtPos = new Vector3(10, 90, 0);
        // The rotation eases over 0.5 s toward (10, 90, 0), capped at lookAtDamp (5) degrees per
        // second, and overrides the slerp result above.
        var lookAtRot = Vector3.SmoothDamp(transform.rotation.eulerAngles, lookAtPos, ref rotVelocity, 0.5f, lookAtDamp);
        transform.rotation = Quaternion.Euler(lookAtRot);
    }

    public void setLocalVector(Vector3 v) {
        localPosRight = v;
    }
    public void setInitLocalVector(Vector3 v) {
        initLocalPos = v;
    }

}
