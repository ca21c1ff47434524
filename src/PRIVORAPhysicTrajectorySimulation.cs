/*
 * Models a ball flight as constant horizontal velocity plus vertical motion under Physics.gravity,
 * keeping start, apex, target and ground points with their times. The factories CreateByVelocity,
 * CreateByPower, Create and Create2 do not allocate: each takes the trajectory held by
 * PRIVORACoreGameManager.current.football, stamps startTime with Time.time and overwrites its
 * fields. Any caller keeping a returned reference therefore sees it change on the next factory
 * call. GetPositionByTime and currentPosition then sample the stored flight, and setting enable to
 * false clears the manager's isPassedBall flag.
 */
using UnityEngine;
using System;

/// <summary>
/// 球轨迹模拟
/// </summary>
[System.Serializable]
public sealed class PRIVORAPhysicTrajectorySimulation
{
	public const float ground_zero_log_value = 0.01556234f;
	public Vector3 initVelocity;					// 初始速度
	public Vector3 initPosition; 					// 初始位置
	public Vector3 targetPosition; 					// 目标位置
	public Vector3 highPoint; 						// 最高点
	public Vector3 finalGroundPoint;				// 最终落点
	/// <summary>
	/// durationToTarget is the time at which the ball reaches the target height, while
	/// totalDuration is the time to reach y = 0 and bounds sampling.
	/// </summary>
	public float durationToTarget;					// 到达目标时间
	public float totalDuration;						// 球运动总时长 
	public float startTime;							// 开始时间

	public bool enable_;

	/// <summary>
	/// Seconds from start to the apex; GetPositionByTime measures its parabola from this time, so
	/// it must match highPoint.
	/// </summary>
	public float timeToHighestPoint;

	/// <summary>
	/// Fall time from the apex down to the target height, written by the factories and used for
	/// durationToTarget.
	/// </summary>
	private float timeToTargetY;

	public override string ToString()
	{
		return string.Format("[PRIVORAPhysicTrajectorySimulation, initVelocity:{0}, initPosition:{1}, targetPosition:{2}, maxPosition:{3}, totalDuration:{4}]",
			initVelocity.ToString(),
			initPosition.ToString(),
			targetPosition.ToString(),
			highPoint.ToString(),
		    durationToTarget.ToString());
	}

	public float elapsedTime
	{
		get
		{
			// Seconds since the last factory call, since every factory sets startTime to
			// Time.time.
			return Time.time - startTime;
		}
	}

	public Vector3 currentPosition
	{
		get
		{
			// Because sampling clamps time, this stays at the end point once elapsedTime passes
			// totalDuration.
			return GetPositionByTime(elapsedTime);
		}
	}

	public bool enable
	{
		get
		{
			return enable_;
		}
		set
		{
			// Only an actual change acts; switching off clears isPassedBall, switching on leaves
			// it untouched.
			if (enable_ != value)
			{
				enable_ = value;
				if (enable_ == false)
					PRIVORACoreGameManager.current.isPassedBall = false; 
			}
		}
	}

	public Vector3 GetPositionByTime(float time)
	{
		// Times below 0 or above totalDuration are held at the ends of the flight.
		time = Mathf.Clamp(time, 0, totalDuration);
		Vector3 position = new Vector3();
		position.x = initPosition.x + initVelocity.x * time;
		position.z = initPosition.z + initVelocity.z * time;

		if (time == timeToHighestPoint )
		{
			position.y = highPoint.y;
		}
		else
		{
			// Height is the apex height minus the gravity drop for the time away from the apex;
			// with apex y 2, g.y -9.81 and 0.5 s from the apex, y = 2 - 0.25 * 4.905 = 0.774.
			position.y = highPoint.y - Mathf.Pow(time - timeToHighestPoint, 2) * Physics.gravity.y / -2;
		}
		return position;
	}
	public float GetTimeByPosition(Vector3 target)
	{
		// Time is taken from z travel alone; a zero initVelocity.z gives an infinite or NaN
		// result.
		return Mathf.Abs(((target.z - initPosition.z)) / (initVelocity.z));
	}

