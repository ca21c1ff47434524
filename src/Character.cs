using UnityEngine;

/// <summary>
/// Locomotion base of Baller, GoalKeeper and RefereeBaller. Move turns a target into the animator's
/// ForwardAmount/LateralAmount (metres per second in the body's frame); the subclass's
/// OnAnimatorMove turns those back into the Rigidbody velocity. The pitch is the plane y = 0.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody))]
public abstract class Character : MonoBehaviour
{
    /// <summary>
    /// A move target with this x means "no target": the body only turns.
    /// </summary>
    private const float NO_TARGET = -999f;

    /// <summary>
    /// Degrees per second the body turns toward its look target.
    /// </summary>
    private const float TURN_SPEED = 360f;

    [HideInInspector]
    public Animator animator;

    [HideInInspector]
    public Rigidbody rigidbody_;

    /// <summary>
    /// The head looks at this while isHeadIKEnabled is set.
    /// </summary>
    public Transform lookTarget;

    public bool onGround = true;

    /// <summary>
    /// While set, the animation's root motion moves the body instead of Move.
    /// </summary>
    public bool useRootMotionBySkill;

    public bool isHeadIKEnabled = true;

    public float forwardAmount;

    public float lateralAmount;

    /// <summary>
    /// Turns the body to its look target at once on the next Move instead of at TURN_SPEED.
    /// </summary>
    public bool forceTrunAround;

    /// <summary>
    /// Upward speed given by a Move with jump set.
    /// </summary>
    public float jumpPower;

    /// <summary>
    /// Speed the last Move asked for.
    /// </summary>
    public float willVelocity;

    public bool print1;

    public bool print3;

    public bool debugPrint;

    protected float maxVelocity;

    /// <summary>
    /// Share of maxVelocity the character may run at.
    /// </summary>
    protected float runValue = 1f;

    protected GameObject body;

    protected bool IsShaderActive;

    protected Texture oldBodyTexture;

    private Vector3 target_ = new Vector3(NO_TARGET, NO_TARGET, NO_TARGET);

    private float useV_;

    private Vector3 bodyLook_;

    public Vector3 velocity
    {
        get { return rigidbody_.velocity; }
    }

    // Taken on Awake: the match lines a baller up for the kick-off on the frame it is made, before its Start.
    private void Awake()
    {
        animator = GetComponent<Animator>();
        rigidbody_ = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        Init_Start();
    }

    // What a character sets up on Start (its animator and rigidbody are already taken on Awake).
    protected virtual void Init_Start()
    {
    }

    /// <summary>
    /// Moves by a velocity vector, with the body turned the way it moves.
    /// </summary>
    public void Move(Vector3 move, bool jump, Vector3 lookPos)
    {
        move.y = 0f;
        Vector3 bodyLook = move.sqrMagnitude > 0f ? transform.position + move : transform.position + transform.forward;
        Move(transform.position + move, jump, lookPos, move.magnitude, move.magnitude, 1f, bodyLook, false);
    }

    /// <summary>
    /// Runs toward target at useV, at most maxV * runValue, while the body turns to bodyLook (the head
    /// follows lookTarget). A speed of 0 or the (-999, -999, -999) target only turns the body.
    /// </summary>
    public void Move(Vector3 target, bool jump, Vector3 lookPos, float maxV, float useV, float runValue, Vector3 bodyLook, bool isPossessing)
    {
        target_ = target;
        maxVelocity = maxV;
        useV_ = useV;
        this.runValue = runValue;
        bodyLook_ = bodyLook;
        if (jump)
        {
            onGround = false;
            Vector3 v = rigidbody_.velocity;
            v.y = jumpPower;
            rigidbody_.velocity = v;
        }
        else
        {
            CheckGroundStatus();
        }
        if (onGround)
        {
            ConvertMoveTarget();
        }
        UpdateAnimator();
    }

    /// <summary>
    /// Turns the stored target into forwardAmount and lateralAmount, after turning the body.
    /// </summary>
    protected virtual void ConvertMoveTarget()
    {
        if (!useRootMotionBySkill)
        {
            TurnBody();
        }
        Vector3 dir = target_ - transform.position;
        dir.y = 0f;
        float distance = dir.magnitude;
        float speed = Mathf.Min(useV_, maxVelocity * runValue);
        if (target_.x == NO_TARGET || speed <= 0f || distance < 0.01f)
        {
            willVelocity = 0f;
            forwardAmount = 0f;
            lateralAmount = 0f;
            return;
        }
        // Slows down on arrival so one step never overshoots the target.
        float step = Time.fixedDeltaTime;
        if (step > 0f && speed * step > distance)
        {
            speed = distance / step;
        }
        willVelocity = speed;
        Vector3 local = transform.InverseTransformDirection(dir / distance * speed);
        forwardAmount = local.z;
        lateralAmount = local.x;
    }

    private void TurnBody()
    {
        Vector3 look = bodyLook_ - transform.position;
        look.y = 0f;
        if (look.sqrMagnitude < 0.0001f)
        {
            return;
        }
        Quaternion to = Quaternion.LookRotation(look);
        if (forceTrunAround)
        {
            transform.rotation = to;
        }
        else
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, to, TURN_SPEED * Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Lands a jumping character once it is back on the pitch, and keeps a grounded one on it.
    /// </summary>
    private void CheckGroundStatus()
    {
        Vector3 position = transform.position;
        if (!onGround && position.y <= 0f && rigidbody_.velocity.y <= 0f)
        {
            onGround = true;
        }
        if (onGround && !useRootMotionBySkill && position.y < 0f)
        {
            position.y = 0f;
            transform.position = position;
            Vector3 v = rigidbody_.velocity;
            v.y = 0f;
            rigidbody_.velocity = v;
        }
    }

    protected virtual void UpdateAnimator()
    {
        animator.applyRootMotion = onGround;
        animator.SetFloat("ForwardAmount", forwardAmount);
        animator.SetFloat("LateralAmount", lateralAmount);
        animator.SetBool("OnGround", onGround);
        if (!onGround)
        {
            animator.SetFloat("JumpAmount", velocity.y);
        }
    }

    protected virtual void OnAnimatorIK(int layerIndex)
    {
        if (isHeadIKEnabled && lookTarget != null)
        {
            animator.SetLookAtWeight(1f);
            animator.SetLookAtPosition(lookTarget.position);
        }
        else
        {
            animator.SetLookAtWeight(0f);
        }
    }

    /// <summary>
    /// Stops the walk blend: both amounts go to 0 in the animator too.
    /// </summary>
    public void ResetAnimatorData()
    {
        forwardAmount = 0f;
        lateralAmount = 0f;
        willVelocity = 0f;
        animator.SetFloat("ForwardAmount", forwardAmount);
        animator.SetFloat("LateralAmount", lateralAmount);
    }

    /// <summary>
    /// True when any layer is in the named state (short name or "Layer.State" path).
    /// </summary>
    public bool isEnterState(string stateName)
    {
        for (int i = 0; i < animator.layerCount; i++)
        {
            if (animator.GetCurrentAnimatorStateInfo(i).IsName(stateName))
            {
                return true;
            }
        }
        return false;
    }
}
