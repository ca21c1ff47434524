/*
 * Goalkeeper variant of the player that chooses how animation becomes movement. OnAnimatorMove
 * either applies skill root motion straight to the transform, or before kick-off turns
 * ForwardAmount and LateralAmount into Rigidbody velocity, or otherwise converts the animator's
 * frame displacement into velocity. UpdateAnimator feeds save parameters while savingBall is set.
 * The getters and setters go straight to the animator, so it is the only store for those amounts.
 */
using UnityEngine;

public class PRIVORAGoalKeeper : PRIVORABaller {
	public Vector3 shootVelecity1 = Vector3.one;                         //射门时候的方向
	public Vector3 shootStartPoint1 = Vector3.zero;
	public Vector3 shootEndPoint1 = Vector3.zero;
	public PRIVORASaveType saveType1 = PRIVORASaveType.None;//守门员的扑球类型

	public PRIVORABaller lastShootBaller1;//最后一个射门的球员
	public bool isHeadShoot = false;

	/// <summary>
	/// Scratch vectors reused on each call: V for velocity, V1 for the skill position delta, V2 for
	/// its rotation delta in euler angles.
	/// </summary>
	Vector3 gkonAnimatorMoveV = Vector3.zero;
	Vector3 gkonAnimatorMoveV1 = Vector3.zero;
	Vector3 gkonAnimatorMoveV2 = Vector3.zero;

	private bool sidemoveAmountFlag_ = false;
    //守门员扑球判断
    public bool savingBall = false;

    public bool isInSelfPenaltyArea() {
		return team.isPenaltyArea(transform.position);
	}

	public bool isFallPointInGoalArea(Vector3 fallPointPosition) {
		return team.isInGoalArea(fallPointPosition);
	}