	public PRIVORAPhysicTrajectoryPoint GetFallPointByYPos(float yPos)
	{
		// Capping at apex height keeps the square root real; the result is the falling crossing,
		// e.g. apex y 2 to y 0 with g 9.81 adds sqrt(4 / 9.81) = 0.639 s to timeToHighestPoint.
		yPos = Mathf.Min(highPoint.y, yPos);
		PRIVORAPhysicTrajectoryPoint trajectory = new PRIVORAPhysicTrajectoryPoint();
		trajectory.duration = Mathf.Sqrt((highPoint.y - yPos) * -2 / Physics.gravity.y) + timeToHighestPoint;
		Vector3 fallPos = new Vector3();
		fallPos.y = yPos;
		fallPos.x = initPosition.x + initVelocity.x * trajectory.duration;
		fallPos.z = initPosition.z + initVelocity.z * trajectory.duration;
		trajectory.point = fallPos;
		return trajectory;
	}

	public PRIVORAPhysicTrajectoryPoint GetFallPointByLine(Vector3 pointA0, Vector3 pointA1)
	{ 

		return null;
	}

	public float GetDurationTimeByHeight(float targetHeight)
	{
		float maxHeight = highPoint.y;
		// Above the apex only the rise time from the start height is returned. Below it the time is
		// rise plus fall to that height.
		if (targetHeight > maxHeight)
		{
			targetHeight = maxHeight;
			return timeToHighestPoint;
		}

		// For example, apex 2 and target 0.5 with g 9.81 give timeToHighestPoint plus sqrt(3 /
		// 9.81) = 0.553 s.
		float tmp0 = timeToHighestPoint;
		float tmp1 = Mathf.Sqrt(-2 * (maxHeight - targetHeight) / Physics.gravity.y);
		return tmp0 + tmp1;
	}


	// 通过初始位置 和初始速度 创建球轨迹
	public static PRIVORAPhysicTrajectorySimulation CreateByVelocity(Vector3 initPos, Vector3 initVel)
	{
		// The returned object is the football's shared trajectory, not a new one.
		PRIVORAPhysicTrajectorySimulation simulation = PRIVORACoreGameManager.current.football.trajectory;
		simulation.startTime = Time.time;
		simulation.initVelocity = initVel;
		simulation.initPosition = initPos;
		Vector3 targetPos = new Vector3();
		targetPos.y = 0;

		// Apex height is v.y squared over 2g plus the start height; v.y 5 and start y 0.5 give 25
		// / 19.62 + 0.5 = 1.774.
		float tmpHighPointY = Mathf.Pow(initVel.y, 2) / (-2f * Physics.gravity.y) + initPos.y;
		
		// With the same numbers the rise takes sqrt(2 * 1.274 / 9.81) = 0.51 s, which equals 5 /
		// 9.81.
		simulation.timeToHighestPoint = Mathf.Sqrt((-2 * (tmpHighPointY - initPos.y)) / Physics.gravity.y);
		// The target height is 0, so the fall runs to the ground: sqrt(2 * 1.774 / 9.81) = 0.601
		// s, giving 1.11 s for both durations.
		simulation.timeToTargetY = Mathf.Sqrt((-2 * (tmpHighPointY - targetPos.y)) / Physics.gravity.y);
		
		float tmpTimeToHighPointY = simulation.timeToTargetY;
		simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
		simulation.totalDuration = simulation.timeToHighestPoint + tmpTimeToHighPointY; 

		
		// Landing x and z are measured from initPos, like the apex point below.
		targetPos.x = initPos.x + initVel.x * simulation.durationToTarget;
		targetPos.z = initPos.z + initVel.z * simulation.durationToTarget;


		Vector3 highPoint = new Vector3();
		highPoint.y = tmpHighPointY;
		highPoint.x = initPos.x + initVel.x * simulation.timeToHighestPoint ;
		highPoint.z = initPos.z + initVel.z * simulation.timeToHighestPoint ;

		simulation.targetPosition = targetPos;
		simulation.highPoint = highPoint;
		// Here the target and the final ground point are the same landing point.
		simulation.finalGroundPoint = targetPos;
		return simulation;
	}


