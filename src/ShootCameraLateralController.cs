/*
 * Runs a side-on shot camera. correctCamera places it 8 units to the left or right of the last
 * ball holder in that player's local space, at height 2. LateUpdate, while a shot camera is
 * requested during normal play, keeps initLocalPos as a world-space offset from the football and
 * looks at it.
 */
using UnityEngine;

public class ShootCameraLateralController : ShootCameraController
{
    /// <summary>
    /// These replace the base field initializers, and correctCamera later overwrites initLocalPos
    /// with the random side choice.
    /// </summary>
    public ShootCameraLateralController()
    {
        localPosRight =  new Vector3(-3f, 2f, -3f);
        initLocalPos = new Vector3(-8f, 2f, 0f);
    }

    public override Transform getLookTarget()
    {
        return CoreGameManager.current.football.transform;
    }

    public override void correctCamera()
    {
        // Range(1, 101) yields 1 to 100, so each side has a 50 in 100 chance.
        if (UnityEngine.Random.Range(1, 101) <= 50)
        {
            initLocalPos = new Vector3(-8f, 2f, 0f);
        }
        else
        {
            initLocalPos = new Vector3(8f, 2f, 0f);
        }

        Transform hitTransform = CoreGameManager.current.lastHoldingBaller.transform;

        Vector3 temp = hitTransform.transform.TransformPoint(initLocalPos);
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

        Vector3 localPos = lookAtTransform.position + initLocalPos;

        localPos.y = localPosRight.y;

        transform.position = localPos;

        transform.LookAt(lookAtTransform);
    }
}
