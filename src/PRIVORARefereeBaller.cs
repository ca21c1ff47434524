/*
 * Referee variant of the player. It registers itself with the game manager at start and resets to
 * one of two mirrored spots. Its gesture state is exposed through a lazily made AnimChannel.
 * Unless moving is stopped, it turns ForwardAmount and LateralAmount into Rigidbody velocity.
 */
using UnityEngine;

public class PRIVORARefereeBaller : PRIVORABaller {
    /// <summary>
    /// Start spots are mirrored across z = 0. resetPosition picks the left one, facing 45 degrees,
    /// when the kick-off team attacks left to right, and the right one, facing 135 degrees,
    /// otherwise.
    /// </summary>
    Vector3 leftStartPos_ = new Vector3(-6.83f, 0, -6.55f);
    Vector3 rightStartPos_ = new Vector3(-6.83f, 0, 6.55f);

    protected override void Init_Start(){
		base.Init_Start ();
		PRIVORACoreGameManager.current.refereeBaller = this;
	}

    public void resetPosition(PRIVORATeam kickOffTeam){
        StopRigibodyMove();
        ResetAnimatorData();
        //左右半场
        if (kickOffTeam.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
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

    /// <summary>
    /// Layer 0 of the referee's animator as the drills read it: the gesture state last set with
    /// setAnimState, and how far the animator's current state has played (1 = once through).
    /// </summary>
    public sealed class AnimChannel
    {
        private readonly PRIVORARefereeBaller referee_;

        public AnimChannel(PRIVORARefereeBaller referee)
        {
            referee_ = referee;
        }

        public int State
        {
            get { return referee_.animator.GetInteger("State"); }
        }

        public float normalizedTime
        {
            get { return referee_.animator.GetCurrentAnimatorStateInfo(0).normalizedTime; }
        }
    }

    AnimChannel channel0_;

    public AnimChannel channel0
    {
        get
        {
            // Made on first access and reused; it holds no values of its own, so every read goes
            // to the live animator.
            if (channel0_ == null)
            {
                channel0_ = new AnimChannel(this);
            }
            return channel0_;
        }
    }

    /// <summary>
    /// Puts the referee's animator into a gesture state (its integer parameter State).
    /// </summary>
    public void setAnimState(int state)
    {
        animator.SetInteger("State", state);
    }

    protected override void ConvertMoveTarget(){
        // The referee's run value and velocity cap are assigned before the base conversion runs.
        runValue = 2f;
        maxVelocity = 9f;
        base.ConvertMoveTarget();
    }

    Vector3 onAnimatorMoveVForReferee = Vector3.zero;
    public override void OnAnimatorMove()
    {
        // While stopTickMoveTo is set, the Rigidbody velocity is left as it was.
        if (stopTickMoveTo)
        {
            return;
        }

        onAnimatorMoveVForReferee.x = animator.GetFloat("LateralAmount");
        onAnimatorMoveVForReferee.y = 0;
        onAnimatorMoveVForReferee.z = animator.GetFloat("ForwardAmount");

        // The local (lateral, 0, forward) amounts become a world vector through TransformPoint
        // minus position, and are used as the velocity.
        onAnimatorMoveVForReferee = transform.TransformPoint(onAnimatorMoveVForReferee);
        onAnimatorMoveVForReferee -= transform.position;
        if (float.IsNaN(onAnimatorMoveVForReferee.x) || float.IsNaN(onAnimatorMoveVForReferee.z))
        {
            //animator.deltaPosition求出来实际移动距离
            onAnimatorMoveVForReferee = animator.deltaPosition;
            // Fallback reads deltaPosition as a 60 fps frame and caps each axis at ±6 with its
            // sign kept. A zero axis yields NaN, and the next check then uses the raw delta.
            float vx = onAnimatorMoveVForReferee.x * 60;
            float vz = onAnimatorMoveVForReferee.z * 60;
            float ix = vx / Mathf.Abs(vx);
            vx = Mathf.Min(Mathf.Abs(vx), 6);
            float iz = vz / Mathf.Abs(vz);
            vz = Mathf.Min(Mathf.Abs(vz), 6);
            vx *= ix;
            vz *= iz;
            onAnimatorMoveVForReferee.x = vx;
            onAnimatorMoveVForReferee.z = vz;
        }

        if (float.IsNaN(onAnimatorMoveVForReferee.x) || float.IsNaN(onAnimatorMoveVForReferee.z)) {
            onAnimatorMoveVForReferee = animator.deltaPosition;
        }

        onAnimatorMoveVForReferee.y = 0;
        GetComponent<Rigidbody>().velocity = onAnimatorMoveVForReferee;
    }
}
