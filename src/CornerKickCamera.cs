/*
 * Places the corner-kick camera at one of four preset transforms from the goalmouth points
 * controller, picked by the quadrant of the field the ball is in, and copies that transform's
 * position and rotation.
 */
using UnityEngine;

/// <summary>
/// 角球镜头
/// </summary>
public class CornerKickCamera : CameraBaseController {

    [SerializeField]
    Transform trans_;

    public override void correctCamera()
    {
        init();
    }

    private void init()
    {
        Football ball = CoreGameManager.current.football;

        float z = ball.transform.position.z;
        float x = ball.transform.position.x;

        // The sign of the ball's z picks the Right or Left corner pair and the sign of x picks UP
        // or Bottom; x exactly 0 counts as Bottom.
        if (z > 0)
        {
            if (x < 0)
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getRightCornerUP();
            }
            else
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getRightCornerBottom();
            }
        }
        else
        {
            if (x < 0)
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getLeftCornerUP();
            }
            else
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getLeftCornerBottom();
            }
        }

        this.transform.position = trans_.position;
        this.transform.rotation = trans_.rotation;
    }
}
