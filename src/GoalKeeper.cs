/*
 * A goalkeeper version of Baller that holds shot data for saves and drives its own movement from
 * animation. OnAnimatorMove picks one of three movement sources, in priority order: skill root
 * motion applied straight to the transform, animator-parameter velocity before kick-off, and
 * scaled root-motion velocity during play. The latter two write the Rigidbody velocity.
 * UpdateAnimator feeds save-specific parameters while savingBall is set and otherwise defers to
 * Baller. The remaining accessors read and write animator parameters directly, so the animator
 * holds the only copy of those values.
 */
using UnityEngine;

public class GoalKeeper : Baller {

    public SaveType saveType1;
	public Baller lastShootBaller1;            //同lastShootBaller

    //是否是头球
    public bool isHeadShoot;

    //是否是在己方禁区
    public bool isInSelfPenaltyArea()
    {
        return team.isPenaltyArea(this.transform.position);
    }

    //高球落点是否在己方禁区
    public bool isFallPointInGoalArea(Vector3 fallPointPosition)
    {
        return team.isInGoalArea(fallPointPosition);
    }
    public Vector3 shootVelecity1 = Vector3.one;
    public Vector3 shootStartPoint1 = Vector3.zero;
    public Vector3 shootEndPoint1 = Vector3.zero;

    #region 动画
    private Vector3 gkonAnimatorMoveV = Vector3.zero;
    private Vector3 gkonAnimatorMoveV1 = Vector3.zero;
    private Vector3 gkonAnimatorMoveV2 = Vector3.zero;
    //动画根节点移动相关
    public override void OnAnimatorMove()
	{
        if (useRootMotionBySkill)
        {
            gkonAnimatorMoveV1 = animator.deltaPosition;
            gkonAnimatorMoveV2 = animator.deltaRotation.eulerAngles;
            // Root motion is flattened so skills move the keeper only across the ground; rotation
            // deltas are added per Euler axis.
            gkonAnimatorMoveV1.y = 0;
            this.transform.position += gkonAnimatorMoveV1;
            this.transform.rotation = Quaternion.Euler(
                transform.rotation.eulerAngles.x + gkonAnimatorMoveV2.x,
                transform.rotation.eulerAngles.y + gkonAnimatorMoveV2.y,
                transform.rotation.eulerAngles.z + gkonAnimatorMoveV2.z
            );
        }
        else if (CoreGameManager.current.matchState == MatchState.PreStart)
        {
            gkonAnimatorMoveV.x = animator.GetFloat("LateralAmount");
            gkonAnimatorMoveV.y = 0;
            gkonAnimatorMoveV.z = animator.GetFloat("ForwardAmount");

            // TransformPoint followed by subtracting the position turns the local lateral and
            // forward amounts into a world-space displacement, which is then used directly as
            // velocity.
            gkonAnimatorMoveV = this.transform.TransformPoint(gkonAnimatorMoveV);
            gkonAnimatorMoveV -= this.transform.position;
            if(float.IsNaN(gkonAnimatorMoveV.x))
            {
                gkonAnimatorMoveV = animator.deltaPosition;
                float x = gkonAnimatorMoveV.x * 60f;
                // limit velocity
                float z = gkonAnimatorMoveV.z * 60f;
                // Each horizontal component is clamped to ±6 while keeping its sign; for example,
                // deltaPosition x 0.2 becomes 12, then 6. A zero x makes x / |x| NaN, and the next
                // check then replaces the vector with the raw deltaPosition.
                var velocityDirX = x / Mathf.Abs(x);
                x = Mathf.Min(Mathf.Abs(x), 6f);
                var velocityDirZ = z / Mathf.Abs(z);
                z = Mathf.Min(Mathf.Abs(z), 6f);
                x *= velocityDirX;
                z *= velocityDirZ;
                gkonAnimatorMoveV.x = x;
                gkonAnimatorMoveV.z = z;
            }
            if(float.IsNaN(gkonAnimatorMoveV.x))
            {
                gkonAnimatorMoveV = animator.deltaPosition;
            }
            gkonAnimatorMoveV.y = 0;
            GetComponent<Rigidbody>().velocity = gkonAnimatorMoveV;
        }
        else if (!GetComponent<Rigidbody>().isKinematic && onGround && GM.current.deltaTime > 0f)
		{
            float speedFactor = 1f;
            if (isEnterState("RunHolding"))
            {
                speedFactor = 1.25f;
            }
            // Dividing the frame's root displacement by deltaTime turns it into a velocity; the
            // deltaTime > 0 condition above keeps this from dividing by zero. RunHolding raises
            // the speed by a quarter.
            gkonAnimatorMoveV = animator.deltaPosition * speedFactor * CoreGameManager.current.moveSpeedMultiplier / GM.current.deltaTime;
            if(float.IsNaN(gkonAnimatorMoveV.x))
            {
                gkonAnimatorMoveV = animator.deltaPosition;
                float x = gkonAnimatorMoveV.x * 60f;
                // limit velocity
                float z = gkonAnimatorMoveV.z * 60f;
                var velocityDirX = x / Mathf.Abs(x);
                x = Mathf.Min(Mathf.Abs(x), 6f);
                var velocityDirZ = z / Mathf.Abs(z);
                z = Mathf.Min(Mathf.Abs(z), 6f);
                x *= velocityDirX;
                z *= velocityDirZ;
                gkonAnimatorMoveV.x = x;
                gkonAnimatorMoveV.z = z;
            }
            gkonAnimatorMoveV.y = 0;
            GetComponent<Rigidbody>().velocity = gkonAnimatorMoveV;
		}
	}

    private bool sidemoveAmountFlag_; // 是否移动算法标记
    public bool getSidemoveAmountFlag()
    {
        return sidemoveAmountFlag_;
    }

    /// <summary>
    /// Also copies the flag to the GKMoveBySelf animator bool, so animator transitions see the same
    /// value.
    /// </summary>
    public void setKeeperSideMoveAmountBool(bool currentValue)
    {
        sidemoveAmountFlag_ = currentValue;
        animator.SetBool("GKMoveBySelf", sidemoveAmountFlag_);
    }

    public bool savingBall = false;
	protected override void UpdateAnimator()
	{
		if (savingBall)
		{
			// While saving, root motion applies only when the keeper is grounded; in the air, the
			// jump parameter follows vertical velocity instead.
			animator.applyRootMotion = onGround;
            animator.SetFloat("ForwardAmount", forwardAmount);
			animator.SetFloat("LateralAmount", lateralAmount);
			animator.SetBool("OnGround", onGround);
			if (!onGround)
			{
				animator.SetFloat("JumpAmount", velocity.y);
			}
			if (onGround)
			{
                Transform frontFoot = this.currentFrontFoot();
                // Leg is 1 when the front foot is the right foot and -1 otherwise.
                animator.SetFloat("Leg", (!(frontFoot == rightFootTransform)) ? (-1f) : 1);
            }
            else
			{
				animator.SetFloat("JumpAmount", velocity.y);
			}
		}
		else
		{
			base.UpdateAnimator();
		}
	}

    public float getForwardAmount()
    {
        return animator.GetFloat("ForwardAmount");
    }

    public void setForwardAmount(float value)
    {
        animator.SetFloat("ForwardAmount", value);
    }

	public float getLateralAmount()
	{
		return animator.GetFloat("LateralAmount");
	}

	public void setLateralAmount(float value)
	{
		animator.SetFloat("LateralAmount", value);
	}
	#endregion
}
