/*
 * Plays a chest receive of an incoming pass as a coroutine in phases. The baller runs to the
 * ground point under passPosition, then stands and waits out the leftover flight time. Next it
 * plays a left- or right-side chest animation chosen by where the opponent goal lies, then hands
 * the ball to the football animator and plays a kick sound. Each phase aborts through stopThisAi
 * when the AI is stopped, another baller took last hold, or the game is not normal. The first two
 * phases also abort when the ball starts moving away or this baller already possesses it.
 */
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

    /// <summary>
    /// The ball is treated as arriving 0.1 above the body transform's height.
    /// </summary>
    protected override float landPointY(Baller currentBaller)
    {
        return currentBaller.bodyTranform.transform.position.y + 0.1f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 passPosition = football.passPosition;
        Vector3 target = passPosition;
        target.y = 0f;
        football.needChangeVelicity = false;
        // This replaces the constructor's ChestingReceive, so every later hitTime, stateName and
        // waitingTimeWhenEnding read comes from ChestingBack.
        this.param = AnimatorParam.ChestingBack;
        float timeToLand = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        float hitTime = this.param.hitTime;
        // This is the time left for running: the ball's remaining flight minus the hit time, so
        // the chest motion starts before the ball lands. If it is negative and the baller is not
        // already at the target, the first loop check aborts.
        float moveBudget = timeToLand - hitTime;
        // This large sentinel keeps the first comparison from triggering the ball-moving-away
        // abort; after that, currentMagnitude holds the previous frame's ball-to-passPosition
        // distance.
        this.currentMagnitude = 999999f;
        float t = 0f;
        while (!currentBaller.IsEnterArea(target, 0.2f))
        {
            float ballToTarget = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (currentBaller.stopAI || ballToTarget > this.currentMagnitude || t > moveBudget || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(), target);
            yield return new WaitForEndOfFrame();
            // The distance is stored after the yield, so the next frame compares against this
            // frame's distance.
            this.currentMagnitude = ballToTarget;
            t += GM.current.deltaTime;
        }
        currentBaller.TurnToAtOnce(football.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
        this.currentMagnitude = 999999f;
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.animator.SetInteger("HighReceiveAmount", 1);
        // The standing wait uses whatever the run left of moveBudget; for example, a budget of 1.2
        // and a run of 0.8 leave about 0.4 s of waiting.
        float waitBudget = moveBudget - t;
        float waitedTime = 0f;
        while (waitedTime <= waitBudget)
        {
            float ballToTarget = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (currentBaller.stopAI || ballToTarget > this.currentMagnitude || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame())
            {
                currentBaller.animator.SetInteger("HighReceiveAmount", 0);
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = ballToTarget;
            waitedTime += GM.current.deltaTime;
        }
        currentBaller.animator.SetInteger("HighReceiveAmount", 0);
        this.onBeforeRealExecute(currentBaller, null);
        string sideStateName = this.param.stateName;
        Vector3 goalLocal = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // A goal at local x >= 0 adds R and a negative x adds L, so the state name becomes the
        // param's stateName plus that side letter.
        sideStateName += ((goalLocal.x >= 0f) ? "R" : "L");
        string stateName = sideStateName;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
        // Calling Play and then Update(0) applies the state in this frame instead of at the next
        // animator tick.
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        t = 0f;
        float phaseTime = this.param.hitTime;
        while (t < phaseTime)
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
        // Kinetic flight is stopped and waited out before the football animator plays, so the two
        // do not both move the ball.
        CoreGameManager.current.stopKinetic();
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateName);
        int soundIndex = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (soundIndex == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        t = 0f;
        phaseTime = this.param.waitingTimeWhenEnding;
        while (t <= phaseTime)
        {
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame())
            {
                // During half time the abort is ignored and the ending wait runs to completion.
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
        // The ball collider is turned off only if this baller still has last possession.
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
        yield break;
    }

    private AnimatorParam getParam(Baller currentBaller, Football football)
    {
        // All points are flattened to the ground plane so the angle measures horizontal heading
        // only.
        Vector3 tickPoint = new Vector3(football.tickPosition.x, 0f, football.tickPosition.z);
        Vector3 passPoint = new Vector3(football.passPosition.x, 0f, football.passPosition.z);
        Vector3 goalPoint = new Vector3(currentBaller.theOtherTeam.goalmouthCenterPoint.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        Vector3 ballerPoint = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.transform.position.z);
        Vector3 ballDirection = (tickPoint - passPoint).normalized;
        Vector3 goalDirection = (goalPoint - ballerPoint).normalized;
        ballDirection.y = 0f;
        goalDirection.y = 0f;
        float angle = Vector3.Angle(ballDirection, goalDirection);
        // This buckets the angle between the ball's travel and the direction to goal: up to 62.5
        // gives Side45, up to 112.5 Side, up to 157.5 Side135, otherwise Back. For example, 90
        // degrees gives ChestingSide.
        if (angle <= 62.5f)
        {
            return AnimatorParam.ChestingSide45;
        }
        if (angle <= 112.5f)
        {
            return AnimatorParam.ChestingSide;
        }
        if (angle <= 157.5f)
        {
            return AnimatorParam.ChestingSide135;
        }
        return AnimatorParam.ChestingBack;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        // Clears the shared receive flags and restores the animator parameter, root motion, temp
        // velocity and body collider that execute changed; every exit of execute calls it.
        CoreGameManager.current.football.shootStarting = false;
        CoreGameManager.current.receivingBaller = null;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.setBodyColliderEnabled(true);
    }
}
