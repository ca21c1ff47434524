/*
 * Drives the match ball. Its fly methods hand each launch to the shared kinetic ball held by
 * CoreGameManager: they place that ball at this one, start kinetic mode, switch off the animator
 * path, and then set a duration and target for an air flight with drag or a ground roll. Other
 * methods switch this ball between a kinematic, gravity-free state with no collider and live
 * physics, and toggle its trail and mesh. Each frame, Update tests the step moved since the last
 * frame against the goal planes at z = ±52.5. On a hit it calls footballController.footballGoal
 * once, bounces the ball back from the net bounds, and freezes it after a 1.2-second countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Football : MonoBehaviour
{
    const float radius = 0.21f;
    /// <summary>
    /// Equals radius squared (0.21 × 0.21 = 0.0441), written as its nearest float.
    /// </summary>
    const float sqr_radius = 0.044099998f;
    public readonly float realRadius = 0.111f;

    const float drag = 0.5f;
    const string ground_name = @"ground";

    /// <summary>
    /// Rigidbody mass read in Start; resetMass writes it back after scaleMass has changed it.
    /// </summary>
    float originMass;
    public bool needChangeVelicity;

    public CCPhysicTrajectorySimulation trajectory;
    public Collider lastNonGroundCollider;

    public Vector3 outVector3;
    /// <summary>
    /// Setting true stamps lastFxTime with the current time and resets fxDuration to 0.5 seconds;
    /// setting false only clears the flag and leaves both values as they were.
    /// </summary>
    public bool isFx
    {
        get { return isFx_; }
        set
        {
            isFx_ = value;
            if (isFx_)
            {
                lastFxTime = Time.time;
                fxDuration = 0.5f;
            }
        }
    }
    private bool isFx_;
    public float lastFxTime;
    /// <summary>
    /// Position from the previous goal-checking frame. It starts at zero, which both checkgoal
    /// methods treat as no sample, so the first checked frame can never count a goal.
    /// </summary>
    private Vector3 lastFootballPos = Vector3.zero;
    /// <summary>
    /// Kinetic-ball velocity captured when a goal is registered; Update reverses it to bounce the
    /// ball once it reaches the net bounds.
    /// </summary>
    private Vector3 kFootballVelocity = Vector3.zero;
    public syncball m_syncball;

    public bool shootStarting
    {
        get { return shootStarting_; }
        set
        {
            shootStarting_ = value;
        }
    }
    /// <summary>
    /// Assigning a shoot point also raises shootStarting. Most fly methods clear it again, but
    /// flyToKineticshoot and flyToHeadshoot leave it set.
    /// </summary>
    public Vector3 shootPoint
    {
        get { return shootPoint_; }
        set
        {
            shootPoint_ = value;
            shootStarting = true;
        }
    }
    private MeshRenderer meshRender;
    private FootballController footballController;
    
    public bool canKicking = true;
    public bool shootStarting_;
    public bool isTapShootButton;
    private Vector3 shootPoint_;
    /// <summary>
    /// Uses the trajectory's targetPosition only while the simulation is on and the ball moves
    /// faster than 0.5 units per second (squared speed above 0.25). A slow or resting ball reports
    /// its own position.
    /// </summary>
    public Vector3 targetPosition
    {
        get
        {
            if(trajectory.enable)
            {
                if(GetComponent<Rigidbody>().velocity.sqrMagnitude> 0.25f)
                {
                    return trajectory.targetPosition;
                }
            }
            return transform.position;
        }
    }

    public bool isNeedResetingBallPosition = true;
    public Vector3 outSidePoint;

    /// <summary>
    /// The particle renderer is given a new Material built from its current one, so later changes
    /// affect only this ball's effect. meshRender stays null when no MeshRenderer is attached, and
    /// useMeshRender checks for that.
    /// </summary>
    private void Start()
    {
        originMass = GetComponent<Rigidbody>().mass;
        fx_ = this.GetAnyComponent<ParticleSystem>();
        var meshRen = fx_.GetComponent<Renderer>();
        fxMaterial_ = new Material(meshRen.material);
        meshRen.material = fxMaterial_;
        meshRender = gameObject.GetComponent<MeshRenderer>();
        footballController = gameObject.GetComponent<FootballController>();
    }
    /// <summary>
    /// Reset to 0.5 whenever isFx becomes true; Range keeps the inspector slider between 0 and 1.
    /// </summary>
    [Range(00, 1)]
    public float fxDuration = 0.5f;
    ParticleSystem fx_;
    Material fxMaterial_;

    public void fadeOutFx(Color color, float time = 0.1f)
    {
    }
    /// <summary>
    /// Coroutine that shows the effect object for time seconds and then stops emission. It waits a
    /// further 0.2 seconds so particles already alive can finish before the object is hidden.
    /// </summary>
    IEnumerator fadeOutFxReally(float time)
    {
        fx_.gameObject.SetActive(true);
        yield return new WaitForSeconds(time);

        fx_.Stop();
        yield return new WaitForSeconds(0.2f);
        fx_.gameObject.SetActive(false);
    }
    /// <summary>
    /// Duration in seconds of the latest launch, written by every fly method just before it sets
    /// the kinetic ball's velocity.
    /// </summary>
    public float flyTime = 0.0f;
    /// <summary>
    /// flyForHeadingPass and flyForGod write the launch point to tickPosition and the target here
    /// on CoreGameManager.current.football.
    /// </summary>
    public Vector3 passPosition;
    public Vector3 tickPosition;

    bool flagOfLineBall_ = false;
    public bool flagOfLineBall
    {
        get { return flagOfLineBall_; }
        set
        {
            flagOfLineBall_ = value;
        }
    }
    public Vector3 currentVelocity;
    public float currentVelocityMargen = 5f;

    public bool isUseVelocity;
    #region Public methods
    public void resetMass()
    {
        GetComponent<Rigidbody>().mass = originMass;
    }
    /// <summary>
    /// 初始化 球的运行轨迹
    /// </summary>
    public void SetTrail(bool isenable)
    {
        // Writes the flag only when it differs from the requested state.
        if (gameObject.GetComponent<TrailRenderer>().enabled != isenable)
        {
            gameObject.GetComponent<TrailRenderer>().enabled = isenable;
        }
    }
    /// <summary>
    /// Multiplies the current mass, so repeated calls compound: two calls with 0.5 leave a quarter
    /// of it.
    /// </summary>
    public void scaleMass(float factor)
    {
        GetComponent<Rigidbody>().mass *= factor;
    }

    /// <summary>
    /// Finds the syncball component on first use and forwards the array to it; with none attached,
    /// the info is dropped.
    /// </summary>
    public void syncinfo(int[] info)
    {
        if (m_syncball == null)
        {
            m_syncball = GetComponent<syncball>();
        }
        if (m_syncball)
        {
            m_syncball.setinfo(info);
        }
    }
    public void flyToLongBallSkillAIAI(Vector3 target)
    {

        // Shared launch order used by the fly methods: release possession (not every method does
        // this), move the kinetic ball onto this ball, start kinetic mode, disable the animator
        // path, then set the velocity.
        CoreGameManager.current.possessingBaller = null;
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        // Air flight lasting a random 1.7 to 2.25 seconds.
        var time = Random.Range(1.7f, 2.25f);
        flyTime = time;

        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }

    public void flyToLongPassGoalAreaSkillAI(Vector3 target, float actionTime)
    {

        CoreGameManager.current.possessingBaller = null;
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        // Duration is 2 seconds plus actionTime, so actionTime 0.4 gives a 2.4-second flight.
        var time = 2f + actionTime;
        flyTime = time;
        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }

    public void flyToLongPassGound(Vector3 target)
    {
        CoreGameManager.current.possessingBaller = null;
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        // Ground roll of 1 to 1.25 seconds, with a random 2 to 3 passed as setVelocityGround's
        // extra argument.
        var time = Random.Range(1f, 1.25f);
        flyTime = time;
        kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, Random.Range(2f, 3f));
        shootStarting = false;
    }
    public void flyTGodSeePassGound(Vector3 target, float actionTime)
    {
        CoreGameManager.current.possessingBaller = null;
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        // Ground roll whose duration is exactly the caller's actionTime.
        var time = actionTime;
        flyTime = time;
        kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, Random.Range(2f, 3f));
        shootStarting = false;
    }

    public void flyToLineBall(Vector3 target)
    {
        // Unlike the pass methods above, possession is not cleared here; the air flight is fixed
        // at 1.5 seconds.
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = 1.5f;
        flyTime = time;
        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }

    /// <summary>
    /// 飞天球
    /// </summary>
    /// <param name="target"></param>
    public void flyTHighBall(Vector3 target)
    {
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = 2f;
        flyTime = time;
        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target },  0);
        shootStarting = false;
    }

    /// <summary>
    /// 飞向始点
    /// </summary>
    /// <param name="target"></param>
    public void flyTo(Vector3 target)
    {
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        // Picks the flight from height and distance, testing the branches in order. A raised ball
        // within 8 units, or a raised target within 20, gets a 1-second air flight. Otherwise
        // distance alone decides: ground rolls lengthen from 0.5 s (under 5) to 1–1.25 s (under
        // 20), then air flights take 2 s (under 25) or 2.3 s. Example: a ground ball with a ground
        // target 12 units away lands in the under-15 branch and rolls for 0.75–1 s.
        var time = 0f;
        var dis = Vector3.Distance(target, transform.position);
        if (transform.position.y >= 1f && dis < 8f)
        {
            time = 1;
            flyTime = time;
            kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        }
        else if (target.y >= 1f && dis < 20f)
        {
            time = 1;
            flyTime = time;
            kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        }
        else if (dis < 5f)
        {
            time = 0.5f;
            flyTime = time;
            kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, 0f);
        }
        else if (dis < 10f)
        {
            time = Random.Range(0.5f, 0.75f);
            flyTime = time;
            kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, Random.Range(1f, 2f));
        }
        else if (dis < 15f)
        {
            time = Random.Range(0.75f, 1f);
            flyTime = time;
            kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, Random.Range(2f, 3f));
        }
        else if (dis < 20f)
        {
            time = Random.Range(1f, 1.25f);
            flyTime = time;
            kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, Random.Range(2f, 3f));
        }
        else if (dis < 25f)
        {
            time = 2f;
            flyTime = time;
            kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        }
        else if (dis < 30f)
        {
            time = 2.3f;
            flyTime = time;
            kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        }
        else
        {
            time = 2.3f;
            flyTime = time;
            kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        }
        shootStarting = false;
    }


    public void flyToKineticshoot(Vector3 target)
    {
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = 0f;
        var dis = Vector3.Distance(transform.position, target);

        // Duration grows by 0.04 s per unit of distance, with a floor of 0.2 s. At 20 units it is
        // 0.8 s; at 3 units it would be 0.12 s and is raised to 0.2 s.
        time = 0.04f * dis;
        if (time < 0.2f)
        {
            time = 0.2f;
        }
        flyTime = time;
        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target },  0);



    }

    public void flyToHeadshoot(Vector3 target,float flytime)
    {
        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = 0f;
        var dis = Vector3.Distance(transform.position, target);

        // Uses 0.05 s per unit, with a floor of 0.2 s. Above 0.75 s, a positive flytime replaces
        // the result, even one shorter than 0.75; otherwise the result is capped at 0.75. Example:
        // 30 units gives 1.5 s, which becomes flytime, or 0.75 when flytime is 0 or less.
        time = 0.05f * dis;
        if (time < 0.2f)
        {
            time = 0.2f;
        }else if(time > 0.75f)
        {
            if (flytime <= 0)
            {
                time = 0.75f;
            }
            else
            {
                time = flytime;
            }
        }
        flyTime = time;
 
        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
  

    }

    public void flyToGrab(Vector3 target)
    {
        var kFootball = CoreGameManager.current.kFootball;
        // Keeps this ball's x and z but starts the roll at height 0.1, whatever height the ball is
        // at; the duration is a random 1 to 3 seconds.
        var sharePos = new Vector3(transform.position.x, 0.1f, transform.position.z);
        kFootball.transform.position = sharePos;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = UnityEngine.Random.Range(1f, 3f);
        flyTime = time;
        kFootball.setVelocityGround(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }


    public void flyForHeadingPass(Vector3 target)
    {

        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        // Records the launch point and the target on the manager's football before launching.
        // flyForGod does the same but uses the caller's duration.
        CoreGameManager.current.football.tickPosition = transform.position;
        CoreGameManager.current.football.passPosition = target;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = Random.Range(1f, 1.2f);
        flyTime = time;

        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }

    public void flyForGod(Vector3 target, float tFlyTime)
    {

        var kFootball = CoreGameManager.current.kFootball;
        kFootball.transform.position = transform.position;
        CoreGameManager.current.football.tickPosition = transform.position;
        CoreGameManager.current.football.passPosition = target;
        CoreGameManager.current.startKinetic();
        CoreGameManager.current.isUseFootBallAnimator = false;
        var time = tFlyTime;
        flyTime = time;

        kFootball.setVelocityAirWithDrag(new CCKinetic.TimePoint() { duration = time, point = target }, 0);
        shootStarting = false;
    }

    /// <summary>
    /// 关闭或打开碰撞体
    /// </summary>
    /// <param name="isUseCollider"></param>
    public void setColliderEnabled(bool isUseCollider)
    {
        // True releases the ball, remembering lastHoldingBaller as preHoldingBaller, and leaves
        // physics alone. False hands possession to lastHoldingBaller, clears the receiver and both
        // chasers, stops the trajectory simulation, and makes the ball kinematic with its collider
        // off.
        if (isUseCollider)
        {
            CoreGameManager.current.preHoldingBaller = CoreGameManager.current.lastHoldingBaller;
            CoreGameManager.current.possessingBaller = null;
        }
        else
        {
            trajectory.enable = false;
            CoreGameManager.current.possessingBaller = CoreGameManager.current.lastHoldingBaller;
            CoreGameManager.current.receivingBaller = null;
            CoreGameManager.current.attackChasingBaller = null;
            CoreGameManager.current.defenseChasingBaller = null;
            setRigiboadyfalse();
        }
    }

    /// <summary>
    /// Puts the body in a script-driven state: collider off, kinematic, no gravity.
    /// setRigiboadytrue reverses all three.
    /// </summary>
    public void setRigiboadyfalse()
	{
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
        // Kinetic mode is stopped before physics is restored, then goal checking resumes. The
        // error is logged if the manager still reports kinetic mode afterwards.
        CoreGameManager.current.stopKinetic();
		setRigiboadytrue();
        openGoalCheck();
        if (CoreGameManager.current.isUseKinetic())
        {
            Debug.LogError("CoreGameManager.current.UseKinetic is True");
        }
    }
  	public void setHideThing()
    {
        CoreGameManager.current.possessingBaller = null;
        CoreGameManager.current.attackChasingBaller = null;
        CoreGameManager.current.defenseChasingBaller = null;
    }

    /// <summary>
    /// 进球判断开关.
    /// </summary>
    public void openGoalCheck()
    {
        // A false isCheckGoal lets Update run the goal-line test. Update sets it back to true once
        // it registers a goal.
        isCheckGoal = false;
    }
    /// <summary>
    /// 关闭进球判断.
    /// </summary>
    public void closeGoalCheck()
    {
        // A true isCheckGoal suspends the goal-line test, and lastFootballPos stops updating until
        // the flag is cleared.
        isCheckGoal = true;
    }
    public void resetRigidbodyVelocity()
    {
        // Skipped for a kinematic body, whose motion is set by script rather than by the physics
        // solver.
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

    /// <summary>
    /// 传球的目标队友; cleared while the ball is steered back to a hand (CoreGameManager.DrillResetsAndGameStart).
    /// </summary>
    public Baller teamMate;

    /// <summary>
    /// 轨迹线: draws the path the ball is about to fly (set on the prefab).
    /// </summary>
    public TrajectoryLine trajectoryLine;

    /// <summary>
    /// 数值动画: the scripted flight the ball is following, if any (see setNumericalAnim).
    /// </summary>
    public CCBallFlyWay numericalAnim { get; private set; }

    /// <summary>
    /// Puts the ball on a scripted flight; a flight already running is cancelled first.
    /// </summary>
    public void setNumericalAnim(CCBallFlyWay anim)
    {
        if (numericalAnim != null)
        {
            numericalAnim.CancelPreMoveTask();
        }
        numericalAnim = anim;
        // The coroutine runs on this MonoBehaviour, so deactivating the GameObject or destroying
        // this component also stops the flight.
        StartCoroutine(anim.run(transform));
    }

    #endregion

    #region Private Methods
    public bool isRange(Vector3 target, float distance)
    {
        // Compares squared lengths to avoid a square root. The test is strict, so a target exactly
        // distance away is out of range: 3 units with distance 3 gives 9 < 9, which is false.
        return (transform.position - target).sqrMagnitude < distance * distance;
    }

    const float safeColliderSqrVelocity = 225;
    public void limitVelocity()
    {
        // 225 is 15 squared, so any speed over 15 is halved once per call (20 becomes 10) instead
        // of being clamped to 15.
        if (GetComponent<Rigidbody>().velocity.sqrMagnitude > safeColliderSqrVelocity)
        {
            GetComponent<Rigidbody>().velocity *= 0.5f;
        }
    }

    #endregion

    #region Monobehavior callbacks

    public bool isCheckGoal;
    public void useMeshRender(bool enable)
    {
        if (!meshRender)
        {
            return;
        }
        meshRender.enabled = enable;
    }
    /// <summary>
    /// Set when a goal is registered; it keeps the net-bounds test running until the net countdown
    /// ends.
    /// </summary>
    private bool b_prepare_in = false;
    /// <summary>
    /// One-frame flag that makes Update call footballGoal once for each registered goal.
    /// </summary>
    public bool goal_prepare_in = false;
    /// <summary>
    /// True from the moment the ball reaches the net bounds until the 1.2-second countdown
    /// finishes.
    /// </summary>
    private bool t_ballwithwang = false;
    private float t_ingoaltime = 0;
    /// <summary>
    /// Guards the goal sound so it plays once per goal; reset when the countdown ends.
    /// </summary>
    private bool paly = false;
    void Update()
    {
        // Clears keepIdle as soon as the manager reports the ball is not flying.
        if (CoreGameManager.current.keepIdle && !CoreGameManager.current.isFlying())
        {
            CoreGameManager.current.keepIdle = false;
        }
      
        if (!isCheckGoal)
        {
            // A goal needs the ball past a goal line (z ≥ 52.5 or ≤ −52.5), within half the
            // goalmouth length in x, and a step from the last frame that crossed that line under
            // the bar and between the posts.
            if ((transform.position.z >= 52.5f && Mathf.Abs(transform.position.x) < GM.current.field.GoalmouthLength * 0.5f && checkgoal_right(lastFootballPos, transform.position)) || (transform.position.z <= -52.5f && Mathf.Abs(transform.position.x) < GM.current.field.GoalmouthLength * 0.5f && checkgoal_left(lastFootballPos, transform.position)))
            {
                isCheckGoal = true;

                
                shootStarting = false;
                b_prepare_in = true; goal_prepare_in = true;

                isKineticHit = false;
                kFootballVelocity = Vector3.zero;
                // During a kinetic flight, the kinetic ball's velocity is saved so the bounce
                // below has a direction to reverse.
                if (CoreGameManager.current.isUseKinetic())
                {
                    kFootballVelocity = CoreGameManager.current.kFootball.velocity;
                    isKineticHit = true;
                }

            }

            // Updated only while checking is active, so the next crossing test uses this frame's
            // position as its start.
            lastFootballPos = transform.position;
        }


        /*
            撞  对方立柱 和 横梁

        */
        if (b_prepare_in && !t_ballwithwang)
        {
            bool b_step = false;
            // Past 55.3 in |z| (54.5 plus 0.8) or 3.5 in |x|, the ball has reached the net bounds,
            // and any kinetic flight is stopped there.
            if (transform.position.z > 54.5f + 0.8f || transform.position.z < -54.5f - 0.8f)
            {
                b_step = true;
                if (CoreGameManager.current.isUseKinetic())
                {
                    CoreGameManager.current.stopKinetic();
                }
            }
            if (transform.position.x > 3.5f || transform.position.x < -3.5f)
            {
                b_step = true;
                if (CoreGameManager.current.isUseKinetic())
                {
                    CoreGameManager.current.stopKinetic();
                }
            }
            if (b_step)
            {
                t_ingoaltime = 1.2f;
                t_ballwithwang = true;

                // A physics ball is sent back along its reversed velocity at speed 2. A kinetic
                // hit first restores live physics and then reverses the saved velocity: for
                // example, (0, −1, 20) becomes about (0, 0.1, −2).
                if (!isKineticHit)
                {
                    if (!GetComponent<Rigidbody>().isKinematic)
                    {
                        Vector3 temp = new Vector3();
                        temp = -GetComponent<Rigidbody>().velocity;
                        GetComponent<Rigidbody>().velocity = temp.normalized * 2;
                    }
                }
                else
                {
                    setRigiboadytrue();
                    if (kFootballVelocity != Vector3.zero)
                    {
                        Vector3 temp = new Vector3();
                        temp = -kFootballVelocity;
                        GetComponent<Rigidbody>().velocity = temp.normalized * 2;
                    }
                    
                }
                if (!paly)
                {
                    paly = true;
                    CMM.current.playSoundEffect("Audio/slowCameraGoal");
                }
                // If the ball reaches the net bounds on the same frame the goal is registered,
                // this return delays footballGoal by one frame.
                return;
            }
        }

        /*
        判断球门是否进球 

      
        */


        if (goal_prepare_in)
        {
            // Cleared before the call so footballGoal runs once per registered goal.
            goal_prepare_in = false;
            footballController.footballGoal(transform.position);
        }

        //进球后：球网受到攻击并抖动
        if (t_ballwithwang && t_ingoaltime > 0)
        {
            // Counts 1.2 seconds down in frame time; returning skips the freeze below until it
            // reaches zero.
            t_ingoaltime -= Time.deltaTime;
      
            return;
        }

        //足球静止摄像机归途
        if (t_ballwithwang && t_ingoaltime <= 0)
        {
            // Resets the goal flags and leaves the ball kinematic with collider and gravity off.
            // Goal checking stays suspended until isCheckGoal is cleared again, for example by
            // openRigiboady.
            paly = false;
            t_ballwithwang = false;
            b_prepare_in = false;
            setRigiboadyfalse();
        }

    }
    /// <summary>
    /// Whether the goal was registered during a kinetic flight; it decides which velocity the
    /// bounce reverses.
    /// </summary>
    bool isKineticHit = false;
    //足球进入球门
    private bool checkgoal_right(Vector3 p0, Vector3 p1)
    {
        // A zero previous position means there is no sample yet.
        if (p0 == Vector3.zero)
            return false;

        //判断走过的路径
        if (p0.z >= p1.z)
        {
            return false;
        }
        // Together with the direction test above, this accepts only steps that move toward +z and
        // start no deeper than z = 53.
        if (p0.z > 53)
        {
            return false;
        }

        // Fraction of the step at which it meets z = 52.5. With p0.z = 52 and p1.z = 53, div is
        // 0.5, so tx and ty are the midpoints of the two x and y values.
        float div = (52.5f - p0.z) / (p1.z - p0.z);
        float tx = p0.x + (p1.x - p0.x) * div;
        float ty = p0.y + (p1.y - p0.y) * div;

        // The bar is at 2.4 and the posts at ±3.6; reaching either value counts as a miss.
        if (ty >= 2.4f)
        {
            return false;
        }
        if (tx <= -3.6f || tx >= 3.6f)
        {
            return false;
        }
        return true;
    }
    private bool checkgoal_left(Vector3 p0, Vector3 p1)
    {
        //判断走过的路径
        if (p0 == Vector3.zero)
            return false;

        // Mirror of checkgoal_right for the −z goal: the step must move toward −z and start no
        // deeper than z = −53.
        if (p0.z <= p1.z)
        {
            return false;
        }
        if (p0.z < -53f)
        {
            return false;
        }

        // With p0.z = −52 and p1.z = −53, div is (−52 + 52.5) / (−52 + 53) = 0.5, the point where
        // the step crosses z = −52.5.
        float div = (p0.z + 52.5f) / (p0.z - p1.z);
        float tx = p0.x + (p1.x - p0.x) * div;
        float ty = p0.y + (p1.y - p0.y) * div;

        if (ty >= 2.4f)
        {
            return false;
        }
        if (tx <= -3.6f || tx >= 3.6f)
        {
            return false;
        }
        return true;

    }
    #endregion
}
