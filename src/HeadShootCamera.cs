/*
 * Sets up a header camera at a local offset from the last player who held the ball, looking at
 * that player at height 2, while getLookTarget returns the football. correctCamera picks one of
 * two offsets at random, and correctCameraForOnlyLookup always uses the low offset.
 */
using UnityEngine;

public class HeadShootCamera : CameraBaseController
{
    protected Vector3 velocity;

    protected float followDamp = 0.2f;
    protected float lookAtDamp = 5f;

    public Vector3 localPosRight = new Vector3(3f, 2f, -8f);
    public Vector3 initLocalPos = new Vector3(-1.5f, 2f, -6f);

    protected float dampTime = 2.5f;
    protected float dampMaxSpeed = 2;

    public override Transform getLookTarget()
    {
        return CoreGameManager.current.football.transform;
    }

    public override void correctCamera()
    {
        Transform hitTransform = CoreGameManager.current.lastHoldingBaller.transform;

        Vector3 temp = hitTransform.transform.TransformPoint(new Vector3(-6f, 2f, 0f));

        // Range(0, 100) yields 0 to 99, so values 51 to 99 switch to the low offset (4, 0.5, 0),
        // which is 49 in 100.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            temp = hitTransform.transform.TransformPoint(new Vector3(4f, 0.5f, 0f));
        }


        Vector3 lookAtTargetPositon = new Vector3(hitTransform.transform.position.x, 2f, hitTransform.transform.position.z);

        transform.position = new Vector3(temp.x, temp.y, temp.z);
        transform.LookAt(lookAtTargetPositon);

    }

    public void correctCameraForOnlyLookup()
    {
        Transform hitTransform = CoreGameManager.current.lastHoldingBaller.transform;



        Vector3 temp = hitTransform.transform.TransformPoint(new Vector3(4f, 0.5f, 0f));

        Vector3 lookAtTargetPositon = new Vector3(hitTransform.transform.position.x, 2f, hitTransform.transform.position.z);

        transform.position = new Vector3(temp.x, temp.y, temp.z);
        transform.LookAt(lookAtTargetPositon);

    }
}
