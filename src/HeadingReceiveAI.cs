using System.Collections;
using UnityEngine;

public class HeadingReceiveAI : TakePassAI
{
    private const string stateName = "ChestReceiving";

    public HeadingReceiveAI()
    {
        this.param = AnimatorParam.ChestingReceive;
        this.ratio += 0.0001f;
        this.canNotGetBallHight = 0.4f;
        this.ballLeftTime = 0.5f;
    }

    protected override float landPointY(Baller currentBaller)
    {
        return currentBaller.bodyTranform.transform.position.y + 0.1f;
    }

    /// <summary>
    /// Runs in three timed phases: run to the landing spot, wait there until the ball is due, then
    /// play the chest animation and hand the ball to the football animator.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 passPosition = football.passPosition;
        Vector3 target = passPosition;
        target.y = 0f;
        football.needChangeVelicity = false;
        this.param = AnimatorParam.ChestingBack;
        // Time left before the ball lands, minus the animation's hit time, is the budget for
        // running and waiting; e.g. flyTime 1.5, elapsed 0.3, hitTime 0.4 leaves 0.8 s.
        float num = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        float hitTime = this.param.hitTime;
        float num2 = num - hitTime;
        // Large start value so the first distance check never counts as the ball moving away.
        this.currentMagnitude = 999999f;
        float t = 0f;
        while (!currentBaller.IsEnterArea(target, 0.2f))
        {
            float num3 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            // A growing distance from ball to pass point means the ball is already past its
            // target, so the receive is abandoned.
            if (currentBaller.stopAI || num3 > this.currentMagnitude || t > num2 || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(), target);
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = num3;
            t += GM.current.deltaTime;
        }
        // Face the ball's tick position before the body collider is switched off and the wait
        // begins.
        currentBaller.TurnToAtOnce(football.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
        this.currentMagnitude = 999999f;
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.animator.SetInteger("HighReceiveAmount", 1);
        // Only the part of the budget not used while running is spent waiting.
        float num4 = num2 - t;
        float num5 = 0f;
        while (num5 <= num4)
        {
            float num3 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (currentBaller.stopAI || num3 > this.currentMagnitude || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame())
            {
                currentBaller.animator.SetInteger("HighReceiveAmount", 0);
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = num3;
            num5 += GM.current.deltaTime;
        }
        currentBaller.animator.SetInteger("HighReceiveAmount", 0);
        this.onBeforeRealExecute(currentBaller, null);
        string text = this.param.stateName;
        // The goal's side in local space picks the R or L variant of the state name.
        Vector3 vector = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
        text += ((vector.x >= 0f) ? "R" : "L");
        string stateName = text;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
        currentBaller.animator.Play(stateName, 0, 0f);
        // Update(0) applies the new state this frame, so root motion starts from its first pose.
        currentBaller.animator.Update(0f);
        t = 0f;
        float num6 = this.param.hitTime;
        while (t < num6)
        {
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            t += GM.current.deltaTime;
        }
        this.caculateReceiveBallSuccessRate(currentBaller);
        // Ball physics must be stopped before the football animator takes over; the loop below
        // waits while it still reports updating.
        CoreGameManager.current.stopKinetic();
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateName);
        int num7 = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (num7 == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        t = 0f;
        num6 = this.param.waitingTimeWhenEnding;
        while (t <= num6)
        {
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame())
            {
                // During half time an interrupt does not cut the ending short, so the animation
                // plays out.
                if (CoreGameManager.current.matchState != MatchState.HalfTime)
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
            t += GM.current.deltaTime;
        }
        this.executeEnd(currentBaller, football);
        this.stopThisAi(currentBaller);
        // The ball's collider is turned off only if this player still holds it.
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
        yield break;
    }

    /// <summary>
    /// Maps the angle between the ball's travel direction and the way to the opposing goal to a
    /// chest animation: up to 62.5, 112.5, 157.5 degrees, else the back variant.
    /// </summary>
    private AnimatorParam getParam(Baller currentBaller, Football football)
    {
        Vector3 a = new Vector3(football.tickPosition.x, 0f, football.tickPosition.z);
        Vector3 lhs = new Vector3(football.passPosition.x, 0f, football.passPosition.z);
        Vector3 rhs = new Vector3(currentBaller.theOtherTeam.goalmouthCenterPoint.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        Vector3 a2 = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.transform.position.z);
        Vector3 normalized = (a - lhs).normalized;
        Vector3 normalized2 = (rhs - a2).normalized;
        normalized.y = 0f;
        normalized2.y = 0f;
        float num = Vector3.Angle(normalized, normalized2);
        if (num <= 62.5f)
        {
            return AnimatorParam.ChestingSide45;
        }
        if (num <= 112.5f)
        {
            return AnimatorParam.ChestingSide;
        }
        if (num <= 157.5f)
        {
            return AnimatorParam.ChestingSide135;
        }
        return AnimatorParam.ChestingBack;
    }

    /// <summary>
    /// Puts back all that execute changed: shot flag, receiver, ball animator, root motion,
    /// velocity and body collider.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.football.shootStarting = false;
        CoreGameManager.current.receivingBaller = null;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.setBodyColliderEnabled(true);
    }
}
