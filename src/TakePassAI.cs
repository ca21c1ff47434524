/*
 * Base receive AI for passes, extended by classes such as TakeLongPassAI. Its own execute() only
 * waits one frame, so subclasses supply the real movement. It holds distance and timing fields for
 * subclasses to use. It also provides the shared steps: stamping receive time and heart on finish,
 * playing commentary and counting a successful pass, choosing the animation leg, and on stop
 * clearing the manager's receiving baller and restoring the baller's physics.
 */
using System.Collections;
using UnityEngine;

public class TakePassAI : UnionReceiveAI
{
    /// <summary>
    /// Starts large so that a subclass's first distance comparison never reads as the ball moving
    /// away.
    /// </summary>
    protected float currentMagnitude = 999999f;
    protected float ballLeftTime;
    protected float canNotGetBallHight;

    public TakePassAI()
    {
        // Builds on the base level of 16, giving 17.
        level += 1;
        ratio = 0.6f;
        this.canNotGetBallHight = 0f;
        this.ballLeftTime = 0.45f;
        this.param = AnimatorParam.TakePass;
    }

    public override void receive(Baller receiver, UnionBallers ub)
    {
        base.receive(receiver, ub);
    }

    protected virtual float landPointY(Baller currentBaller)
    {
        return 0.2f;
    }

    protected virtual void executeEnd(Baller currentBaller, Football football)
    {
        currentBaller.lastReceiveBallTime = Time.time;
        currentBaller.heartTime = currentBaller.getRadomHeart();
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        yield return new WaitForEndOfFrame();
    }

    protected virtual void caculateReceiveBallSuccessRate(Baller currentBaller)
    {
        // Commentary plays only for a teammate's pass during normal play. The statistic below is
        // counted in every case.
        if (CoreGameManager.current.lastPassingBaller != null && currentBaller.team == CoreGameManager.current.lastPassingBaller.team && CoreGameManager.current.matchState == MatchState.Normal)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
            {
                // The integer Range excludes its upper bound, so this picks clip 1, 2 or 3.
                CMM.current.playCommentary($"_24catch_area{UnityEngine.Random.Range(1, 4)}", 2);
            }
            else if (UnityEngine.Random.Range(1, 101) > 70)
            {
                CMM.current.playCommentary("_24catch_area3", 1);
            }
            else
            {
                // This picks clip 1 or 2.
                CMM.current.playCommentary($"_23catch{UnityEngine.Random.Range(1, 3)}", 2);
            }
        }
        currentBaller.team.teamStatisticData.passSuccessNumber++;
    }

    protected virtual float generateWillPlayAnimationLeg(Baller currentBaller)
    {
        float legSign = currentBaller.currentFrontFoot() == currentBaller.rightFootTransform ? 1 : -1;
        Football football = CoreGameManager.current.football;
        Vector3 tickPositon = football.tickPosition;
        Vector3 passPoint = football.passPosition;
        Vector3 ballerPostion = currentBaller.transform.position;
        // Returns 1 or -1, and the front-foot value set above is always replaced. When the landing
        // point is at or ahead of the baller in z, a pass point at or left of the baller in x
        // gives -1 and one to the right gives 1. When the landing point is behind, the mapping
        // flips.
        if (tickPositon.z >= ballerPostion.z)
        {
            if (passPoint.x <= ballerPostion.x)
            {
                legSign = -1;
            }
            else
            {
                legSign = 1;
            }
        }
        else
        {
            if (passPoint.x <= ballerPostion.x)
            {
                legSign = 1;
            }
            else
            {
                legSign = -1;
            }
        }
        return legSign;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.receivingBaller = null;
        // The animator parameter is reset to its end value, and the body collider and
        // rotation-only constraints are restored after the receive.
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        currentBaller.resetTempVelocity();
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }
}
