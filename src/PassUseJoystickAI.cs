/*
 * Lets joystick input start a pass. think consumes a one-shot flag on CoreGameManager, and
 * findPassedBaller takes the chosen receiver and clears it. When there is no receiver, the
 * joystick offset is added to the passer's screen position and unprojected. The camera-to-point
 * ray is then intersected with the y = 0 ground plane, and the result is pushed to a random 15 to
 * 20 units from the passer along that direction. BallerInArea pairs a baller with an angle and a
 * distance.
 */
using UnityEngine;

public class BallerInArea
{
    public Baller baller;
    public float angle;
    public float distance;
}

public class PassUseJoystickAI : PassAI
{
    protected float useForJoystickValueX_;
    protected float useForJoystickValueY_;

    public PassUseJoystickAI()
    {
        param = AnimatorParam.Pass;
        priority = AIPriority.Immediately;
        colorButton = 1;
        type = AIType.Joystick;
    }

    protected override bool think(Baller baller)
    {
        // Clearing the flag on read means one joystick release triggers one pass.
        if (CoreGameManager.current.isUseJoystickMove)
        {
            CoreGameManager.current.isUseJoystickMove = false;
            return true;
        }

        return false;
    }

    protected override Baller findPassedBaller(Baller currentBaller)
    {
        Baller passedBaller = CoreGameManager.current.joystickReceivingBaller;
        // Cleared after reading, so a later pass cannot reuse an old receiver.
        CoreGameManager.current.joystickReceivingBaller = null;
        return passedBaller;
    }

    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        if (nextBaller == null)
        {
            Vector3 projectiveHitPoint = Vector3.zero;

            useForJoystickValueX_ = CoreGameManager.current.useForJoystickValueX;
            useForJoystickValueY_ = CoreGameManager.current.useForJoystickValueY;


            Camera cameraCurrent = CoreGameManager.current.switchCameras.current;

            Vector3 screenPosition = CoreGameManager.current.switchCameras.current.WorldToScreenPoint(currentBaller.transform.position);
            screenPosition += new Vector3(useForJoystickValueX_, useForJoystickValueY_, 0);
            // Depth 500 places the unprojected point 500 units along the camera's view, giving a
            // far point to aim the ray through.
            screenPosition.z = 500.0f;
            Vector3 mouseWorldPosition = cameraCurrent.ScreenToWorldPoint(screenPosition);

            // Ray-plane intersection: t = -camY / (pointY - camY); for example, a camera at y 10
            // and a point at y -40 give t = 0.2, so x = camX + 0.2 × (pointX - camX).
            projectiveHitPoint.x = cameraCurrent.transform.position.x + (0 - cameraCurrent.transform.position.y) /
                                         (mouseWorldPosition.y - cameraCurrent.transform.position.y) *
                                         (mouseWorldPosition.x - cameraCurrent.transform.position.x);
            projectiveHitPoint.y = 0;
            projectiveHitPoint.z = cameraCurrent.transform.position.z + (0 - cameraCurrent.transform.position.y) /
                                         (mouseWorldPosition.y - cameraCurrent.transform.position.y) *
                                         (mouseWorldPosition.z - cameraCurrent.transform.position.z);

            // Only the direction from the passer is kept, so the pass length falls between 15 and
            // 20 units however far the joystick is pushed.
            projectiveHitPoint = (projectiveHitPoint - currentBaller.transform.position).normalized *
                                                   UnityEngine.Random.Range(15f, 20f) + currentBaller.transform.position;

            return projectiveHitPoint;
        }
        else
        {
            // With a chosen receiver, PassAI's own targeting is used.
            return base.GenerateBallNewPosition(currentBaller, football, nextBaller);
        }
    }
}
