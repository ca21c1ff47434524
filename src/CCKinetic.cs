/*
 * Moves a Unity object along a closed-form trajectory rather than letting the Rigidbody integrate
 * it. Each velocity set records a start position and start velocity, and Update places the
 * transform at getPositionByTime(timeElapsed), whose acceleration is gravity minus start velocity
 * times Rigidbody drag. The setVelocityAir and setVelocityGround variants solve that same model
 * backwards for a start velocity that reaches a target, apex or end speed, then assign it through
 * the velocity property. Each restart through _setVelocity precomputes highPoint and groundPoint
 * and picks airborne or rolling mode from the height against radius. Trigger contact with an
 * object named "ground" reflects the velocity or snaps the object onto the ground and restarts the
 * curve, while callbacks report bounces, stops and new velocities.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class CCKinetic : MonoBehaviour
{
    /// <summary>
    /// A point on the current curve with its time, duration, counted from the latest restart or
    /// velocity set.
    /// </summary>
    [Serializable]public struct TimePoint
    {
        public Vector3 point;
        public float duration;
        public static TimePoint zero = new TimePoint() {point = Vector3.zero, duration = 0 };

        public TimePoint(float d, Vector3 p)
        {
            duration = d;
            point = p;
        }

        public override string ToString()
        {
            return string.Format("[TimePoint::point={0},duration={1}]",point, duration);
        }

        /// <summary>
        /// Returns ValueType's default string, the type name, instead of the formatted override
        /// above.
        /// </summary>
        public string baseToString()
        {
            return base.ToString();
        }
    }

    private Rigidbody rigidbody_;
    private Collider collider_;
    /// <summary>
    /// Set in Awake from the collider; it is also the resting height, since _setVelocity and
    /// GroundChecking snap the center to y = radius.
    /// </summary>
    public float radius;
    /// <summary>
    /// True while no curve is running, and Update and ground handling do nothing then; _setVelocity
    /// clears it and Update sets it again when rolling ends.
    /// </summary>
    public bool still = true;

    /// <summary>
    /// Restored when an airborne object first touches ground; groundDownDrag is applied by both
    /// setVelocityGround overloads and by GroundChecking.
    /// </summary>
    public float airDownDrag = 0.1f;
    public float groundDownDrag = 0.35f;
    /// <summary>
    /// Multiplies Time.deltaTime in Update, so 2 plays the curve at double speed without changing
    /// its shape.
    /// </summary>
    [Range(0.1f,4)]
    public float timeScale = 1;


    public delegate void OnKinetic(CCKinetic kinetic);
    public OnKinetic onBounce;
    public OnKinetic OnNotGroundTriggerEnter;
    public OnKinetic onStill;
    public OnKinetic onStillToMoving;
    public OnKinetic onVelocitySet;

    /// <summary>
    /// Apex and landing of the current curve, refreshed on each restart; on rolling curves
    /// highPoint sits at half the stop time and groundPoint at the stop.
    /// </summary>
    public TimePoint highPoint;
    public TimePoint groundPoint;
    public bool useGravity;
    public bool isKinematic;
    /// <summary>
    /// Update advances the curve only while this is true and isKinematic is false.
    /// </summary>
    public bool useKinetic;
    public bool isUpdateExe;
    /// <summary>
    /// Set by the air solvers and cleared by the ground solvers, stop, stopKinetic, a rolling stop
    /// and the first ground contact; while it is false, rolling segments also stop when the z
    /// direction flips.
    /// </summary>
    public bool flying;
    /// <summary>
    /// When true, the drag deceleration comes from the current segment's start velocity; when
    /// false, it comes from the velocity last passed to the property, which bounces leave
    /// unchanged. It also decides whether bounces apply dynamic friction.
    /// </summary>
    private bool isSlowAcceleration_ = true;

    /// <summary>
    /// Seconds, scaled by timeScale, since the current segment started; bounces and snaps reset it,
    /// but timeElapsedOnVelocitySet and curveMagnitudenVelocitySet reset only through the velocity
    /// property.
    /// </summary>
    public float timeElapsed;
    public float timeElapsedOnVelocitySet;
    /// <summary>
    /// Path length summed frame by frame over the current segment.
    /// </summary>
    public float curveMagnitude;
    public float curveMagnitudenVelocitySet;
    /// <summary>
    /// Where and when a setVelocity solver expected to arrive; a direct assignment to velocity
    /// copies groundPoint here instead.
    /// </summary>
    public TimePoint lastTarget;
    public Vector3 velocity_ = Vector3.zero;
    /// <summary>
    /// Velocity last passed to the property setter; bounces and ground snaps restart through
    /// _setVelocity and keep it.
    /// </summary>
    private Vector3 outsetStartVelocity_;
    /// <summary>
    /// Start velocity and start position of the current segment; getPositionByTime measures from
    /// these.
    /// </summary>
    private Vector3 startVelocity_ = Vector3.zero;
    private Vector3 startPosition_ = Vector3.zero;
    /// <summary>
    /// Lets the property setter tell solver calls, which have already filled lastTarget, apart from
    /// outside assignments; it is cleared after every set.
    /// </summary>
    private bool setFromInner_;
    /// <summary>
    /// Position written in the previous Update; the per-frame difference gives velocity_, the path
    /// length and the roll axis.
    /// </summary>
    private Vector3 lastPosition_;

    [IFix.Core.IDTag(1)]
    public void setVelocityAirWithDrag(Vector3 targetPoint, float highPointY, float drag = 0) {
        resetDrag(drag);
        setVelocityAir(targetPoint, highPointY);
    }

    [IFix.Core.IDTag(1)]
    public void setVelocityAir(Vector3 targetPoint, float highPointY) {
        if (this.enabled == false || this.gameObject.activeSelf == false) {
            return;
        }

        flying = true;
        if (highPointY <= radius) {
            Debug.LogError(string.Format("CCkinetic::setVelocityByTargetAndYPos: you can't set highPointY({0}) < radius({1}),using setVelocityGround instead. now return, do nothing." ,highPointY, radius));
            return;
        }

        if (highPointY < targetPoint.y) {
            Debug.LogError(string.Format("CCkinetic::setVelocityByTargetAndYPos: you can't set highPointY({0}) < targetPoint.y({1}),using setVelocityGround instead. now return, do nothing." , highPointY, targetPoint.y));
            return;
        }

        var startPos = this.transform.position;
        if (highPointY < startPos.y) {
            Debug.LogError("TODO::highPointY < startPos.y");
            return;
        }

        Vector3 vo;
        vo = new Vector3();
        float s;
        float t1, t2;
        // Gives the vertical speed v with v² = 2h·(v·drag − g), h being the rise, as the positive
        // root of v² − 2h·drag·v + 2h·g = 0. Example: drag 0, g = −9.81 and h = 5 give v ≈ 9.90.
        vo.y = (float)((-(-2 * (highPointY - startPos.y) * rigidbody_.drag) + Mathf.Sqrt(
                         Mathf.Pow(-2 * (highPointY - startPos.y) * rigidbody_.drag, 2) - 4 * 1 * (2 * (highPointY - startPos.y) * Physics.gravity.y)))
                     / (2 * 1));

        // The deceleration is fixed by that start speed: t1 rises to the apex and t2 falls from it
        // to the target height under the same magnitude. With the example above and a target at
        // start height, t1 = t2 ≈ 1.01 and s ≈ 2.02.
        float down = Mathf.Abs(Physics.gravity.y - (vo.y) * rigidbody_.drag);
        t1 = Mathf.Sqrt((2 * (highPointY - startPos.y)) / down);
        t2 = (float)Mathf.Sqrt((2 * (highPointY - (targetPoint).y) / down));
        s = t1 + t2;

        // Inverts the horizontal model x = v·t − ½·drag·v·t² for v at the total time s.
        vo.x = ((targetPoint).x - startPos.x) / (s - 0.5f * rigidbody_.drag * s * s);
        vo.z = ((targetPoint).z - startPos.z) / (s - 0.5f * rigidbody_.drag * s * s);
        lastTarget.point = targetPoint;
        lastTarget.duration = s;
        setFromInner_ = true;
        velocity = vo;
    }

    [IFix.Core.IDTag(0)]
    public void setVelocityAirWithDrag(TimePoint targetTimePoint, float drag = 0) {
        resetDrag(drag);
        setVelocityAir(targetTimePoint);
    }

    [IFix.Core.IDTag(0)]
    public void setVelocityAir(TimePoint targetTimePoint) {
        if (targetTimePoint.duration <= 0) {
            Debug.LogError(string.Format("CCkinetic::setVelocityByTarget: you can't set targetTimePoint.duration({0}) <= 0 now return, do nothing." ,targetTimePoint.duration));
            return;
        }
        flying = true;

        Vector3 vo;
        vo = new Vector3();

        Vector3 targetPos = targetTimePoint.point;
        Vector3 originalPos = this.transform.position;

        float time = targetTimePoint.duration;

        float relativeY = targetPos.y - originalPos.y;
        // Solves relY = vy·t + ½(g − vy·drag)·t² for vy. Example: drag 0, t = 1, relY = 0 and g =
        // −9.81 give vy = 4.905.
        float runY = (time * time * Physics.gravity.y - 2 * relativeY) / (time * time * rigidbody_.drag - 2 * time);
        vo.y = (float)runY;
        vo.x = (targetPos.x - originalPos.x) / (time - 0.5f * rigidbody_.drag * time * time);
        vo.z = (targetPos.z - originalPos.z) / (time - 0.5f * rigidbody_.drag * time * time);
        lastTarget.point = targetPos;
        lastTarget.duration = time;
        setFromInner_ = true;
        velocity = vo;
    }

    [IFix.Core.IDTag(2)]
    public void setVelocityAirWithDrag(Vector3 highPoint, float drag = 0) {
        resetDrag(drag);
        setVelocityAir(highPoint);
    }

    [IFix.Core.IDTag(2)]
    public void setVelocityAir(Vector3 highPoint) {
        Vector3 startV;
        startV = new Vector3();
        var startPos = this.transform.position;
        flying = true;

        //计算moveY初始速度
        var relativeY = highPoint.y - startPos.y;
        float a = 1;
        float b = -2 * relativeY * rigidbody_.drag;
        float c = 2 * relativeY * Physics.gravity.y;
        var moveY = (float)((-b + Mathf.Sqrt(Mathf.Pow(b, 2) - 4 * a * c)) / (2 * a));
        startV.y = moveY;

        //计算上升到最高点的时间
        float down = -moveY / (Physics.gravity.y - moveY * rigidbody_.drag);
        // Horizontal speeds are sized so that xz reaches highPoint at the apex time, not at
        // landing.
        startV.x = (highPoint.x - startPos.x) / (down - 0.5f * rigidbody_.drag * down * down);
        startV.z = (highPoint.z - startPos.z) / (down - 0.5f * rigidbody_.drag * down * down);

        Vector3 target = new Vector3(0, 0, 0);

        // Adds the fall time from apex height down to y = 0 to the rise time; target.y stays 0.
        float downAcc = Mathf.Abs(Physics.gravity.y - (startV.y) * rigidbody_.drag);
        float speed1, toalTime;
        speed1 = Mathf.Sqrt((2 * (highPoint.y - target.y)) / downAcc);
        toalTime = down + speed1;

        target.x = startPos.x + startV.x * (toalTime) - 0.5f * (startV.x * rigidbody_.drag) * toalTime * toalTime;
        target.z = startPos.z + startV.z * (toalTime) - 0.5f * (startV.z * rigidbody_.drag) * toalTime * toalTime;
        lastTarget.point = target;
        lastTarget.duration = toalTime;
        setFromInner_ = true;
        velocity = startV;
    }

    [IFix.Core.IDTag(0)]
    public void setVelocityGround(TimePoint groundTimePoint, float vY = 0) {
        flying = false;
        resetDragGound();
        Vector3 startV;
        startV = new Vector3();
        var startPos = this.transform.position;

        //计算平面加速度xz
        float time = groundTimePoint.duration;
        startV.x = (groundTimePoint.point.x - startPos.x) / (time - 0.5f * rigidbody_.drag * time * time);
        startV.z = (groundTimePoint.point.z - startPos.z) / (time - 0.5f * rigidbody_.drag * time * time);
        startV.y = vY;

        float endTime = time;
        lastTarget.point = groundTimePoint.point;
        lastTarget.duration = endTime;
        setFromInner_ = true;
        velocity = startV;
        // Records the z direction so Update can end the roll once the model reverses it.
        if (velocity.z > 0) {
            isMoreZero = true;
        }
        else {
            isMoreZero = false;
        }
        // Runs after the property setter, which set isSlowAcceleration_ to true and recomputed
        // groundPoint for the new velocity; the flag is cleared when an upward start outlasts that
        // landing time.
        if (vY > 0 && groundPoint.duration < endTime) {
            isSlowAcceleration_ = false;
        }
    }

    [IFix.Core.IDTag(1)]
    public void setVelocityGround(Vector3 targetPos, float targetVelocityMagnitude = 0, float vY = 0) {
        flying = false;
        resetDragGound();

        var groundTarget = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);

        //竖直方向不会空气阻力为0所以vY力会一直保存
        Vector3 startV;
        startV = new Vector3();
        var dis = (groundTarget - this.transform.position).magnitude;
        float a = 1;
        float b = -2 * rigidbody_.drag * dis;
        float c = -targetVelocityMagnitude * targetVelocityMagnitude;

        // Speed falls linearly at drag·v0, so vEnd² = v0² − 2·drag·v0·d, and this is the positive
        // root. Example: drag 0.35, d = 10 and vEnd = 0 give v0 = 7.
        float v0 = (float)((-b + Mathf.Sqrt(Mathf.Pow(b, 2) - 4 * a * c)) / (2 * a));

        float dx = groundTarget.x - this.transform.position.x;
        float dz = groundTarget.z - this.transform.position.z;

        float pingfanghe = Mathf.Sqrt(dx * dx + dz * dz);
        startV.x = dx / pingfanghe * v0;
        startV.z = dz / pingfanghe * v0;
        startV.y = vY;

        //根据阻力计算出到达目标点总时间
        float time = (targetVelocityMagnitude - v0) / (-v0 * rigidbody_.drag);

        // With that example, time = 7 / (7·0.35) ≈ 2.86 s, over which 7t − ½·2.45·t² ≈ 10.
        float endTime = (float)time;
        lastTarget.point = targetPos;
        lastTarget.duration = endTime;
        setFromInner_ = true;
        velocity = startV;
        if (velocity.z > 0) {
            isMoreZero = true;
        }
        else {
            isMoreZero = false;
        }
        if (vY > 0 && groundPoint.duration < endTime) {
            isSlowAcceleration_ = false;
        }
    }

    private void outputHighTimePoint(Vector3 startVelocity, float heightToGround, out float highPointY, out float timeToHighPointY) {
        Vector3 friction = (startVelocity) * (rigidbody_.drag);
        float y2 = Mathf.Abs(Physics.gravity.y - friction.y);
        highPointY = (float)(Mathf.Pow(startVelocity.y, 2.0f) / (2 * y2)) + heightToGround;
        timeToHighPointY = Mathf.Sqrt((2 * (highPointY - heightToGround)) / y2);
    }

    /// <summary>
    /// Assigning restarts the curve from the current position, clears the per-set counters and
    /// fires onVelocitySet. Assignments while the component or its object is disabled are ignored,
    /// and the getter returns the start velocity until Update overwrites it with the per-frame
    /// velocity.
    /// </summary>
    public Vector3 velocity {
        get {
            return velocity_;
        }
        set {
            if (this.enabled == true && this.gameObject.activeSelf == true) {
                timeElapsedOnVelocitySet = 0;
                curveMagnitudenVelocitySet = 0;
                isSlowAcceleration_ = true;
                outsetStartVelocity_ = value;
                
                _setVelocity(value);
                // Outside assignments have no solved target, so the precomputed landing is used
                // instead.
                if (setFromInner_ == false) {
                    lastTarget.duration = groundPoint.duration;
                    lastTarget.point = groundPoint.point;
                }
                setFromInner_ = false;
                if (onVelocitySet != null) {
                    onVelocitySet(this);
                }
            }
        }
    }
    private const string err_enable = "CCKinetic::velocity: you can't set velocity when it is not enabled!";


    /// <summary>
    /// Caps drag at 0.5 and logs an error; values at or below 0.5 are stored as given.
    /// </summary>
    private void resetDrag(float drag) {
        if (drag > 0.5f) {
            drag = 0.5f;
            Debug.LogError("Drag > 0.5f");
        }
        rigidbody_.drag = drag;
    }

    private void resetDragAir() {
        rigidbody_.drag = airDownDrag;
    }

    private void resetDragGound() {
        rigidbody_.drag = groundDownDrag;
    }

    /// <summary>
    /// still has to be set after the property call, because _setVelocity clears it.
    /// </summary>
    public void stop() {
        velocity = Vector3.zero;
        still = true;
        flying = false;
    }

    public void startKinetic() {
        useKinetic = true;
    }

    public void stopKinetic() {
        useKinetic = false;
        flying = false;
    }

    /// <summary>
    /// Returns the time and position where the falling part of the curve crosses height axisY,
    /// which is the apex time plus sqrt(2·(apex − axisY)/−a). Heights at or above the apex return
    /// highPoint, and heights at or below 0 return groundPoint.
    /// </summary>
    public TimePoint getAfterHighTimePointByAxisY(float axisY) {
        var _h = highPoint.point.y;
        if (axisY >= _h) {
            return highPoint;
        }
        if (axisY <= 0) {
            return groundPoint;
        }
        var highT = highPoint.duration;
        var v0 = startVelocity_;
        var fric = -(isSlowAcceleration_ ? v0 : outsetStartVelocity_) * rigidbody_.drag;
        var gravity = Physics.gravity;
        var t1 = Mathf.Sqrt((_h - axisY) * -2 / (gravity + fric).y);
        var _t = t1 + highT;
        var _p = getPositionByTime(_t);
        return new TimePoint(_t,_p);
    }

    /// <summary>
    /// Same crossing on the rising side; heights at or below the segment start return time 0 at the
    /// start position.
    /// </summary>
    public TimePoint getBeforeHighTimePointByAxisY(float axisY) {
        var _h = highPoint.point.y;
        if (axisY >= _h) {
            return highPoint;
        }
        if (axisY <= startPosition_.y) {
            return new TimePoint(0, startPosition_);
        }
        var v0 = startVelocity_;
        var fric = -(isSlowAcceleration_ ? v0 : outsetStartVelocity_) * rigidbody_.drag;
        var gravity = Physics.gravity;
        // Earlier root of v0.y·t + 0.5·a·t² = axisY - start height, where a = (gravity + fric).y.
        var acc = (gravity + fric).y;
        // Max keeps the square root defined if axisY lies beyond the apex this formula gives.
        // Example: drag 0, v0.y = 10, g = −10 and axisY 3.75 above the start give t = 0.5.
        var t1 = (-v0.y + Mathf.Sqrt(Mathf.Max(0f, v0.y * v0.y + 2 * acc * (axisY - startPosition_.y)))) / acc;
        var _p = getPositionByTime(t1);
        return new TimePoint(t1,_p);
    }


    /// <summary>
    /// Returns the closed-form position t seconds into the segment under a constant acceleration of
    /// gravity minus v·drag, where v is the segment start velocity, or outsetStartVelocity_ when
    /// isSlowAcceleration_ is false. Because the drag term never fades, motion slows to zero and
    /// then reverses, and Update's stop checks handle that reversal. Without useGravity the height
    /// stays at the start height.
    /// </summary>
    public Vector3 getPositionByTime(float time) {
        Vector3 displacement = Vector3.zero;
        Vector3 v0 = startVelocity_;
        var fric = - (isSlowAcceleration_ ? v0 : outsetStartVelocity_) * (rigidbody_.drag);
        var gravity = Physics.gravity;
        if (useGravity) {
            displacement.y = v0.y * time + 0.5f * (gravity + fric).y * time * time;
        } 
        displacement.x = v0.x * time + 0.5f * fric.x * time * time;
        displacement.z = v0.z * time + 0.5f * fric.z * time * time;
        displacement += startPosition_;
        return displacement;
    }

    /// <summary>
    /// Sphere colliders scale their radius by localScale.x only; other colliders use the
    /// world-space x extent.
    /// </summary>
    void Awake() {
        rigidbody_ = GetComponent<Rigidbody>();
        collider_ = GetComponent<Collider>();
        if (collider_ is SphereCollider) {
            radius = ((SphereCollider)collider_).radius * this.transform.localScale.x;
        } else {
            radius = collider_.bounds.extents.x;
        }
    }

    /// <summary>
    /// Restarts the curve from the present position without the property's bookkeeping, so bounces
    /// call it directly. An object with zero vertical speed at or below radius is snapped to y =
    /// radius and rolls; anything else flies.
    /// </summary>
    private void _setVelocity(Vector3 value) {
        velocity_ = value;

        startVelocity_ = velocity_;
        isMoreZero = velocity_.z > 0;

        var temp = still;
        still = false;
        useGravity = velocity_.y != 0 || transform.position.y > radius;

        if (useGravity == false) {
            transform.position = new Vector3(transform.position.x, radius, transform.position.z);
        }

        startPosition_ = transform.position;
        lastPosition_ = transform.position;
        timeElapsed = 0;
        curveMagnitude = 0;

        // Landmarks are computed after startPosition_ is stored, because getPositionByTime
        // measures from it.
        if (useGravity) {
            SetFlyingPoints();
        }
        else {
            SetGroundPoints();
        }

        if (temp && onStillToMoving != null) {
            onStillToMoving(this);
        }
    }

    private void SetFlyingPoints() {
        Vector3 p = transform.position;
        // For a falling start, the apex is the current point and the landing time is the positive
        // root of ½·down·t² + |vy|·t = |y|, the drop to y = 0.
        if (velocity_.y < 0) {
            float a = Mathf.Abs(Physics.gravity.y - (velocity_ * rigidbody_.drag).y) * 0.5f;
            float b = Mathf.Abs(velocity_.y);
            float c = -Mathf.Abs(p.y);
            float t = Mathf.Abs((-b + Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a));

            highPoint.duration = 0;
            highPoint.point = p;
            groundPoint.duration = t;
            groundPoint.point = getPositionByTime(groundPoint.duration);
            return;
        }

        // For a rising start, the rise vy²/(2·down) takes sqrt(2·rise/down), and the fall from
        // that apex height to y = 0 is added. Example: vy 10, down 10 and y 0.5 give an apex of
        // 5.5 at 1 s and ground at about 2.05 s.
        float down = Mathf.Abs(Physics.gravity.y - (velocity_ * rigidbody_.drag).y);
        float speed2 = Mathf.Pow((velocity_).y, 2) / (2 * down);
        float highY = speed2 + p.y;
        float speed1 = Mathf.Sqrt((2 * (highY - p.y)) / down);

        highPoint.duration = speed1;
        highPoint.point = getPositionByTime(highPoint.duration);

        float speed3 = Mathf.Sqrt((2 * (highY)) / down);
        groundPoint.duration = speed1 + speed3;
        groundPoint.point = getPositionByTime(groundPoint.duration);
    }

    private void SetGroundPoints() {
        // Takes the stop time as |v|/(|v|·drag), which is 1/drag, reading x unless x is zero.
        // Example: drag 0.35 stops at about 2.86 s with highPoint at half that; zero drag or zero
        // speed gives 0 for both.
        float f = velocity_.x == 0 ? velocity_.z : velocity_.x;
        float friction = velocity_.x == 0 ? Mathf.Abs((velocity_ * rigidbody_.drag).z) : Mathf.Abs((velocity_ * (rigidbody_.drag)).x);
        float speed1 = friction == 0 ? 0 : Mathf.Abs(f) / friction;

        highPoint.duration = speed1 * 0.5f;
        highPoint.point = getPositionByTime(highPoint.duration);
        groundPoint.duration = speed1;
        groundPoint.point = getPositionByTime(groundPoint.duration);
    }

    void Update() {
        if (useKinetic == false) {
            return;
        }

        if (still || isKinematic) {
            return;
        }
        isUpdateExe = true;
        var deltaTime = Time.deltaTime * timeScale;
        timeElapsed += deltaTime;
        timeElapsedOnVelocitySet += deltaTime;
        var p = getPositionByTime(timeElapsed);
        // A NaN position leaves the transform where it is for this frame, although the clock has
        // already advanced.
        if (float.IsNaN(p.x) ||
            float.IsNaN(p.y) || 
            float.IsNaN(p.z)) {
            isUpdateExe = false;
            return;
        }
        var angleDelta = (p - lastPosition_).magnitude;
        curveMagnitude += angleDelta;
        curveMagnitudenVelocitySet += angleDelta;
        // The per-frame velocity replaces velocity_, so the getter and the stop checks see the
        // actual speed along the curve.
        velocity_ = (p - lastPosition_) / deltaTime;
        // Turns the distance moved into a roll angle of distance / circumference · 360, capped at
        // 16 degrees per frame. Example: radius 0.1 and 0.05 moved give about 28.6 degrees, which
        // is capped.
        float fakeAngle =  (angleDelta/(2*Mathf.PI*radius))*360;
        fakeAngle = Mathf.Min(fakeAngle, 16);
        // The axis is perpendicular to both the motion and down, so the object turns as if rolling
        // along its path.
        var mRight = Vector3.Cross ((p - lastPosition_).normalized, Vector3.down);
        transform.Rotate(mRight, fakeAngle, Space.World);

        transform.position = p;
        lastPosition_ = p;
        isNeedStop = false;
        // On ground curves, a z velocity whose sign differs from the launch means the model has
        // passed its turnaround.
        if (!flying) {
            if (isMoreZero) {
                if (velocity_.z < 0) {
                    isNeedStop = true;
                }
            } else {
                if (velocity_.z > 0) {
                    isNeedStop = true;
                }
            }
        }

        // Stop checks apply only to rolling segments; a squared speed below 0.1 also ends them.
        if (useGravity == false) {
            if (velocity_.sqrMagnitude < 0.1f || isNeedStop) {
                still = true;
                flying = false;
                if (onStill != null) {
                    onStill(this);
                }
            }
        }
        isUpdateExe = false;
    }

    private bool isMoreZero = false;

    private bool isNeedStop;

    void OnTriggerEnter(Collider other) {
        // Any trigger not named "ground" only raises OnNotGroundTriggerEnter; ground contact
        // bounces once the height is within 0.2.
        if (other.gameObject.name.Equals("ground") == false) {
            if (OnNotGroundTriggerEnter != null) {
                OnNotGroundTriggerEnter(this);
            }
            return;
        }

        var p = transform.position;
        // The clamp changes only the local copy used for the height test.
        if (flying && p.y < 0) {
            p.y = 0;
        }


        if (other.isTrigger || still || isKinematic || velocity_ == Vector3.zero) {
            return;
        }

        const float YTOP = 0.2f;

        if (p.y <= YTOP) {
            if (flying) {
                resetDragAir();
                flying = false;
            }
            // Negating and then turning 180° about the up axis keeps x and z and flips only y, so
            // (3, −4, 2) becomes (3, 4, 2).
            var velocity = -velocity_;
            //根据入射角度变化
            velocity = Quaternion.AngleAxis(-180, Vector3.up) * velocity;
            var bDynamic = collider_.material.bounciness;
            // With bounciness 0.5 and dynamic friction 0.2 the result becomes (2.4, 2, 1.6);
            // horizontal friction is skipped when isSlowAcceleration_ is false.
            var fDynamicScaleFriction = isSlowAcceleration_ ? (1-collider_.material.dynamicFriction) : 1;
            velocity = new Vector3(velocity.x* fDynamicScaleFriction, velocity.y * bDynamic, velocity.z* fDynamicScaleFriction);
            // Restarting through _setVelocity keeps outsetStartVelocity_, isSlowAcceleration_ and
            // lastTarget, and raises no onVelocitySet.
            _setVelocity(velocity);
            if (useGravity) {
                // Snaps only if the new vertical speed is not upward and the center is below
                // radius; true suppresses GroundChecking's own onBounce because this path raises
                // it below.
                GroundChecking(true);
            }

            if (onBounce != null) {
                onBounce(this);
            }
        }
    }

    void OnTriggerStay(Collider other) {
        if (other.isTrigger || still || isKinematic) {
            return;
        }
        if (other.gameObject.name.Equals("ground") == false) {
            return;
        }
        GroundChecking(false);
    }

    /// <summary>
    /// Turns a sinking airborne curve into a rolling one: vertical speed is dropped, the center is
    /// set to y = radius and ground drag is applied, so _setVelocity picks rolling mode.
    /// </summary>
    private void GroundChecking(bool isCollider) {
        //snap to ground
        if (this.transform.position.y < radius && velocity_.y <= 0 && useGravity) {
            Vector3 velocity = velocity_;
            velocity.y = 0;
            this.transform.position = new Vector3(this.transform.position.x, radius, this.transform.position.z);
            //滚动摩擦力
            resetDragGound();
            _setVelocity(velocity);

            if (isCollider == false) {//这段逻辑的触发比较特殊，如果是碰撞不走这段逻辑
                if (onBounce != null) {
                    onBounce(this);
                }
            }
        }
    }

}
