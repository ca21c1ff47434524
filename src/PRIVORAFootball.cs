/*
 * Moves and tracks the football. The fly methods hand the ball to the kinetic football from
 * PRIVORACoreGameManager.current.kFootball: each copies this ball's position to it, starts kinetic
 * mode, turns off the football animator and gives it a target and a flight time. The rigidbody
 * helpers switch the ball between being held (kinematic, no collider, possession set on the
 * manager) and being moved by physics. Update counts down the kick timer and, while isCheckGoal is
 * false, looks for a goal-line crossing. A detected goal bounces the ball back, calls the football
 * controller once and, after a 1.2 s wait, puts the ball back to kinematic.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAFootball : MonoBehaviour
{
    public bool isFx
    {
        get => isFx_;
        set
        {
            // Setting true stamps lastFxTime with the current time and resets fxDuration to 0.5 s;
            // setting false changes neither.
            isFx_ = value;
            if (isFx_)
            {
                lastFxTime = Time.time;
                fxDuration = 0.5f; //player shoot fx here
            }
        }
    }

    private new const float radius = .21f;
    private const float sqr_radius = radius * radius;

    private const float drag = 0.5f;
    /// <summary>
    /// Ball radius used by isGrounded; the tolerance there adds 0.01, so a centre height up to
    /// 0.121 counts as grounded.
    /// </summary>
    public readonly float realRadius = .111f;

    private const string ground_name = "ground";
    public bool canKicking = true;
    public bool isNeedResetingBallPosition = true;

    public Vector3 outVector3;
    private float originMass;
    public bool needChangeVelicity = false;

    public PRIVORAPhysicTrajectorySimulation trajectory;
    public Collider lastNonGroundCollider;
    private MeshRenderer meshRender;

    private PRIVORAFootballController footballController;

    public float fxDuration = 0.5f;
    private bool isFx_;

    /// <summary>
    /// Time.time when isFx was last set true.
    /// </summary>
    public float lastFxTime;
    private Vector3 shootPoint_;

    public bool shootStarting
    {
        get => shootStarting_;
        set => shootStarting_ = value;
    }

    public bool shootStarting_;

    public bool realShootStarting
    {
        get => realShootStarting_;
        set => realShootStarting_ = value;
    }

    public bool realShootStarting_;

    public Vector3 shootPoint
    {
        get => shootPoint_;
        set
        {
            // Assigning a shoot point always raises both shootStarting and realShootStarting; the
            // fly methods lower only shootStarting again.
            shootPoint_ = value;
            shootStarting = true;
            realShootStarting = true;
        }
    }

    public bool isTapShootButton = false;
    public Vector3 outSidePoint;

    private Vector3 lastFootballPos = Vector3.zero;
    private ParticleSystem fx_;
    private Material fxMaterial_;
    private Vector3 kFootballVelocity = Vector3.zero;
    public float flyTime;
    //ball the target
    public Vector3 passPosition;
    public Vector3 tickPosition;

    public Vector3 targetPosition
    {
        get
        {
            // While the trajectory is enabled and the ball moves faster than 0.5 units/s (squared
            // speed above 0.25), the predicted target is returned. At 0.4 units/s (0.16 squared)
            // the current position is returned instead.
            if (trajectory.enable && GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.25f) return trajectory.targetPosition;
            return transform.position;
        }
    }

    private bool flagOfLineBall_;

    public bool flagOfLineBall
    {
        get => flagOfLineBall_;
        set => flagOfLineBall_ = value;
    }

    public Vector3 currentVelocity;
    public float currentVelocityMargen;

    public bool isUseVelocity = false;
    /// <summary>
    /// Squared threshold so limitVelocity can compare against sqrMagnitude without a square root.
    /// </summary>
    private const float safeColliderSqrVelocity = 225f; //15

    // Use this for initialization
    private void Start()
    {
        // Kept so resetMass can undo any number of scaleMass calls.
        originMass = GetComponent<Rigidbody>().mass;
        fx_ = this.PRIVORAGetAnyComponent<ParticleSystem>();
        var rendere = fx_.GetComponent<Renderer>();
        // The particle renderer gets its own new Material copy, so later edits to fxMaterial_
        // change only this ball's effect.
        fxMaterial_ = new Material(rendere.material);
        rendere.material = fxMaterial_;
        meshRender = gameObject.GetComponent<MeshRenderer>();
        footballController = gameObject.GetComponent<PRIVORAFootballController>();
    }

    public void fadeOutFx(Color color, float time = 0.1f)
    {
    }

    private IEnumerator fadeOutFxReally(float time)
    {
        // Coroutine: shows the effect, waits the given time, stops emission, waits 0.2 s more,
        // then hides the object.
        fx_.gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        fx_.Stop();
        yield return new WaitForSeconds(0.2f);
        fx_.gameObject.SetActive(false);
    }

    public void resetMass()
    {
        GetComponent<Rigidbody>().mass = originMass;
    }


    public void SetTrail(bool isenable)
    {
        // Writes only when the state actually changes.
        if (gameObject.GetComponent<TrailRenderer>().enabled != isenable) gameObject.GetComponent<TrailRenderer>().enabled = isenable;
    }

    public void scaleMass(float factor)
    {
        // Factors multiply: scaleMass(2) then scaleMass(3) gives six times the starting mass until
        // resetMass.
        GetComponent<Rigidbody>().mass *= factor;
    }

    public void flyToLongBallSkillAIAI(Vector3 target)
    {
        // Clears possession before the kinetic flight, so no baller holds the ball while it flies.
        PRIVORACoreGameManager.current.possessingBaller = null;
        var football = PRIVORACoreGameManager.current.kFootball;
        // The position is copied first, so the kinetic ball starts where this ball is before
        // startKinetic and the velocity call.
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        // Air flight with drag, random duration between 1.7 and 2.25 s.
        flyTime = UnityEngine.Random.Range(1.7f, 2.25f);
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyToLongPassGoalAreaSkillAI(Vector3 target, float actionTime)
    {
        PRIVORACoreGameManager.current.possessingBaller = null;
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        // The flight lasts 2 s plus the caller's action time, e.g. actionTime 0.5 gives 2.5 s.
        flyTime = 2.0f + actionTime;
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyToLongPassGound(Vector3 target)
    {
        PRIVORACoreGameManager.current.possessingBaller = null;
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        // Ground pass lasting 1 to 1.25 s; the second argument is drawn at random from 2 to 3.
        flyTime = UnityEngine.Random.Range(1.0f, 1.25f);
        football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target},
            UnityEngine.Random.Range(2.0f, 3.0f));
        shootStarting = false;
    }

    public void flyTGodSeePassGound(Vector3 target, float actionTime)
    {
        PRIVORACoreGameManager.current.possessingBaller = null;
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        // The caller's action time is the whole flight duration.
        flyTime = actionTime;
        football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target},
            UnityEngine.Random.Range(2.0f, 3.0f));
        shootStarting = false;
    }


    public void flyToLineBall(Vector3 target)
    {
        // Unlike the four methods above, possessingBaller is left unchanged here and in the next
        // two methods.
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        flyTime = 1.5f;
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyTHighBall(Vector3 target)
    {
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        flyTime = 2.0f;
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyToSkillHead(Vector3 target, float actionTime)
    {
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        // Flight duration comes straight from actionTime.
        flyTime = actionTime;
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyTo(Vector3 target)
    {
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;
        // The branches are tested in order. Height tests come first, so a ball at y 1.2 sent 6
        // units away takes the 1 s air branch before any ground band. For a ground-level ball 12
        // units away, the 10–15 band applies: flyTime is between 0.75 and 1 s, and the second
        // argument is between 2 and 3.
        var dis = Vector3.Distance(target, transform.position);
        if (transform.position.y >= 1.0f && dis < 8.0f) //大力铲球触发
        {
            flyTime = 1.0f;
            football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }
        else if (target.y >= 1.0f && dis < 20.0f) //长传空中接球
        {
            flyTime = 1.0f;
            football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }
        else if (dis < 5.0f)
        {
            // Under 5 units: a fixed 0.5 s ground roll using the two-argument overload.
            flyTime = 0.5f;
            football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }
        else if (dis < 10.0f)
        {
            flyTime = UnityEngine.Random.Range(0.5f, 0.75f);
            football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target}, UnityEngine.Random.Range(1.0f, 2.0f));
        }
        else if (dis < 15.0f)
        {
            flyTime = UnityEngine.Random.Range(0.75f, 1.0f);
            football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target}, UnityEngine.Random.Range(2.0f, 3.0f));
        }
        else if (dis < 20.0f)
        {
            flyTime = UnityEngine.Random.Range(1.0f, 1.25f);
            football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target}, UnityEngine.Random.Range(2.0f, 3.0f));
        }
        else if (dis < 25.0f)
        {
            // From 20 units up every pass goes through the air. The 25–30 band and the last branch
            // both use 2.3 s.
            flyTime = 2.0f;
            football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }
        else if (dis < 30.0f)
        {
            flyTime = 2.3f;
            football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }
        else
        {
            flyTime = 2.3f;
            football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        }

        shootStarting = false;
    }

    public void flyToKineticshoot(Vector3 target)
    {
        DFCKFootball football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();
        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;
        var dis = Vector3.Distance(transform.position, target);
        // Flight time scales with distance, e.g. 30 units gives 1.2 s; 3 units gives 0.12, raised
        // to the 0.2 s floor. Unlike the other fly methods, shootStarting is not lowered here.
        flyTime = 0.04f * dis; //虚拟球
        if (flyTime < 0.2f)
        {
            flyTime = 0.2f;
        }
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint { duration = flyTime, point = target});
    }

    public void flyToHeadshoot(Vector3 target, float flytime)
    {
        DFCKFootball football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;
        PRIVORACoreGameManager.current.startKinetic();
        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;
        var dis = Vector3.Distance(transform.position, target);
        // 0.05 s per unit with a 0.2 s floor. Above 0.75 s the distance-based time is replaced:
        // the caller's flytime is used if positive, otherwise 0.75. For example, 20 units gives
        // 1.0, so flytime or 0.75 is used; 10 units gives 0.5, which is kept and flytime is
        // ignored.
        flyTime = 0.05f * dis;
        if (flyTime < 0.2f)
        {
            flyTime = 0.2f;
        }
        else if ( flyTime>.75f)
        {
            if (flytime <= 0)
            {
                flyTime = 0.75f;
            }
            else
            {
                flyTime = flytime;
            }
        }
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint { duration = flyTime, point = target });
    }

    public void flyToGrab(Vector3 target)
    {
        DFCKFootball football = PRIVORACoreGameManager.current.kFootball;
        // The kinetic ball starts at this ball's x and z but at a height of 0.1.
        var pos = new Vector3(transform.position.x, 0.1f, transform.position.z);
        football.transform.position = pos;
        PRIVORACoreGameManager.current.startKinetic();

        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;

        flyTime = UnityEngine.Random.Range(1.0f, 3.0f);
        football.setVelocityGround(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void flyForHeadingPass(Vector3 target)
    {
        var football = PRIVORACoreGameManager.current.kFootball;
        football.transform.position = transform.position;

        // Start and target are stored on the manager's football before launch.
        PRIVORACoreGameManager.current.football.tickPosition = transform.position;
        PRIVORACoreGameManager.current.football.passPosition = target;

        PRIVORACoreGameManager.current.startKinetic();
        PRIVORACoreGameManager.current.isUseFootBallAnimator = false;
        flyTime = UnityEngine.Random.Range(1.0f, 1.2f);
        football.setVelocityAirWithDrag(new CCKinetic.TimePoint {duration = flyTime, point = target});
        shootStarting = false;
    }

    public void setColliderEnabled(bool isUseCollider)
    {
        // True frees the ball: the last holder is remembered as preHoldingBaller and possession is
        // cleared. The collider itself is not switched on here; kickedBy does that next with
        // setRigiboadytrue.
        if (isUseCollider)
        {
            PRIVORACoreGameManager.current.preHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
            PRIVORACoreGameManager.current.possessingBaller = null;
        }
        else
        {
            // False hands the ball to lastHoldingBaller, clears receiving and chasing ballers,
            // turns off the trajectory and turns off physics.
            trajectory.enable = false;
            PRIVORACoreGameManager.current.possessingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
            PRIVORACoreGameManager.current.receivingBaller = null;
            PRIVORACoreGameManager.current.attackChasingBaller = null;
            PRIVORACoreGameManager.current.defenseChasingBaller = null;

            setRigiboadyfalse();
        }
    }

    public void setRigiboadyfalse()
    {
        // Held state: no collisions, kinematic and no gravity. setRigiboadytrue is the exact
        // inverse.
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
    }

    public void setRigiboadytrue()
    {
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
    }

    public void openRigiboady()
    {
        // Kinetic mode is stopped before physics is turned on. Goal checking is then enabled by
        // openGoalCheck, which sets isCheckGoal to false. The log reports kinetic mode still being
        // active afterwards.
        PRIVORACoreGameManager.current.stopKinetic();
        setRigiboadytrue();
        openGoalCheck();
        if (PRIVORACoreGameManager.current.isUseKinetic()) Debug.LogError("PRIVORACoreGameManager.current.UseKinetic is True");
    }

    public void setHideThing()
    {
        PRIVORACoreGameManager.current.possessingBaller = null;
        PRIVORACoreGameManager.current.attackChasingBaller = null;
        PRIVORACoreGameManager.current.defenseChasingBaller = null;
    }

    public void openGoalCheck()
    {
        // isCheckGoal false means Update tests for goals each frame; true suspends the test.
        isCheckGoal = false;
    }

    public void closeGoalCheck()
    {
        isCheckGoal = true;
    }

    public void resetRigidbodyVelocity()
    {
        // Velocities are cleared only while physics moves the ball.
        if (!GetComponent<Rigidbody>().isKinematic)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    public void setCollosionEnabled(bool enabled)
    {
    }

    public void StopRigibodyMove()
    {
    }

    public bool isRange(Vector3 target, float distance)
    {
        // Squared lengths are compared, e.g. distance 2 tests against 4.
        return (transform.position - target).sqrMagnitude < distance * distance;
    }

    public void limitVelocity()
    {
        // Above 15 units/s the velocity is halved once per call, e.g. 20 becomes 10. A ball at 40
        // becomes 20, which is still above the limit until the next call.
        if (GetComponent<Rigidbody>().velocity.sqrMagnitude > safeColliderSqrVelocity) GetComponent<Rigidbody>().velocity *= 0.5f;
    }


    /// <summary>
    /// State of the goal sequence in Update. b_prepare_in marks a detected goal. t_ballwithwang and
    /// t_ingoaltime run the 1.2 s wait after the bounce. paly stops the sound from repeating.
    /// isKineticHit records that the kinetic ball was in use at detection.
    /// </summary>
    private bool b_prepare_in;
    public bool goal_prepare_in;
    private bool t_ballwithwang;
    private float t_ingoaltime;
    private bool paly;
    private bool isKineticHit;

    public bool isCheckGoal;
    public bool isLongBallSkillAI = false;

    public void useMeshRender(bool enable)
    {
        // Does nothing when Start found no MeshRenderer.
        if (!meshRender) return;

        meshRender.enabled = enable;
    }


    /// <summary>
    /// The ball's world position.
    /// </summary>
    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Rigidbody rgidbody => GetComponent<Rigidbody>();

    public Vector3 rgidbodyVelocity
    {
        get => rgidbody.velocity;
        set => rgidbody.velocity = value;
    }

    /// <summary>
    /// True while physics moves the ball (its rigidbody is not kinematic).
    /// </summary>
    public bool isRigidbody => !rgidbody.isKinematic;

    /// <summary>
    /// True while the ball lies or rolls on the pitch: its centre is no more than its radius above
    /// the ground (the restarts place it at 0.11).
    /// </summary>
    public bool isGrounded => transform.position.y <= realRadius + 0.01f;

    /// <summary>
    /// Seconds since the ball was last sent off with setTempPredictVelocity.
    /// </summary>
    public float timeElapsed { get; private set; }

    /// <summary>
    /// While above zero the ball keeps the velocity it had when it was kicked; counted down in
    /// Update.
    /// </summary>
    public float forceMoveForwardTimer;
    private Vector3 kickVelocity_;

    /// <summary>
    /// The baller who kicked the ball last; null when nobody did (a drill kicks it by itself).
    /// </summary>
    public PRIVORABaller kicker;

    /// <summary>
    /// Aims the ball with velocity: it is kept as the ball's current velocity and, while physics
    /// moves the ball, given to the rigidbody. forward and lateral are the animator amounts of the
    /// same call on a baller and do not apply to a ball.
    /// </summary>
    public void setTempVelocity(Vector3 velocity, float forward, float lateral)
    {
        // The velocity is stored even while kinematic, so addSpin can still use its direction.
        currentVelocity = velocity;
        if (isRigidbody)
        {
            rgidbody.velocity = velocity;
        }
    }

    /// <summary>
    /// Sends the ball off at velocity: physics takes the ball over (the collider is left as the
    /// caller set it) so it flies on by itself, and timeElapsed starts again. forward and lateral
    /// do not apply to a ball.
    /// </summary>
    public void setTempPredictVelocity(Vector3 velocity, float forward, float lateral)
    {
        // Gravity and non-kinematic mode are set before the velocity, so the ball flies under
        // physics from this frame.
        rgidbody.isKinematic = false;
        rgidbody.useGravity = true;
        rgidbody.velocity = velocity;
        currentVelocity = velocity;
        timeElapsed = 0f;
    }

    /// <summary>
    /// Turns the ball about the level axis across its direction of travel, by turns per second.
    /// </summary>
    public void addSpin(float turnsPerSecond)
    {
        // Only horizontal travel sets the spin axis. Below 0.01 units/s of horizontal speed
        // (squared 0.0001) there is no direction, so nothing turns.
        Vector3 direction = currentVelocity;
        direction.y = 0f;
        if (direction.sqrMagnitude < 0.0001f)
        {
            return;
        }
        Vector3 axis = Vector3.Cross(Vector3.up, direction.normalized);
        // Degrees this frame: 2 turns per second at a 0.02 s frame gives 2 × 360 × 0.02 = 14.4
        // degrees.
        transform.Rotate(axis, turnsPerSecond * 360f * Time.deltaTime, Space.World);
    }

    /// <summary>
    /// The ball is kicked by baller (null: by nobody): its holder lets go of it, physics takes it
    /// over, and its present velocity is kept for forceMoveForwardTimer.
    /// </summary>
    public void kickedBy(PRIVORABaller baller)
    {
        // Order matters: possession is cleared first, then physics and the collider are turned on.
        // The velocity captured here is whatever the caller gave the rigidbody before this call.
        kicker = baller;
        setColliderEnabled(true);
        setRigiboadytrue();
        kickVelocity_ = rgidbody.velocity;
    }

    private void Update()
    {
        // Counts frames since the last setTempPredictVelocity, which resets it to zero.
        timeElapsed += Time.deltaTime;
        if (forceMoveForwardTimer > 0f)
        {
            forceMoveForwardTimer -= Time.deltaTime;
            // Each frame the timer runs, the kick velocity is written back, overriding gravity and
            // contacts until the timer reaches zero.
            rgidbody.velocity = kickVelocity_;
        }

        // keepIdle is dropped as soon as the manager reports no flight.
        if (PRIVORACoreGameManager.current.keepIdle && !PRIVORACoreGameManager.current.isFlying()) PRIVORACoreGameManager.current.keepIdle = false;

        ////////////检查进球
        if (!isCheckGoal)
        {
            //right
            if ((transform.position.z >= 52.5f
                 && Mathf.Abs(transform.position.x) < DFCGM.current.@field.GoalmouthLength * 0.5f
                 && checkgoal_right(lastFootballPos, transform.position)) ||
                (transform.position.z <= -52.5f
                 && Mathf.Abs(transform.position.x) < DFCGM.current.@field.GoalmouthLength * 0.5f
                 && checkgoal_left(lastFootballPos, transform.position)))
            {
                // Reached when the ball is past z 52.5 or -52.5, inside half the goalmouth length,
                // and its step from lastFootballPos crossed the line under the bar. isCheckGoal is
                // set true at once, so the same goal is reported once. If the kinetic ball was in
                // use, its velocity is kept for the bounce.
                isCheckGoal = true;
                shootStarting = false;
                b_prepare_in = true;
                goal_prepare_in = true;
                isKineticHit = false;
                kFootballVelocity = Vector3.zero;
                if (PRIVORACoreGameManager.current.isUseKinetic())
                {
                    kFootballVelocity = PRIVORACoreGameManager.current.kFootball.velocity;
                    isKineticHit = true;
                }
            }

            // Updated only while checking is on, so the crossing test always uses the previous
            // frame's position.
            lastFootballPos = transform.position;
        }

        ////////////检查进球
        if (b_prepare_in && !t_ballwithwang)
        {
            // After a goal, moving past z ±55.3 or |x| 3.5 sets iscol; either test also stops
            // kinetic mode.
            bool iscol = false;
            if (transform.position.z > 55.3f || transform.position.z < -55.3f)
            {
                iscol = true;
                if (PRIVORACoreGameManager.current.isUseKinetic()) PRIVORACoreGameManager.current.stopKinetic();
            }

            if (transform.position.x > 3.5f || transform.position.x < -3.5f)
            {
                iscol = true;
                if (PRIVORACoreGameManager.current.isUseKinetic()) PRIVORACoreGameManager.current.stopKinetic();
            }

            if (iscol)
            {
                // Starts the 1.2 s wait. Setting t_ballwithwang keeps this block from running
                // again until the wait ends.
                t_ingoaltime = 1.2f;
                t_ballwithwang = true;

                // The ball is sent back along its reversed velocity at 2 units/s. With a kinetic
                // ball, physics is turned on first and the stored kinetic velocity is reversed; a
                // zero stored velocity leaves the new velocity unset.
                if (!isKineticHit)
                {
                    if (!GetComponent<Rigidbody>().isKinematic)
                    {
                        var re = -GetComponent<Rigidbody>().velocity;
                        GetComponent<Rigidbody>().velocity = re.normalized * 2.0f;
                    }
                }
                else
                {
                    setRigiboadytrue();
                    if (kFootballVelocity != Vector3.zero)
                    {
                        var re = -kFootballVelocity;
                        GetComponent<Rigidbody>().velocity = re.normalized * 2.0f;
                    }
                }

                // paly lets the sound play once per goal; it is cleared when the wait ends.
                if (!paly)
                {
                    paly = true;
                    CMM.current.playSoundEffect("Audio/slowCameraGoal");
                }

                // The early return skips the rest of this frame. If this happens on the detection
                // frame, footballGoal is called on the next frame, because the block above is then
                // skipped.
                return;
            }
        }

        if (goal_prepare_in)
        {
            goal_prepare_in = false;
            // goal_prepare_in is cleared before the call, so the controller is told once per goal.
            footballController.footballGoal(transform.position);
        }
        ////////////进球时间

        if (t_ballwithwang && t_ingoaltime > 0.0f)
        {
            // The wait counts down with CMM.current.deltaTime rather than Time.deltaTime.
            t_ingoaltime -= CMM.current.deltaTime;
        }
        else if (t_ballwithwang && t_ingoaltime <= 0.0f)
        {
            // End of the wait: the goal flags are reset and the ball goes back to kinematic with
            // no collider. isCheckGoal stays true until openGoalCheck is called.
            paly = false;
            t_ballwithwang = false;
            b_prepare_in = false;
            setRigiboadyfalse();
        }



    }


    private bool checkgoal_right(Vector3 p0, Vector3 p1)
    {
        // A zero previous position never counts, so the frame before any recorded position is
        // skipped.
        if (p0 == Vector3.zero) return false;
        // The ball must be moving toward +z and must not already have been more than 0.5 past the
        // line.
        if (p0.z >= p1.z) return false;
        if (p0.z > 53.0f) return false; //最后一刻暂停时间
        //计算z=52.5时的x坐标与y坐标

        var per = (52.5f - p0.z) / (p1.z - p0.z);
        // Linear interpolation to z 52.5, e.g. p0 (1, 0.5, 52.0) and p1 (1.5, 0.5, 53.0) give per
        // 0.5, x 1.25 and y 0.5, which counts as a goal. When p0 is already past 52.5, per is
        // negative and the point is extrapolated back.
        float x = p0.x + (p1.x - p0.x) * per;

        float y = p0.y + (p1.y - p0.y) * per;
        // A crossing at height 2.4 or more, or at |x| 3.6 or more, is not a goal.
        if (y >= 2.4f) return false;

        if (x <= -3.6f || x >= 3.6f) return false;
        return true;
    }

    private bool checkgoal_left(Vector3 p0, Vector3 p1)
    {
        if (p0 == Vector3.zero) return false;
        // Mirror of checkgoal_right: the ball must move toward -z, starting no more than 0.5
        // beyond -52.5.
        if (p0.z <= p1.z) return false;
        if (p0.z < -53.0f) return false; //最后一刻暂停时间
        //计算z=-52.5时的x坐标与y坐标
        var per = (p0.z + 52.5f) / (p0.z - p1.z);
        float x = p0.x + (p1.x - p0.x) * per;

        float y = p0.y + (p1.y - p0.y) * per;
        if (y >= 2.4f) return false;
        // Same height and width limits as the right goal.
        if (x <= -3.6f || x >= 3.6f) return false;
        return true;
    }
}
