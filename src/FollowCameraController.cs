/*
 * Follows play with a camera that aims just above the target from getLookTarget: the player with
 * the ball, otherwise the kinetic or normal ball, with overrides for goal kicks, celebrations and
 * fouls. correctCamera aims the camera at once and moves it to the position of the last switch
 * camera. LateUpdate then eases the rotation and smooth-damps the position toward an offset beside
 * the target. Both paths return early when the target is almost at the camera, because
 * LookRotation needs a non-zero vector.
 */
using UnityEngine;

/// <summary>
/// 跟随视角控制脚本，视线朝向捏球或者手里有球的球员，位置距离背对球门方向2.8米左右，滞后 球（球员）1米左右
/// </summary>
public class FollowCameraController : CameraBaseController
{
    /// <summary>
    /// Desired offset in the target's local space; the sign of x is flipped to match the camera's
    /// current side, and y also serves as a fixed world height.
    /// </summary>
    [SerializeField] Vector3 localPosRight = new Vector3(3f, 2f, 3f);

    Vector3 velocity;
    Vector3 eulerVelocity;
    const float lookAtDamp = 5f;
    const float followDamp = 1f;

    public override Transform getLookTarget()
    {
        Transform lookAtTransform;
        if (CoreGameManager.current.possessingBaller)
        {
            lookAtTransform = CoreGameManager.current.possessingBaller.transform;
        }
        else if (CoreGameManager.current.isUseKinetic())
        {
            lookAtTransform = CoreGameManager.current.kFootball.transform;
        }
        else
        {
            lookAtTransform = CoreGameManager.current.football.transform;
        }

        // The match-state checks run after the possession choice, so they override it; during a
        // foul with no foulBaller the ball is used.
        if (CoreGameManager.current.matchState == MatchState.GoalKick)
        {
            lookAtTransform = CoreGameManager.current.lastHoldingBaller.transform;
        }
        else if (CoreGameManager.current.matchState == MatchState.Celebrate)
        {
            lookAtTransform = CoreGameManager.current.lastShootBaller.transform;
        }
        else if (CoreGameManager.current.matchState == MatchState.Fouling)
        {
            if (CoreGameManager.current.foulBaller)
            {
                lookAtTransform = CoreGameManager.current.foulBaller.transform;
            }
            else
            {
                lookAtTransform = CoreGameManager.current.football.transform;
            }

        }

        return lookAtTransform;
    }

    public override void correctCamera()
    {
        Transform t = CoreGameManager.current.switchCameras.getObjectByIndex(CoreGameManager.current.switchCameras.lastIndex).transform;

        Transform lookAtTransform = getLookTarget();

        Vector3 up = Vector3.up * 1.2f;

        Vector3 viewVector = lookAtTransform.position - transform.position + up;

        if (viewVector.magnitude < 0.001f)
        {
            Debug.Log("FollowCameraController： Look rotation viewing vector is zero -->" + viewVector.magnitude);
            return;
        }

        Quaternion lookRotation = Quaternion.LookRotation(lookAtTransform.position - transform.position + up);

        transform.rotation = lookRotation;

        transform.position = t.position;
    }

    void LateUpdate()
    {
        Transform lookAtTransform = getLookTarget();

        float followDampgO = followDamp;

        Vector3 up = Vector3.up * 1.2f;

        Vector3 viewVector = lookAtTransform.position - transform.position + up;

        if (viewVector.magnitude < 0.001f)
        {

            Debug.Log("2 FollowCameraController： Look rotation viewing vector is zero -->" + viewVector.magnitude);
            return;
        }


        Quaternion lookRotation = Quaternion.LookRotation(lookAtTransform.position - transform.position + up);

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, GM.current.deltaTime * lookAtDamp);

        // Mirrors the offset to whichever side of the target the camera is already on, so it does
        // not swing across the target; for example, a camera at local x -1.5 aims for (-3, 2, 3).
        Vector3 localPos = lookAtTransform.InverseTransformPoint(transform.position);

        Vector3 localPosExpect = localPosRight;

        if (localPos.x < 0)
        {
            localPosExpect.x *= -1;
        }

        Vector3 expectCameraPos = lookAtTransform.TransformPoint(localPosExpect);

        Vector3 newPosition = Vector3.SmoothDamp(gameObject.transform.position, expectCameraPos, ref velocity, followDampgO);

        // Height comes straight from localPosRight.y in world space, not from the target's height.
        newPosition.y = localPosRight.y; 

        transform.position = newPosition;

        Vector3 euler = new Vector3(10f, 90f, 0f);  //转换用Vector3 作为欧拉角

        // The rotation damp keeps its own velocity, apart from the position damp above.
        Vector3 newEuler = Vector3.SmoothDamp(transform.rotation.eulerAngles, euler, ref eulerVelocity, 1f, 2f);

        // The euler damp starts from the slerped rotation and moves at most 2 degrees per second
        // toward (10, 90, 0), and this assignment sets the final rotation for the frame.
        transform.rotation = Quaternion.Euler(newEuler);
    }
}