    public override void OnAnimatorMove()
    {
		if (useRootMotionBySkill) {

			//替换cancontrolgrouind的移动方法
			gkonAnimatorMoveV1 = animator.deltaPosition;
			gkonAnimatorMoveV2 = animator.deltaRotation.eulerAngles;

			// Vertical root motion is dropped, so skill animations move the keeper only across the
			// ground.
			gkonAnimatorMoveV1.y = 0;

			transform.position += gkonAnimatorMoveV1;

			transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x + gkonAnimatorMoveV2.x,
													transform.rotation.eulerAngles.y + gkonAnimatorMoveV2.y,
													transform.rotation.eulerAngles.z + gkonAnimatorMoveV2.z);
        } else {
            //1.根据不同状态执行Animator root motion
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart)
            {
                //开球比赛进行时，运动
                gkonAnimatorMoveV.x = animator.GetFloat("LateralAmount");
				gkonAnimatorMoveV.y = 0;
				gkonAnimatorMoveV.z = animator.GetFloat("ForwardAmount");

                // TransformPoint minus position turns the local (lateral, 0, forward) amounts into
                // a world vector, scale included, and that vector is used as the velocity itself.
                gkonAnimatorMoveV = transform.TransformPoint(gkonAnimatorMoveV);
                gkonAnimatorMoveV -= transform.position;
                if (float.IsNaN(gkonAnimatorMoveV.x))
                {
                    //animator.deltaPosition求出来实际移动距离
                    gkonAnimatorMoveV = animator.deltaPosition;
                    // Fallback reads deltaPosition as one 60 fps frame and caps each axis at 6
                    // while keeping its sign: a delta x of 0.2 gives 12, capped to 6. A zero axis
                    // makes the sign division NaN, which the next check catches by using the raw
                    // delta.
                    float vx = gkonAnimatorMoveV.x * 60;
                    float vz = gkonAnimatorMoveV.z * 60;
                    float ix = vx / Mathf.Abs(vx);
                    vx = Mathf.Min(Mathf.Abs(vx), 6);
                    float iz = vz / Mathf.Abs(vz);
                    vz = Mathf.Min(Mathf.Abs(vz), 6);
                    vx *= ix;
                    vz *= iz;
                    gkonAnimatorMoveV.x = vx;
                    gkonAnimatorMoveV.z = vz;
                }

				if (float.IsNaN(gkonAnimatorMoveV.x)) {
					gkonAnimatorMoveV = animator.deltaPosition;
				}

				gkonAnimatorMoveV.y = 0;
                GetComponent<Rigidbody>().velocity = gkonAnimatorMoveV;
            }
            else
            {
                //界外球开球前不可移动
                if (GetComponent<Rigidbody>().isKinematic == false && onGround && CMM.current.deltaTime > 0)
                {
                    // Velocity is only set while non-kinematic, grounded and with a positive
                    // deltaTime, which also keeps the division below away from zero.
                    float speedMulti = 1;
                    if (isEnterState("RunHolding"))
                    {
                        speedMulti = 1.25f;
                    }

                    // A 0.05 delta over 0.02 s gives 2.5, or 3.125 in RunHolding, before the
                    // game's move-speed multiplier.
                    gkonAnimatorMoveV = animator.deltaPosition * speedMulti * PRIVORACoreGameManager.current.moveSpeedMultiplier / CMM.current.deltaTime;

                    if (float.IsNaN(gkonAnimatorMoveV.x))
                    {
                        gkonAnimatorMoveV = animator.deltaPosition;
                        float vx = gkonAnimatorMoveV.x * 60;
                        float vz = gkonAnimatorMoveV.z * 60;
                        float ix = vx / Mathf.Abs(vx);
                        vx = Mathf.Min(Mathf.Abs(vx), 6);
                        float iz = vz / Mathf.Abs(vz);
                        vz = Mathf.Min(Mathf.Abs(vz), 6);
                        vx *= ix;
                        vz *= iz;
                        gkonAnimatorMoveV.x = vx;
                        gkonAnimatorMoveV.z = vz;
                    }

                    gkonAnimatorMoveV.y = 0;
                    GetComponent<Rigidbody>().velocity = gkonAnimatorMoveV;
                }
            }
        }
    }

	public bool getSidemoveAmountFlag(){
		return sidemoveAmountFlag_;
	}

	public void setKeeperSideMoveAmountBool(bool currentValue){
		// Mirrored into the animator's GKMoveBySelf bool so the state machine reads the same
		// value.
		sidemoveAmountFlag_ = currentValue;
		//GKMoveBySelf  true  时候是  锁定速滑动场
		animator.SetBool ("GKMoveBySelf", sidemoveAmountFlag_);
	}

    protected override void UpdateAnimator()
    {
        if (savingBall)
        {
            //由物理引擎处理地面碰撞
            animator.applyRootMotion = onGround;
            animator.SetFloat("ForwardAmount", forwardAmount);
            animator.SetFloat("LateralAmount", lateralAmount);
            animator.SetBool("OnGround", onGround);
            if (!onGround)
                animator.SetFloat("JumpAmount", velocity.y);

            if (onGround)
            {
                //跳跃前，根据身体朝向，选择合适的跳跃起脚，为了实现后向脚跳跃
                Transform frontFoot = currentFrontFoot();
                // Leg is 1 when the right foot is in front and −1 otherwise, and is chosen only
                // while grounded.
                animator.SetFloat("Leg", frontFoot == rightFootTransform ? 1f : -1f);
            }
            else
            { animator.SetFloat("JumpAmount", velocity.y); }
        }
        else
        {
            base.UpdateAnimator();
        }
    }

	public float getForwardAmount(){
		return animator.GetFloat ("ForwardAmount");
	}
	public void setForwardAmount(float value){
		animator.SetFloat ("ForwardAmount", value);
	}

	public float getLateralAmount(){
		return animator.GetFloat ("LateralAmount");
	}
	public void setLateralAmount(float value){
		animator.SetFloat ("LateralAmount", value);
	}
}