	public static PRIVORAPhysicTrajectorySimulation CreateByPower(Vector3 initPos,Vector3 targetPos,float shootPower = 1.0f){
		PRIVORAPhysicTrajectorySimulation simulation = PRIVORACoreGameManager.current.football.trajectory;
		simulation.startTime = Time.time;
		Vector3 velocity = Vector3.zero;
		Vector3 highpoint = Vector3.zero;
		Vector3 finalGroundPos = Vector3.zero;
		Vector3 begPoint = initPos;
		Vector3 endPoint = targetPos;
		begPoint.y = 0f;
		endPoint.y = 0f;
		// Distance is measured on the ground plane; height difference is handled separately
		// through h.
		float dis = Vector3.Distance(begPoint, endPoint);
		float power = shootPower;
		float h = targetPos.y - initPos.y;
		float g = -Physics.gravity.y;
		// Speed power reaching horizontal dis and height h needs flight time T with (g²/4)T⁴ + (gh
		// - power²)T² + (h² + dis²) = 0; delta is the discriminant of that quadratic in T², and a
		// negative value means the speed cannot reach the target, which sends control to the
		// rolling branch.
		float delta = (g*h - power*power)*(g*h - power*power) - g*g*(h*h + dis*dis);
		if(delta >= 0f){
			float t0 = -(g*h - power*power) - Mathf.Sqrt(delta);
			// t1 and t2 are the two roots for the squared flight time, so tk1 and tk2 are the
			// shorter and longer flight times; t0 is the numerator of the smaller root and picks
			// the shorter time when positive.
			float t1 = (-(g*h - power*power) - Mathf.Sqrt(delta))/((g*g/2f));
			float t2 = (-(g*h - power*power) + Mathf.Sqrt(delta))/((g*g/2f));
			t1 = Mathf.Max(t1, 0f);
			t2 = Mathf.Max(t2, 0f);
			float tk1 = Mathf.Sqrt(t1);
			float tk2 = Mathf.Sqrt(t2);
			float tk = 0;
			if(tk1 > 0f && tk2 > 0f){
				// tk is the horizontal speed; e.g. power 15, dis 10, h 0, g 9.81 give delta 41001,
				// t1 0.468, tk1 0.684 s and tk 14.62.
				tk = t0 > 0f ? dis/tk1 : dis/tk2;
			}
			// vx is the speed left for the vertical part; in that example sqrt(225 - 213.7) =
			// 3.36, giving an apex 3.36² / 19.62 = 0.57 above the start.
			float vx = Mathf.Sqrt(power*power - tk*tk);
			float high = ((vx/g)*(vx/g))*g/2f + initPos.y;
			high = high >= targetPos.y ? high : targetPos.y;
			// The apex is raised to at least the target height, the start height and 0, so every
			// square root below is taken of a value that is not negative.
			high = high >= initPos.y ? high : initPos.y;
			high = Mathf.Max(high, 0);
			velocity.y = Mathf.Sqrt(2f*g*(high - initPos.y));

			simulation.timeToHighestPoint = Mathf.Sqrt((2*(high - initPos.y)) / g);
			simulation.timeToTargetY = Mathf.Sqrt((2*(high - targetPos.y)) / g);

			// Fall time from the apex to y = 0, so totalDuration covers the whole flight to the
			// ground.
			float tmpTimeToHighPointY = Mathf.Sqrt((2*high)/g);
			simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
			// When the chosen flight time is shorter than the rise, the target is met on the way
			// up, at rise time minus the fall time from apex to target height.
			if((t0 > 0 ? tk1 : tk2) < simulation.timeToHighestPoint){
				simulation.durationToTarget = simulation.timeToHighestPoint - simulation.timeToTargetY;
			}
			simulation.totalDuration = simulation.timeToHighestPoint + tmpTimeToHighPointY; 
			Vector3 toward = endPoint -  begPoint;
			float dis2 = toward.magnitude;
			Vector3 normal = toward.normalized;
			float speed = 0f;
			if(simulation.durationToTarget > 0f){
				// Horizontal speed is recomputed from durationToTarget rather than taken from tk;
				// in the example rise and fall are 0.342 s each, so 10 / 0.684 = 14.62 again.
				speed = dis2/simulation.durationToTarget;
			}
			velocity.x = speed*normal.x;
			velocity.z = speed*normal.z;
			highpoint.y = high;
			highpoint.x = initPos.x + velocity.x * simulation.timeToHighestPoint ;
			highpoint.z = initPos.z + velocity.z * simulation.timeToHighestPoint ;
			finalGroundPos.y = 0f;
			finalGroundPos.x = initPos.x + velocity.x * simulation.totalDuration ;
			finalGroundPos.z = initPos.z + velocity.z * simulation.totalDuration ;
			simulation.initPosition = initPos;
			simulation.targetPosition = targetPos;
			simulation.initVelocity = velocity;
			simulation.highPoint = highpoint;
			simulation.finalGroundPoint = finalGroundPos;
		}
		else{
			// Start and end were flattened to y 0, so this is a ground-plane vector and the high
			// point below also has y 0.
			velocity = endPoint - begPoint;
			simulation.highPoint = endPoint + velocity * 0.1f;
			float delay = 1.0f;
			float distance = velocity.magnitude;
			// Distances of exactly 10, 15 or 30, and any of 35 or more, fall to the final else,
			// which also replaces the distance with 20.
			if(distance < 10f){
				delay = 2.5f;
			}
			else if(distance < 15f && distance > 10f){
				delay = 2.2f;
			}
			else if(distance < 30f && distance > 15f){
				delay = 2.0f;
			}
			else if( distance < 35f && distance > 30f ){
				delay = 1.9f;
			}
			else{
				delay = 2f;
				distance = 20f;
			}
			PRIVORAFootball balla =  PRIVORACoreGameManager.current.football;

			// Horizontal speed is delay times distance, so a 12 unit roll moves at 2.2 * 12 = 26.4
			// and durationToTarget is about 12 / 26.4 = 0.45 s; the final else always gives 40 and
			// about 0.5 s.
			velocity = velocity.normalized*delay*distance;
			//地面滚球补充Y轴分量方法,达到模拟正常落地弹跳效果
			velocity.y = balla.realRadius ;
			simulation.initVelocity = velocity;
			simulation.durationToTarget = 0;
			if (simulation.initVelocity.magnitude > 0)
			{
				simulation.durationToTarget = distance / simulation.initVelocity.magnitude;
			}
			simulation.totalDuration = simulation.durationToTarget;
			// The roll branch starts from this call's positions with no rise time.
			simulation.initPosition = initPos;
			simulation.targetPosition = targetPos;
			simulation.timeToHighestPoint = 0f;
			// The ground point lies one full velocity vector beyond the target.
			simulation.finalGroundPoint = targetPos + velocity;
			
		}

		return simulation;
	}



