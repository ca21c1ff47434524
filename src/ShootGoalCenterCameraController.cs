/*
 * Places the shot camera at one of the preset goalmouth transforms around the goal the last ball
 * holder attacks. The transform is picked from the ball's side of the field and its angle to the
 * goal, and the camera copies its position and rotation.
 */
using UnityEngine;

/// <summary>
/// 射门镜头
/// </summary>
public class ShootGoalCenterCameraController : CameraBaseController
{

    [SerializeField]
    Transform trans_;

    public override void correctCamera()
    {
        init();
    }

    private void init()
    {
        Vector3 goalmouthCenter = CoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint;

        Football ball = CoreGameManager.current.football;

        // halfFieldZ is the goal's z, and ballZFix is how far the ball is from the goal line along
        // z, using absolute values.
        float halfFieldZ = goalmouthCenter.z;
        float ballX = ball.transform.position.x;
        float ballZFix = Mathf.Abs(halfFieldZ) - Mathf.Abs(ball.transform.position.z);

        if (halfFieldZ > 0)
        {
            if (ballX == 0)
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getRightMouthPoint1();
            }
            else if (ballX < 0)
            {
                // A ratio of at least 1 means the ball is at least as far from the goal line as
                // from x 0, which selects Point1 or Point2; flatter angles select Point3 or
                // Point4. For example, with goal z 50 and the ball at (-10, 0, 30), ballZFix is 20
                // and the ratio is 2, so Point1 is used.
                if (Mathf.Abs(ballZFix / ballX) >= 1)
                {
                    trans_ =  CoreGameManager.current.goalmouthPointsController.getRightMouthPoint1();
                }
                else
                {
                    trans_ = CoreGameManager.current.goalmouthPointsController.getRightMouthPoint3();
                }
            }
            else
            {
                if (Mathf.Abs(ballZFix / ballX) >= 1)
                {
                    trans_ =  CoreGameManager.current.goalmouthPointsController.getRightMouthPoint2();
                }
                else
                {
                    trans_ = CoreGameManager.current.goalmouthPointsController.getRightMouthPoint4();
                }

            }
        }
        else
        {
            // A ball exactly at x 0 picks the right-side Point1 here as well.
            if (ballX == 0)
            {
                trans_ = CoreGameManager.current.goalmouthPointsController.getRightMouthPoint1();
            }
            else if (ballX <= 0)
            {
                if (Mathf.Abs(ballZFix / ballX) >= 1)
                {
                    trans_ =  CoreGameManager.current.goalmouthPointsController.getLeftMouthPoint1();
                }
                else
                {
                    trans_ = CoreGameManager.current.goalmouthPointsController.getLeftMouthPoint3();
                }
            }
            else
            {
                if (Mathf.Abs(ballZFix / ballX) >= 1)
                {
                    trans_ =CoreGameManager.current.goalmouthPointsController.getLeftMouthPoint2();
                }
                else
                {
                    trans_ = CoreGameManager.current.goalmouthPointsController.getLeftMouthPoint4();
                }

            }
        }

        this.transform.position = trans_.position;
        this.transform.rotation = trans_.rotation;
    }
}
