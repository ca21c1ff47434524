/*
 * Picks one of the preset camera points around the goal that the last ball holder attacks and
 * copies that point's pose. The choice depends on where the football sits relative to that goal.
 */
using UnityEngine;

public class PRIVORAShootGoalCenterCameraController : PRIVORACameraBaseController
{
	[SerializeField]
	private Transform trans_;

	public override void correctCamera()
	{
		init();
	}

	private void init()
	{
		Vector3 goalmouthCenterPoint = PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		float z = goalmouthCenterPoint.z;
		float x = football.transform.position.x;
		// When the ball and the goal are on the same side, this is the ball's distance from the
		// goal along z. The ratio |zGap / x| then compares that depth with the ball's sideways x.
		float zGap = Mathf.Abs(z) - Mathf.Abs(football.transform.position.z);
		// A positive goal z selects the right-hand points, otherwise the left. An x of exactly 0
		// takes point 1 before any division. Negative x uses point 1 or 3, positive x point 2 or
		// 4, taking the first when the ratio is at least 1. Example: goal z 50 and ball (10, 0,
		// 30) give zGap 20 and ratio 2, so RightMouthPoint2.
		if (z > 0f)
		{
			if (x == 0f)
			{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightMouthPoint1();
			}
			else if (x < 0f)
			{
				if (Mathf.Abs(zGap / x) >= 1f)
				{
					trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightMouthPoint1();
				}
				else
				{
					trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightMouthPoint3();
				}
			}
			else if (Mathf.Abs(zGap / x) >= 1f)
			{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightMouthPoint2();
			}
			else
			{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getRightMouthPoint4();
			}
		}
		else if (x == 0f)
		{
			trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftMouthPoint1();
		}
		else if (x <= 0f)
		{
			if (Mathf.Abs(zGap / x) >= 1f)
			{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftMouthPoint1();
			}
			else
			{
				trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftMouthPoint3();
			}
		}
		else if (Mathf.Abs(zGap / x) >= 1f)
		{
			trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftMouthPoint2();
		}
		else
		{
			trans_ = PRIVORACoreGameManager.current.goalmouthPointsController.getLeftMouthPoint4();
		}
		// The chosen point stays in trans_, and the camera takes its position and rotation.
		base.transform.position = trans_.position;
		base.transform.rotation = trans_.rotation;
	}
}
