/*
 * Runs a closer version of the overview camera. The constructor swaps in nearer poses, a 30-unit x
 * offset, a wider clamp rectangle and a lower height. Its own LateUpdate follows the base phase
 * logic but has no training pre-start case.
 */
using LitJson;
using UnityEngine;

public class NearGodCameraController : GodCameraController
{

    /// <summary>
    /// Base field initializers run before this body, so these assignments replace them;
    /// defualtEulerAngle keeps the base value.
    /// </summary>
    public NearGodCameraController()
    {
        damping = 6f;

        X_DISTANSE_LIMIT_MAX = 30f;

        defultPosition = new Vector3(47.17f, 30.2f, -0.14f);
        initPosition = new Vector3(30f, 16.3f, -0.14f);
        initEulerAngle = new Vector3(29.9f, 269.6946f, 359.8774f);


        cameraMoveTargetLeftTop = new Vector3(8.3f, 0, -42.6f);
        cameraMoveTargetRightBottom = new Vector3(52.6f, 0, 42.6f);

        defaultY = 16.3f;
    }

    void LateUpdate()
    {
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

        // For example, a look point at x 0, z 0 gives target x 30 and z 0, inside the 8.3 to 52.6
        // and ±42.6 bounds, so the camera eases toward (30, 16.3, 0).
        Vector3 worldLookPoint = getLookPosition();

        Quaternion rotation = Quaternion.Euler(initEulerAngle);
        transform.rotation = rotation;

        Vector3 pos = getCameraWillPosition(worldLookPoint);

        Vector3 look = new Vector3(worldLookPoint.x, 0, worldLookPoint.z);

        Vector3 pos2 = new Vector3(transform.position.x, 0, transform.position.z);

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
}