	public static PRIVORAPhysicTrajectorySimulation Create(Vector3 initPos, Vector3 targetPos, float maxHeightOffset = 0.6f)
	{
		PRIVORAPhysicTrajectorySimulation simulation = PRIVORACoreGameManager.current.football.trajectory;
		simulation.startTime = Time.time;
		Vector3 velocity = new Vector3();
		//预测最高点
		float tmpHighPointY = (targetPos.y > initPos.y ? targetPos.y : initPos.y) + maxHeightOffset;
		
		velocity.y = Mathf.Sqrt(-2 * Physics.gravity.y * (tmpHighPointY - initPos.y));
		
		simulation.timeToHighestPoint = Mathf.Sqrt((-2 * (tmpHighPointY - initPos.y)) / Physics.gravity.y);
		// With those numbers the rise is sqrt(1.2 / 9.81) = 0.35 s and the fall to target sqrt(1.6
		// / 9.81) = 0.404 s, so a 6 unit ground distance gives horizontal speed 6 / 0.754 = 7.96.
		simulation.timeToTargetY = Mathf.Sqrt((-2 * (tmpHighPointY - targetPos.y)) / Physics.gravity.y);
		
		float tmpTimeToHighPointY = Mathf.Sqrt((-2 * (tmpHighPointY)) / Physics.gravity.y);
		simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
		simulation.totalDuration = simulation.timeToHighestPoint + tmpTimeToHighPointY; 
		
		//目标方向
		Vector3 toward = new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(initPos.x, 0, initPos.z);
		float dis = toward.magnitude;
		Vector3 normal = toward.normalized;
		
		float speed = dis / simulation.durationToTarget;
		velocity.x = speed * normal.x;
		velocity.z = speed * normal.z;
		
		Vector3 highPoint = new Vector3();
		highPoint.y = tmpHighPointY;
		highPoint.x = initPos.x + velocity.x * simulation.timeToHighestPoint ;
		highPoint.z = initPos.z + velocity.z * simulation.timeToHighestPoint ;
		
		
		Vector3 finalGroundPos = new Vector3();
		finalGroundPos.y = 0;
		finalGroundPos.x = initPos.x + velocity.x * simulation.totalDuration ;
		finalGroundPos.z = initPos.z + velocity.z * simulation.totalDuration ;
		simulation.initPosition = initPos;
		simulation.targetPosition = targetPos;
		// Only the stored initVelocity is scaled by 1.05; highPoint and finalGroundPoint were
		// computed from the unscaled velocity.
		simulation.initVelocity = velocity * 1.05f;
		simulation.highPoint = highPoint;
		simulation.finalGroundPoint = finalGroundPos;
		return simulation;
	}


	
	/// <summary>
	/// Computes the same arc as Create.
	/// </summary>
	public static PRIVORAPhysicTrajectorySimulation Create2(Vector3 initPos, Vector3 targetPos, float maxHeightOffset = 0.6f)
	{
		PRIVORAPhysicTrajectorySimulation simulation = PRIVORACoreGameManager.current.football.trajectory;
		simulation.startTime = Time.time;
		Vector3 velocity = new Vector3();
		//预测最高点
		float tmpHighPointY = (targetPos.y > initPos.y ? targetPos.y : initPos.y) + maxHeightOffset;
		
		velocity.y = Mathf.Sqrt(-2 * Physics.gravity.y * (tmpHighPointY - initPos.y));
		
		simulation.timeToHighestPoint = Mathf.Sqrt((-2 * (tmpHighPointY - initPos.y)) / Physics.gravity.y);
		simulation.timeToTargetY = Mathf.Sqrt((-2 * (tmpHighPointY - targetPos.y)) / Physics.gravity.y);
		
		float tmpTimeToHighPointY = Mathf.Sqrt((-2 * (tmpHighPointY)) / Physics.gravity.y);
		simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
		simulation.totalDuration = simulation.timeToHighestPoint + tmpTimeToHighPointY; 
		
		//目标方向
		Vector3 toward = new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(initPos.x, 0, initPos.z);
		float dis = toward.magnitude;
		Vector3 normal = toward.normalized;
		
		float speed = dis / simulation.durationToTarget;
		velocity.x = speed * normal.x;
		velocity.z = speed * normal.z;
		
		Vector3 highPoint = new Vector3();
		highPoint.y = tmpHighPointY;
		highPoint.x = initPos.x + velocity.x * simulation.timeToHighestPoint ;
		highPoint.z = initPos.z + velocity.z * simulation.timeToHighestPoint ;

		
		Vector3 finalGroundPos = new Vector3();
		finalGroundPos.y = 0;
		finalGroundPos.x = initPos.x + velocity.x * simulation.totalDuration ;
		finalGroundPos.z = initPos.z + velocity.z * simulation.totalDuration ;
		
		simulation.initPosition = initPos;
		simulation.targetPosition = targetPos;
		// Unlike Create the velocity is stored unscaled, so sampled x and z line up with highPoint
		// and finalGroundPoint.
		simulation.initVelocity = velocity;
		simulation.highPoint = highPoint;
		simulation.finalGroundPoint = finalGroundPos;
		return simulation;
	}

}
