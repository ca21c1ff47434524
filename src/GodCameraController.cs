/*
 * Runs a high, fixed-angle overview camera. LateUpdate checks match phases in order. The training
 * pre-start case and the pre-start or before-far-to-near phases lock the camera to the default
 * pose, the far-to-near phase eases it toward the init pose, and kick-off snaps it there.
 * Otherwise it keeps the init angle and slides toward a point X_DISTANSE_LIMIT_MAX further along x
 * than the look target, clamped to a rectangle, at height defaultY. The fields are protected so a
 * subclass can replace the poses and limits.
 */
using UnityEngine;

public class GodCameraController : CameraBaseController
{
    protected float damping = 6f;

    protected float X_DISTANSE_LIMIT_MAX = 46.77f;
    protected Vector3 defultPosition = new Vector3(46.77f, 27.58f, -0.14f);
    protected Vector3 defualtEulerAngle = new Vector3(27.3f, -90.30542f, -0.1226196f);

    /// <summary>
    /// The init pose is the working pose used from kick-off on; the defult/defualt pose is the
    /// higher pre-match one.
    /// </summary>
    protected Vector3 initPosition = new Vector3(46.77f, 21.4f, -0.14f);
    protected Vector3 initEulerAngle = new Vector3(27.3f, -90.30542f, -0.1226196f);

    /// <summary>
    /// Only x and z of these two corners are used, as the clamp rectangle for the camera's target
    /// position.
    /// </summary>
    protected Vector3 cameraMoveTargetLeftTop = new Vector3(38.4f, 0, -41.5f);
    protected Vector3 cameraMoveTargetRightBottom = new Vector3(60, 0, 41.5f);

    protected float defaultY = 21.4f;

    public override void correctCamera()
    {
    }

    void LateUpdate()
    {
        if (GM.current.playerClub != null && GM.current.playerClub.isDownPassCenterGame && CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
        {
            Quaternion rotation1 = Quaternion.Euler(defualtEulerAngle);
            transform.rotation = rotation1;
            // The training pre-start view is the default pose shifted 25 along z.
            transform.position = defultPosition + new Vector3(0, 0, 25);
            return;
        }


        if (CoreGameManager.current.matchState == MatchState.PreStart || CoreGameManager.current.mainCameraBeforeFarToNear)
        {
            Quaternion rotation1 = Quaternion.Euler(defualtEulerAngle);
            transform.rotation = rotation1;
            transform.position = defultPosition;
            return;
        }

        if (CoreGameManager.current.mainCameraFarToNear)
        {
            Quaternion rotation1 = Quaternion.Euler(initEulerAngle);
            transform.rotation = rotation1;

            Vector3 position = Vector3.Slerp(transform.position, initPosition, GM.current.deltaTime * 3f);
            transform.position = position;
            return;
        }

        if (CoreGameManager.current.matchState == MatchState.KickStart)
        {
            Quaternion rotation1 = Quaternion.Euler(initEulerAngle);
            transform.rotation = rotation1;
            transform.position = initPosition;
            return;
        }

        Vector3 worldLookPoint = getLookPosition();

        Quaternion rotation = Quaternion.Euler(initEulerAngle);
        transform.rotation = rotation;

        Vector3 pos = getCameraWillPosition(worldLookPoint);

        Vector3 look = new Vector3(worldLookPoint.x, 0, worldLookPoint.z);

        Vector3 pos2 = new Vector3(transform.position.x, 0, transform.position.z);

        // Catch-up doubles when the horizontal gap between camera and look point exceeds 15; for
        // example, a gap of 20 uses 12 instead of 6, multiplied by deltaTime as the Slerp factor.
        if (Vector3.Distance(look, pos2) > 15f)
        {
            damping = 12f;
        }
        else
        {
            damping = 6f;
        }


        Vector3 newPos = Vector3.Slerp(transform.position, pos, GM.current.deltaTime * damping); 
        transform.position = newPos;

    }

    protected virtual Vector3 getLookPosition()
    {
        return this.getLookTarget().position;
    }
    protected virtual Vector3 getCameraWillPosition(Vector3 lookPosition)
    {

        // For example, a look point at x 0, z 50 gives x 46.77 and z clamped to 41.5, so the
        // target is (46.77, 21.4, 41.5).
        float x = lookPosition.x + X_DISTANSE_LIMIT_MAX;
        float z = lookPosition.z;

        x = this.setXInRange(x);
        z = this.setZInRange(z);

        return new Vector3(x, defaultY, z);
    }

    protected virtual float setXInRange(float x)
    {
        float tempX = x;

        if (tempX < cameraMoveTargetLeftTop.x)
        {
            tempX = cameraMoveTargetLeftTop.x;
        }
        else if (tempX > cameraMoveTargetRightBottom.x)
        {
            tempX = cameraMoveTargetRightBottom.x;
        }
        return tempX;
    }
    protected virtual float setZInRange(float z)
    {
        float tempZ = z;
        if (tempZ < cameraMoveTargetLeftTop.z)
        {
            tempZ = cameraMoveTargetLeftTop.z;
        }
        else if (tempZ > cameraMoveTargetRightBottom.z)
        {
            tempZ = cameraMoveTargetRightBottom.z;
        }

        return tempZ;
    }
}
