/*
 * The referee as a Baller. It registers itself with the game manager on start and can be placed at
 * one of two fixed spots mirrored across z for a kick-off. It runs with its own speed settings and
 * turns its animator's lateral and forward amounts into Rigidbody velocity.
 */
using UnityEngine;

public class RefereeBaller : Baller
{
    // 在前锋的后上方弹一下
    private Vector3 leftStartPos_ = new Vector3(-6.83f, 0, -6.55f);
    /// <summary>
    /// Mirror of leftStartPos_ across z; resetPosition picks between the two by the kick-off team's
    /// attack direction.
    /// </summary>
    private Vector3 rightStartPos_ = new Vector3(-6.83f, 0, 6.55f);

    /// <summary>
    /// 裁判左右两边站着的球员 (set in the scene); the training drills hide them.
    /// </summary>
    public Baller[] ballerLefts = new Baller[0];
    public Baller[] ballerRights = new Baller[0];

    protected override void Init_Start()
    {
        base.Init_Start();
        // Publishes this instance as CoreGameManager.current.refereeBaller after the base setup
        // has run.
        CoreGameManager.current.refereeBaller = this;
    }

    public void resetPosition(Team kickOffTeam)
    {
        // Clears motion and animator state first, so the referee starts still at the new spot.
        StopRigibodyMove();
        ResetAnimatorData();

        
        if(kickOffTeam.directionOfAttack == DirectionOfAttack.FromLeftToRight)
        {
            transform.position = leftStartPos_;
            transform.rotation = Quaternion.Euler(Vector3.up * 45);
        }
        else
        {
            transform.position = rightStartPos_;
            transform.rotation = Quaternion.Euler(Vector3.up * 135);
        }
    }

    protected override void ConvertMoveTarget()
    {
        // Set before the base conversion runs, so it uses the referee's run value and a top speed
        // of 9.
        runValue = 2;
        maxVelocity = 9f;
        base.ConvertMoveTarget();
    }

    private Vector3 onAnimatorMoveVForReferee = Vector3.zero;
    public override void OnAnimatorMove()
    {
        if (stopTickMoveTo)
            return;
        onAnimatorMoveVForReferee.x = animator.GetFloat("LateralAmount");
        onAnimatorMoveVForReferee.y = 0;
        onAnimatorMoveVForReferee.z = animator.GetFloat("ForwardAmount");
        onAnimatorMoveVForReferee = this.transform.TransformPoint(onAnimatorMoveVForReferee);
        onAnimatorMoveVForReferee -= this.transform.position;
        // If the world conversion yields NaN, fall back to root motion scaled by 60 and clamped to
        // ±6 per axis. If that is still NaN, for example because a component was zero, the raw
        // deltaPosition is kept.
        if (float.IsNaN(onAnimatorMoveVForReferee.x) || float.IsNaN(onAnimatorMoveVForReferee.z))
        {
            onAnimatorMoveVForReferee = animator.deltaPosition;
            float x = onAnimatorMoveVForReferee.x * 60f;
            // limit velocity
            float z = onAnimatorMoveVForReferee.z * 60f;
            var velocityDirX = x / Mathf.Abs(x);
            x = Mathf.Min(Mathf.Abs(x), 6f);
            var velocityDirZ = z / Mathf.Abs(z);
            z = Mathf.Min(Mathf.Abs(z), 6f);
            x *= velocityDirX;
            z *= velocityDirZ;
            
            onAnimatorMoveVForReferee.x = x;
            onAnimatorMoveVForReferee.z = z;
        }
        if (float.IsNaN(onAnimatorMoveVForReferee.x) || float.IsNaN(onAnimatorMoveVForReferee.z))
        {
            onAnimatorMoveVForReferee = animator.deltaPosition;
        }
        onAnimatorMoveVForReferee.y = 0;
        GetComponent<Rigidbody>().velocity = onAnimatorMoveVForReferee;
    }

    public void syncinfo(int[] info)
    {

    }
}
