/*
 * Keeps a camera pointing straight down over the look target at the camera's current height;
 * correctCamera applies the same placement at once.
 */
using UnityEngine;

public class VCameraController : CameraBaseController
{
    public override void correctCamera()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        Vector3 look = getLookTarget().position;

        look.y = transform.position.y;

        transform.rotation = Quaternion.Euler(90f, 270f, 0f);

        transform.position = look;
    }
}
