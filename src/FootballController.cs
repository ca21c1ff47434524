/*
 * Keeps the match ball in step with whatever drives it and applies the field rules that follow
 * from its position. Each Update refreshes shared CoreGameManager flags and clears a receiving
 * player when a pass has died. It then copies the pose of the ball animator object or, failing
 * that, of the kinetic ball. FixedUpdate hides ball effects and calls tryResetingBallPosition.
 * That method raycasts shots against goal nets, detects the ball leaving the side or end lines,
 * waits half a second before reporting it, and pulls a sunk or far-flung ball back into range.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Football))]
public class FootballController : MonoBehaviour
{
    Football football;

    Vector3 pausedVelocity;
    Vector3 pausedAngularVelocity;
    public GameObject animatorFootball;
    public GameObject kFootball;

    bool paused;

    Vector3 lastPosition_;
    Vector3 lastChangedNormal_;

    /// <summary>
    /// The last point where a shot's ray met the goal net held in firstHitCollider_. The ball is
    /// moved here when the shot ends up past the end line.
    /// </summary>
    Vector3 lastHitPos_;
    Collider firstHitCollider_;

    /// <summary>
    /// Fixed-step time since outState left NotFound. Once it passes 0.5, the pending state is
    /// handled and both values reset.
    /// </summary>
    float outElapsed_ = 0f;
    enum OutState
    {
        NotFound,
        OutSide,
        OutBottom,
        Goal,
    }
    [SerializeField]
    OutState outState = OutState.NotFound;

    void Start()
    {
        football = GetComponent<Football>();

        // As a pvp client this ball is not simulated here: gravity is off and the component
        // disables itself until resetAI turns both back on.
        if (GM.current.playerClub.pvpState == "runasclient")
        {
            GetComponent<Rigidbody>().useGravity = false;
            this.enabled = false;
            Debug.Log("Close football Controler");
        }
    }

    public void resetAI()
    {
        GetComponent<Rigidbody>().useGravity = true;
        this.enabled = true;
        Debug.Log("Open football Controler");
    }


    /// <summary>
    /// Puts the football exactly where what drives it has it now (the ball animator, or the
    /// kinetic ball), without waiting for the next Update.
    /// </summary>
    public void RecoverFootBallAccurate()
    {
        // The animator ball takes priority over the kinetic ball, the same order Update uses. With
        // neither active, the pose is left unchanged.
        GameObject source = null;
        if (CoreGameManager.current.isUseFootBallAnimator)
        {
            source = animatorFootball;
        }
        else if (CoreGameManager.current.isUseKinetic())
        {
            source = kFootball;
        }
        if (source != null)
        {
            football.transform.position = source.transform.position;
            football.transform.rotation = source.transform.rotation;
        }
    }

    void Update()
    {
        // Re-arms both shoot inputs whenever no shot is in progress.
        if (CoreGameManager.current.football.shootStarting == false)
        {
            if (CoreGameManager.current.canPressShoot == false)
                CoreGameManager.current.canPressShoot = true;
            if (CoreGameManager.current.canPressSkillShoot == false)
                CoreGameManager.current.canPressSkillShoot = true;
        }

        if (CoreGameManager.current.isCornerKick
            && football.trajectory.enable == false)
        {
            CoreGameManager.current.isCornerKick = false;
        }

        // This case is a free kinetic ball heading to a receiver with no chasers. The pass is
        // dropped when the ball is still, slower than sqrMagnitude 0.1 (speed about 0.32), or when
        // flyDetal has reached flyTime.
        if (CoreGameManager.current.isUseKinetic()
            && CoreGameManager.current.possessingBaller == null
            && CoreGameManager.current.receivingBaller != null
            && CoreGameManager.current.attackChasingBaller == null
            && CoreGameManager.current.defenseChasingBaller == null
            && GetComponent<Collider>().enabled == false)
        {
            if (CoreGameManager.current.kFootball.still
                || CoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f)
            {
                CoreGameManager.current.receivingBaller = null;
            }
            else if (CoreGameManager.current.flyDetal >= football.flyTime)
            {
                CoreGameManager.current.receivingBaller = null;
            }
        }

        // The same checks with both chasers set: here only a fully still ball releases the
        // receiver.
        if (CoreGameManager.current.isUseKinetic()
            && CoreGameManager.current.possessingBaller == null
            && CoreGameManager.current.receivingBaller != null
            && CoreGameManager.current.attackChasingBaller != null
            && CoreGameManager.current.defenseChasingBaller != null
            && GetComponent<Collider>().enabled == false
            && CoreGameManager.current.kFootball.still == true)
        {
            CoreGameManager.current.receivingBaller = null;
        }

        // With nobody owning, receiving or chasing a still or slow kinetic ball, a started shot
        // counts as finished.
        if (CoreGameManager.current.isUseKinetic()
            && CoreGameManager.current.possessingBaller == null
            && CoreGameManager.current.receivingBaller == null
            && CoreGameManager.current.attackChasingBaller == null
            && CoreGameManager.current.defenseChasingBaller == null
            && GetComponent<Collider>().enabled == false)
        {
            if (CoreGameManager.current.kFootball.still
                || CoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f)
            {
                if (football.shootStarting)
                {
                    football.shootStarting = false;
                }
            }
        }

        #region 动画启动
        // The return keeps the kinetic block from overwriting the animated pose in the same frame.
        if (CoreGameManager.current.isUseFootBallAnimator)
        {
            if (animatorFootball != null)
            {
                football.transform.position = animatorFootball.transform.position;
                football.transform.rotation = animatorFootball.transform.rotation;
            }
            return;
        }
        #endregion
        #region 运动学启动
        if (CoreGameManager.current.isUseKinetic())
        {
            // flyDetal grows until it first exceeds flyTime and then stops; the receiver check
            // above compares against the same flyTime.
            if (CoreGameManager.current.flyDetal <= football.flyTime)
            {
                CoreGameManager.current.flyDetal += GM.current.deltaTime;
            }
            if (kFootball != null)
            {
                football.transform.position = kFootball.transform.position;
                football.transform.rotation = kFootball.transform.rotation;
            }
        }
        #endregion
    }

    void FixedUpdate()
    {
        if (GM.current.playerClub.pvpState != "" && GM.current.playerClub.pvp_waitstate != "")
        {
            return;
        }
        // Effects are hidden once fxDuration has passed since lastFxTime and the ball is at height
        // 0.2 or lower. An airborne ball keeps them.
        if (football.isFx && Time.time - football.lastFxTime > football.fxDuration
            && transform.position.y <= 0.2f)
        {
            football.isFx = false;
            CoreGameManager.current.hideBallAllFx();
        }

        tryResetingBallPosition();
    }


    void setCollider(RaycastHit hitInfo)
    {
        // Only a goal net on the ball's own half counts: a positive product of the two z values
        // puts both on the same side of z = 0.
        if (hitInfo.collider.transform.position.z * football.transform.position.z > 0
                && hitInfo.collider.gameObject.GetComponent<GoalmouthNetController>() != null)
        {
            // The ball must also move toward that end. A net at positive z needs a positive z
            // velocity, and a net at negative z needs a negative one.
            if (Vector3.Dot(Vector3.forward * Mathf.Sign(hitInfo.collider.transform.position.z), football.GetComponent<Rigidbody>().velocity.normalized) > 0)
            {
                firstHitCollider_ = hitInfo.collider;
                lastHitPos_ = hitInfo.point;
            }
        }
    }

    private void tryResetingBallPosition()
    {
        // Nothing happens at half time, during a line-ball, or in any state besides LineHandBall,
        // Normal and WaitingForRealState.
        if (CoreGameManager.current.matchState == MatchState.HalfTime)
        {
            return;
        }
        if (football.flagOfLineBall)
        {
            return;
        }
        if(football.flagOfLineBall == false
            && CoreGameManager.current.matchState != MatchState.LineHandBall
            && CoreGameManager.current.matchState != MatchState.Normal
            && CoreGameManager.current.matchState != MatchState.WaitingForRealState)
        {
            return;
        }
        var velocity = CoreGameManager.current.kFootball.velocity;
        var ballVelocityMagnitude = velocity.sqrMagnitude;
        RaycastHit hit;
        // During a shot, a ray along the kinetic velocity records where the ball meets a goal net,
        // so a ball that crosses the end line can be put back at that net.
        if (football.shootStarting)
        {
            if (Physics.Raycast(transform.position, CoreGameManager.current.kFootball.velocity, out hit))
            {
                if (firstHitCollider_ == null)
                {
                    setCollider(hit);
                }
                else if (hit.collider == firstHitCollider_)
                {
                    lastHitPos_ = hit.point;
                }
                else if (GM.current.field.isOutBottom(football) && firstHitCollider_ != null)
                {
                    if (football.shootStarting && outState == OutState.OutBottom)
                    {
                        // Random.Range(1, 3) on ints yields 1 or 2, picking one of two commentary
                        // keys.
                        CMM.current.playCommentary("_30shot_miss" + UnityEngine.Random.Range(1, 3), 1);
                    }                   
                    transform.position = lastHitPos_;
                    firstHitCollider_ = null;

                    if (football.shootStarting)
                    {
                        football.shootStarting = false;
                    }
                }
                else
                {
                    setCollider(hit);
                }
            }
        }
        else
        {
            firstHitCollider_ = null;
        }

        // While a state is pending, the detection branches below are skipped. If each step adds
        // 0.02, the handler runs on roughly the 26th step.
        if (outState != OutState.NotFound)
        {
            outElapsed_ += GM.current.fixedDeltaTime;
            if (outElapsed_ > 0.5f)
            {
                // 界外
                if(outState == OutState.OutSide)
                {
                    CoreGameManager.current.outSide();
                }
                else if (outState == OutState.OutBottom)
                {
                    if (football.shootStarting)
                    {
                        CMM.current.playCommentary("_30shot_miss" + UnityEngine.Random.Range(1, 3), 1);
                    }                        
                    CoreGameManager.current.outBottom();
                }
                else if (outState == OutState.Goal)
                { }
                outElapsed_ = 0;
                outState = OutState.NotFound;
                firstHitCollider_ = null;
                if (football.shootStarting)
                {
                    football.shootStarting = false;
                }
            }
        }
        else if (outState == OutState.NotFound
            && CoreGameManager.current.matchState == MatchState.Normal
            && GM.current.field.isOutSide(football))
        {
            outState = OutState.OutSide;
            CoreGameManager.current.matchState = MatchState.WaitingForRealState;
        }
        else if (outState == OutState.NotFound
            && CoreGameManager.current.matchState == MatchState.Normal
            && GM.current.field.isOutBottom(football))
        {
            // A crossing inside the goal is not marked OutBottom. Otherwise the crossing point is
            // kept in outVector3 before the match waits.
            if (!GM.current.field.isGoal(football))
            {
                outState = OutState.OutBottom;
                football.outVector3 = football.transform.position;
                CoreGameManager.current.matchState = MatchState.WaitingForRealState;
            }
        }
        else if (ballVelocityMagnitude < 4  
            && !football.shootStarting
            && transform.position.y > 1
            && ballVelocityMagnitude == 0
            && football.isNeedResetingBallPosition)
        {

            var position = football.transform.position;
            var dir = position.normalized;
            dir.y = 0;
            CoreGameManager.current.stopKinetic();
            football.setColliderEnabled(true);
        }
        // A shot ends when the gravity-driven, non-kinematic ball is falling or level at height
        // 0.2 or lower.
        if (GetComponent<Collider>().enabled
        && GetComponent<Rigidbody>().isKinematic == false
        && GetComponent<Rigidbody>().useGravity == true
        && football.shootStarting
        && GetComponent<Rigidbody>().velocity.y <= 0
        && transform.position.y <= 0.2f)
        {
            football.shootStarting = false;
        }

        // A ball below y = -1 is lifted to 1.1 times its radius, keeping x and z.
        if (transform.position.y < -1)
        {
            transform.position = new Vector3(transform.position.x, football.realRadius * 1.1f,
                transform.position.z);
        }

        // With a field Width of 80 the limit is 56. A ball at x = 60 is stopped, moved to x = 40
        // on the same side, and then resetFootball clears its state.
        if (Mathf.Abs(transform.position.x) > GM.current.field.Width * 0.7f)
        {
            CoreGameManager.current.stopKinetic();
            if (transform.position.x > 0)
            {
                transform.position = new Vector3(40, football.realRadius * 1.1f,
                transform.position.z);
            }
            else
            {
                transform.position = new Vector3(-40, football.realRadius * 1.1f,
                transform.position.z);
            }
            resetFootball();
        }
        // Beyond 63 along z, the ball is stopped and clamped to z = ±63 at ground height, then
        // reset the same way.
        if (Mathf.Abs(transform.position.z) > 63)
        {
            CoreGameManager.current.stopKinetic();
            if (transform.position.z > 0)
            {
                transform.position = new Vector3(transform.position.x, football.realRadius * 1.1f,
                    63);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, football.realRadius * 1.1f,
                -63);
            }
            resetFootball();
        }
    }

    /// <summary>
    /// Ends any shot and trajectory, re-enables the collider and drops the receiving player.
    /// </summary>
    void resetFootball()
    {
        football.shootStarting = false;
        football.setColliderEnabled(true);
        football.trajectory.enable = false;
        CoreGameManager.current.receivingBaller = null;
    }


    public void footballGoal(Vector3 goalPosition)
    {
        // Marking Goal keeps tryResetingBallPosition from detecting side or end-line exits until
        // the half-second wait clears it.
        outState = OutState.Goal;
        CoreGameManager.current.goal(goalPosition);
    }
}
