/*
 * Computes a ball flight under Physics.gravity, with constant horizontal velocity and a parabolic
 * height, and stores it in this object's fields. The static factories CreateByVelocity,
 * CreateByPower, Create and Create2 do not allocate. Each one fetches the trajectory object held
 * by CoreGameManager.current.football, overwrites its fields in place and sets startTime to
 * Time.time, so building a new flight replaces the old one for everyone holding that reference.
 * The query methods read only the stored fields, so they describe whichever factory ran last:
 * GetPositionByTime evaluates the curve around highPoint and timeToHighestPoint, and the other
 * helpers solve it for a height, a line or a z coordinate.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class CCPhysicTrajectorySimulation
{
    /// <summary>
    /// 无限趋近于0时的值
    /// </summary>
    public const float ground_zero_log_value = 0.01556234f;
    /// <summary>
    ///     初始速度
    /// </summary>
    public Vector3 initVelocity = Vector3.zero;

    /// <summary>
    ///     初始位置
    /// </summary>
    public Vector3 initPosition = Vector3.zero;

    /// <summary>
    ///     目标位置
    /// </summary>
    public Vector3 targetPosition = Vector3.zero;

    /// <summary>
    ///     最高位置
    /// </summary>
    public Vector3 highPoint = Vector3.zero;

    /// <summary>
    /// 最终着地点
    /// </summary>
    public Vector3 finalGroundPoint = Vector3.zero;

    /// <summary>
    ///     目标持续时间
    /// </summary>
    public float durationToTarget = 0;

    /// <summary>
    ///  总持续时间
    /// </summary>
    public float totalDuration = 0;

    /// <summary>
    /// Game time in seconds of the last factory call; elapsedTime and currentPosition are measured
    /// from it.
    /// </summary>
    public float startTime = 0;

    /// <summary>
    /// Backing field of enable; writing it directly skips the isPassedBall reset done by the
    /// setter.
    /// </summary>
    public bool enable_;

    /// <summary>
    /// 最高点时长
    /// </summary>
    public float timeToHighestPoint = 0;

    /// <summary>
    /// Fall time from the peak down to the target height, used only by the factories to build
    /// durationToTarget; CreateByPower's fallback branch leaves it unchanged.
    /// </summary>
    private float timeToTargetY = 0;

    public override string ToString()
    {
        return
            string.Format("[CCPhysicTrajectorySimulation, initVelocity:{0}, initPosition:{1}, targetPosition:{2}, maxPosition:{3}, totalDuration:{4}]",
                          initVelocity.ToString(),
                          initPosition.ToString(),
                          targetPosition.ToString(),
                          highPoint.ToString(),
                          durationToTarget.ToString());
    }

    /// <summary>
    /// currentPosition passes this to GetPositionByTime, so the position follows Time.time with no
    /// per-frame update.
    /// </summary>
    public float elapsedTime { get { return Time.time - startTime; } }

    public Vector3 currentPosition { get { return GetPositionByTime(elapsedTime); } }

    public bool enable
    {
        get { return enable_; }
        set
        {
            // Only a real change counts, so setting the same value again has no side effect;
            // switching off clears the isPassedBall flag on CoreGameManager.current.
            if (enable_ != value)
            {
                enable_ = value;

                if (!enable_)
                {
                    CoreGameManager.current.isPassedBall = false;
                }
            }
        }
    }

    /// <summary>
    ///     根据时间获取位置
    /// </summary>
    /// <param name="time"> 时间 </param>
    public Vector3 GetPositionByTime(float time)
    {
        // Clamping keeps samples on the flight: negative times give the launch point and times
        // past totalDuration hold the end of the curve.
        time = Mathf.Clamp(time, 0, totalDuration);
        var result = new Vector3();

        result.x = initPosition.x + initVelocity.x * time;
        result.z = initPosition.z + initVelocity.z * time;
        if (time == timeToHighestPoint)
        {
            result.y = highPoint.y;
        }
        else
        {
            // Vertex form y = highPoint.y + gravity.y / 2 * (t - timeToHighestPoint)², which is
            // lower on both sides of the peak because gravity.y is negative. For example, with
            // gravity.y = -9.81 and a peak of 0.6 at 0.35 s, t = 0.7 gives 0.6 - 4.905 * 0.1225 ≈
            // 0.
            result.y = highPoint.y - Mathf.Pow(time - timeToHighestPoint, 2) * Physics.gravity.y / -2.0f;
        }
        return result;
    }

    /// <summary>
    ///     根据位置获取时间
    /// </summary>
    public float GetTimeByPosition(Vector3 target)
    {
        // Uses only the z distance over the z speed and ignores x and y; if initVelocity.z is
        // zero, the float division gives infinity or NaN rather than throwing.
        return Mathf.Abs((target.z - initPosition.z) / initVelocity.z);
    }

    /// <summary>
    ///     高度:highPoint.y - yPos
    /// </summary>
    public CCPhysicTrajectoryPoint GetFallPointByYPos(float yPos)
    {
        // Heights above the peak are pulled down to it, which keeps the square root below from
        // getting a negative argument.
        yPos = Mathf.Min(highPoint.y, yPos);
        var trajectoryPoint = new CCPhysicTrajectoryPoint();
        // Adds the fall time from the peak to yPos onto the rise time, so the point always lies on
        // the descending half of the arc. For example, with gravity.y = -9.81, a peak of 1.5 and
        // yPos 0.275, sqrt(1.225 * 2 / 9.81) ≈ 0.5 s after the peak.
        trajectoryPoint.duration = Mathf.Sqrt((highPoint.y - yPos) * -2 / Physics.gravity.y) + timeToHighestPoint;
        var point = new Vector3();
        point.y = yPos;
        point.x = initPosition.x + initVelocity.x * trajectoryPoint.duration;
        point.z = initPosition.z + initVelocity.z * trajectoryPoint.duration;
        trajectoryPoint.point = point;
        return trajectoryPoint;
    }

    /// <summary>
    ///     获取下落线上的点
    /// </summary>
    /// <param name="pointA0">线上的点0</param>
    /// <param name="pointA1">线上的点1</param>
    public CCPhysicTrajectoryPoint GetFallPointByLine(Vector3 pointA0, Vector3 pointA1)
    {
        Vector3 intersection;

        // Intersects, in the xz plane, the line of flight through initPosition with the line
        // through pointA0 and pointA1; if CCMath3D reports no intersection, the method returns
        // null.
        if (CCMath3D.LineIntersection3DPointXZ(initPosition, initPosition + initVelocity, pointA0, pointA1, out intersection))
        {
            var startPoint = initPosition;
            startPoint.y = 0;
            // The launch point and velocity are flattened, so the time is horizontal distance
            // divided by horizontal speed, and the height comes from sampling the curve at that
            // time.
            float distance = Vector3.Distance(intersection, startPoint);
            var startVelocity = initVelocity;
            startVelocity.y = 0;
            float velocity = startVelocity.magnitude;
            float duration = distance / velocity;
            return new CCPhysicTrajectoryPoint { duration = duration, point = GetPositionByTime(duration) };
        }
        return null;
    }

    /// <summary>
    /// Measures from the launch at initPosition.y; a target above the peak returns the rise time
    /// to the peak.
    /// </summary>
    public float GetDurationTimeByHeight(float targetHeight)
    {
        float maxHeight = highPoint.y;
        if (targetHeight > maxHeight)
        {
            targetHeight = maxHeight;
            return timeToHighestPoint;
        }

        float upDurationTime = timeToHighestPoint;
        // Time to fall from the peak down to targetHeight, so a height below the peak is matched
        // only on the descending side.
        float downDurationTime = Mathf.Sqrt(-2 * (maxHeight - targetHeight) / Physics.gravity.y);
        return upDurationTime + downDurationTime;
    }

    /// <summary>
    /// 通过速度创建
    /// </summary>
    public static CCPhysicTrajectorySimulation CreateByVelocity(Vector3 initPos, Vector3 initVel)
    {
        // Reuses the football's trajectory object; the previous flight's values are overwritten in
        // place.
        var simulation = CoreGameManager.current.football.trajectory;
        simulation.startTime = Time.time;
        simulation.initVelocity = initVel;
        simulation.initPosition = initPos;
        var targetPoint = Vector3.zero;
        targetPoint.y = 0;
        // Peak height is vy² / (2g) above the launch point; for example, initVel.y = 5 with
        // gravity.y = -9.81 gives 25 / 19.62 ≈ 1.27 above initPos.y.
        float maxY = Mathf.Pow(initVel.y, 2) / (-2 * Physics.gravity.y) + initPos.y;
        // Rise time for that drop: sqrt(2.55 / 9.81) ≈ 0.51 s, which equals vy / g.
        simulation.timeToHighestPoint = Mathf.Sqrt(-2 * (maxY - initPos.y) / Physics.gravity.y);
        // The target height here is ground level y = 0, so this is the fall from the peak to the
        // ground.
        simulation.timeToTargetY = Mathf.Sqrt(-2 * (maxY - targetPoint.y) / Physics.gravity.y);

        float time = simulation.timeToTargetY;
        // Landing is at ground level, so durationToTarget equals totalDuration and targetPosition
        // equals finalGroundPoint.
        simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
        simulation.totalDuration = simulation.timeToHighestPoint + time;
        // Landing x/z are measured from initPos, like highPoint below.
        targetPoint.x = initPos.x + initVel.x * simulation.durationToTarget;
        targetPoint.z = initPos.z + initVel.z * simulation.durationToTarget;
        var maxPoint = Vector3.zero;
        maxPoint.y = maxY;
        maxPoint.x = initPos.x + initVel.x * simulation.timeToHighestPoint;
        maxPoint.z = initPos.z + initVel.z * simulation.timeToHighestPoint;
        simulation.targetPosition = targetPoint;
        simulation.highPoint = maxPoint;
        simulation.finalGroundPoint = targetPoint;
        return simulation;
    }

    /// <summary>
    /// 通过射门力量创建
    /// </summary>
    /// <param name="initPos">起始位置</param>
    /// <param name="targetPos">目标位置</param>
    /// <param name="shootPower">射门力量0~100</param>
    public static CCPhysicTrajectorySimulation CreateByPower(Vector3 initPos, Vector3 targetPos, float shootPower = 1f)
    {
        // Like the other factories, this overwrites the football's shared trajectory instead of
        // allocating a new one.
        var simulation = CoreGameManager.current.football.trajectory;
        {
            simulation.startTime = Time.time;
            var v0 = Vector3.zero;
            var maxPoint = Vector3.zero;
            var finalGroundPoint = Vector3.zero;

            {
                var xzInitPos = initPos;
                var xzTargetPos = targetPos;
                xzInitPos.y = 0;
                xzTargetPos.y = 0;
                float distance = Vector3.Distance(xzInitPos, xzTargetPos); //目标射点距离（直射飞行的距离）             
                // shootPower is used directly as the launch speed u.
                float u = shootPower; // 速度
                float yDis = targetPos.y - initPos.y;//高度差
                var gravity = -Physics.gravity.y;
                // Discriminant of g²T⁴/4 - (u² - g·h)T² + (d² + h²) = 0, the flight time T for
                // speed u to cover horizontal distance d and height difference h, solved as a
                // quadratic in T². A negative value means speed u cannot reach the target, and the
                // else branch runs.
                float calculateRoot = (gravity * yDis - u * u) * (gravity * yDis - u * u) - gravity * gravity * (yDis * yDis + distance * distance);
                if (calculateRoot >= 0)
                {
                    // Numerator of the smaller T² root; its sign decides which of the two flight
                    // times is used below.
                    float timeToMaxPoint = -(gravity * yDis - u * u) - Mathf.Sqrt(calculateRoot);
                    float time1 = (-(gravity * yDis - u * u) - Mathf.Sqrt(calculateRoot)) / (0.5f * gravity * gravity);
                    float time2 = (-(gravity * yDis - u * u) + Mathf.Sqrt(calculateRoot)) / (0.5f * gravity * gravity);
                    // time1 and time2 are the two T² roots; clamping them at zero keeps the square
                    // roots that follow from returning NaN.
                    time1 = Mathf.Max(time1, 0);
                    time2 = Mathf.Max(time2, 0);
                    // The square roots give the low-arc and high-arc flight times to the target.
                    float timeSq1 = Mathf.Sqrt(time1);
                    float timeSq2 = Mathf.Sqrt(time2);
                    float timeToMax = 0;
                    if (timeSq1 > 0 && timeSq2 > 0)
                    {
                        // Despite its name, this is the horizontal speed d / T, and it stays zero
                        // unless both flight times are positive. For example, with g = 9.81, u =
                        // 10, d = 5 and h = 0, the T² roots are ≈ 0.267 and 3.889, the low arc T ≈
                        // 0.517 s is chosen, this value is ≈ 9.67, vy ≈ 2.55 and the peak is ≈
                        // 0.33 above the launch.
                        timeToMax = timeToMaxPoint > 0 ? distance / timeSq1 : distance / timeSq2;
                    }
                    // Vertical launch speed from u² = vh² + vy².
                    float vy = Mathf.Sqrt(u * u - timeToMax * timeToMax);
                    float height = vy / gravity * (vy / gravity) * gravity / 2 + initPos.y;
                    // The peak is kept at least as high as the target, the launch point and ground
                    // level, so the height differences under the square roots below are not
                    // negative.
                    height = height >= targetPos.y ? height : targetPos.y;
                    height = height >= initPos.y ? height : initPos.y;
                    height = Mathf.Max(height, 0);//修改射门反向时的抛物线
                    // Recomputed from the adjusted peak, so it can differ from vy when a clamp
                    // raised the height.
                    v0.y = Mathf.Sqrt(2 * gravity * (height - initPos.y));

                    simulation.timeToHighestPoint = Mathf.Sqrt(2 * (height - initPos.y) / gravity);
                    simulation.timeToTargetY = Mathf.Sqrt(2 * (height - targetPos.y) / gravity);
                    // Fall time from the peak to ground level, used for totalDuration.
                    float time = Mathf.Sqrt(2 * height / gravity);
                    simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;

                    // If the chosen flight time is shorter than the rise to the peak, the target
                    // is reached while still climbing, so the time to it is the rise time minus
                    // the fall from the peak back to the target height.
                    if ((timeToMaxPoint > 0 ? timeSq1 : timeSq2) < simulation.timeToHighestPoint)
                    {
                        simulation.durationToTarget = simulation.timeToHighestPoint - simulation.timeToTargetY;
                    }

                    simulation.totalDuration = simulation.timeToHighestPoint + time;
                    var targetDir = xzTargetPos - xzInitPos;
                    float dis = targetDir.magnitude;
                    Vector3 dir = targetDir.normalized;
                    float vDis = 0;
                    // Spreads the flat distance over durationToTarget; a zero duration leaves the
                    // horizontal velocity at zero.
                    if (simulation.durationToTarget > 0)
                    {
                        vDis = dis / simulation.durationToTarget;
                    }
                    v0.x = vDis * dir.x;
                    v0.z = vDis * dir.z;
                    maxPoint.y = height;
                    maxPoint.x = initPos.x + v0.x * simulation.timeToHighestPoint;
                    maxPoint.z = initPos.z + v0.z * simulation.timeToHighestPoint;
                    finalGroundPoint.y = 0;
                    finalGroundPoint.x = initPos.x + v0.x * simulation.totalDuration;
                    finalGroundPoint.z = initPos.z + v0.z * simulation.totalDuration;

                    simulation.initPosition = initPos;
                    simulation.targetPosition = targetPos;
                    simulation.initVelocity = v0 ;
                    simulation.highPoint = maxPoint;
                    simulation.finalGroundPoint = finalGroundPoint;
                }
                else
                {
                    // Handles a target out of reach at speed u with a flat shot along the
                    // horizontal direction, whose speed depends on the distance rather than on
                    // shootPower; highPoint.y ends up zero because both operands are flat.
                    v0 = xzTargetPos - xzInitPos;
                    simulation.highPoint = xzTargetPos + v0 * 0.1f;
                    float shootPowerAdd = 1;
                    float distanceMagnitude = v0.magnitude;
                    // Picks a multiplier by flat distance. The exact values 10, 15, 30 and 35, and
                    // anything at or above 35, fall to the last case, which also resets the
                    // distance to 20.
                    if (distanceMagnitude < 10)
                        shootPowerAdd = 2.5f;
                    else if (distanceMagnitude > 10 && distanceMagnitude < 15)
                        shootPowerAdd = 2.2f;
                    else if (distanceMagnitude > 15 && distanceMagnitude < 30)
                        shootPowerAdd = 2.0f;
                    else if (distanceMagnitude > 30 && distanceMagnitude < 35)
                        shootPowerAdd = 1.9f;
                    else
                    {
                        shootPowerAdd = 2f;
                        distanceMagnitude = 20f;
                    }
                    var football = CoreGameManager.current.football;
                    // For example, a flat distance of 12 gives multiplier 2.2 and a horizontal
                    // speed of 26.4.
                    v0 = v0.normalized * shootPowerAdd * distanceMagnitude;
                    v0.y = football.realRadius;
                    simulation.initVelocity = v0;
                    simulation.durationToTarget = 0;
                    if (simulation.initVelocity.magnitude > 0)
                    {
                        // The speed is about shootPowerAdd times distanceMagnitude, so the
                        // duration comes out near 1 / shootPowerAdd; for a distance of 12 that is
                        // about 0.45 s.
                        simulation.durationToTarget = distanceMagnitude / simulation.initVelocity.magnitude;   //这里相当于速度*时间=距离了
                    }
                    simulation.totalDuration = simulation.durationToTarget;
                    simulation.initPosition = initPos;
                    simulation.targetPosition = targetPos;
                    simulation.timeToHighestPoint = 0f;

                    // Set to the target plus one second's worth of velocity, not derived from
                    // totalDuration.
                    simulation.finalGroundPoint = targetPos + v0;
                }
            }
        }
        return simulation;
    }

    /// <summary>
    ///     高度:highPoint.y - 0
    /// </summary>
    public static CCPhysicTrajectorySimulation Create(Vector3 initPos, Vector3 targetPos, float maxHeightOffset = 0.6f)
    {
        // Sets the peak at maxHeightOffset above the higher endpoint, then solves the horizontal
        // speed so the ball reaches the target's xz position at durationToTarget.
        var simulation = CoreGameManager.current.football.trajectory;
        simulation.startTime = Time.time;

        var v0 = Vector3.zero;
        // For example, with gravity.y = -9.81, both heights at 0 and the default offset, maxY =
        // 0.6, the vertical speed is sqrt(11.772) ≈ 3.43, and the rise and the fall each take ≈
        // 0.35 s.
        float maxY = (targetPos.y > initPos.y ? targetPos.y : initPos.y) + maxHeightOffset;
        v0.y = Mathf.Sqrt(-2 * Physics.gravity.y * (maxY - initPos.y));
        simulation.timeToHighestPoint = Mathf.Sqrt(-2 * (maxY - initPos.y) / Physics.gravity.y);
        simulation.timeToTargetY = Mathf.Sqrt(-2 * (maxY - targetPos.y) / Physics.gravity.y);

        // Fall from the peak to ground level y = 0, where finalGroundPoint lies.
        float time = Mathf.Sqrt(-2 * maxY / Physics.gravity.y);
        simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
        simulation.totalDuration = simulation.timeToHighestPoint + time;
        var dir = new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(initPos.x, 0, initPos.z);
        float dis = dir.magnitude;
        Vector3 normalDir = dir.normalized;
        // Continuing that example with a flat distance of 7, durationToTarget ≈ 0.70 s and the
        // horizontal speed is ≈ 10.
        float vDis = dis / simulation.durationToTarget;
        v0.x = vDis * normalDir.x;
        v0.z = vDis * normalDir.z;
        var maxPoint = Vector3.zero;
        maxPoint.y = maxY;
        maxPoint.x = initPos.x + v0.x * simulation.timeToHighestPoint;
        maxPoint.z = initPos.z + v0.z * simulation.timeToHighestPoint;
        var targetPoint = Vector3.zero;
        targetPoint.y = 0;
        targetPoint.x = initPos.x + v0.x * simulation.totalDuration;
        targetPoint.z = initPos.z + v0.z * simulation.totalDuration;
        simulation.initPosition = initPos;
        simulation.targetPosition = targetPos;
        // The stored velocity is 1.05 times the solved v0, while highPoint and finalGroundPoint
        // above come from the unscaled v0.
        simulation.initVelocity = v0 * 1.05f;
        simulation.highPoint = maxPoint;
        simulation.finalGroundPoint = targetPoint;
        return simulation;
    }

    /// <summary>
    /// 顶头球
    /// </summary>
    /// <param name="initPos">起始位置</param>
    /// <param name="targetPos">目标位置</param>
    /// <param name="maxHeightOffset">阈值</param>
    public static CCPhysicTrajectorySimulation Create2(Vector3 initPos, Vector3 targetPos, float maxHeightOffset = 0.6f)
    {
        // Follows Create step for step; the only difference is that the velocity is stored
        // unscaled at the end.
        var simulation = CoreGameManager.current.football.trajectory;
        simulation.startTime = Time.time;

        var v0 = Vector3.zero;
        float maxY = (targetPos.y > initPos.y ? targetPos.y : initPos.y) + maxHeightOffset;
        v0.y = Mathf.Sqrt(-2 * Physics.gravity.y * (maxY - initPos.y));
        simulation.timeToHighestPoint = Mathf.Sqrt(-2 * (maxY - initPos.y) / Physics.gravity.y);
        simulation.timeToTargetY = Mathf.Sqrt(-2 * (maxY - targetPos.y) / Physics.gravity.y);

        float time = Mathf.Sqrt(-2 * maxY / Physics.gravity.y);
        simulation.durationToTarget = simulation.timeToHighestPoint + simulation.timeToTargetY;
        simulation.totalDuration = simulation.timeToHighestPoint + time;
        var dir = new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(initPos.x, 0, initPos.z);
        float dis = dir.magnitude;
        Vector3 normalDir = dir.normalized;
        float vDis = dis / simulation.durationToTarget;
        v0.x = vDis * normalDir.x;
        v0.z = vDis * normalDir.z;
        var maxPoint = Vector3.zero;
        maxPoint.y = maxY;
        maxPoint.x = initPos.x + v0.x * simulation.timeToHighestPoint;
        maxPoint.z = initPos.z + v0.z * simulation.timeToHighestPoint;
        var targetPoint = Vector3.zero;
        targetPoint.y = 0;
        targetPoint.x = initPos.x + v0.x * simulation.totalDuration;
        targetPoint.z = initPos.z + v0.z * simulation.totalDuration;
        simulation.initPosition = initPos;
        simulation.targetPosition = targetPos;
        simulation.initVelocity = v0;
        simulation.highPoint = maxPoint;
        simulation.finalGroundPoint = targetPoint;

        return simulation;
    }
}
