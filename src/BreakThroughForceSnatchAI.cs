/*
 * Runs a defender's challenge on the ball holder as a coroutine-driven AI. think() accepts only
 * the team's best defender standing within 2 units of the last holder, off to the holder's side or
 * behind them. execute() then makes up to six attempts about 0.5 seconds apart, tracking a point
 * beside the holder in between. Each attempt made from the box beside or just behind the holder
 * costs both players energy, then rolls in turn for a tackle, a blocked challenge, or a
 * side-by-side interference run. The rate helpers turn player stats into the odds those rolls use,
 * and stopThisAi clears the flags execute sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakThroughForceSnatchAI : BreakThroughForwardAI
{
    private float totalTime;
    /// <summary>
    /// Seconds between attempts: each attempt resets hitWaitTime to this value, and it is
    /// multiplied by the attempt count to scale the energy cost.
    /// </summary>
    private float everyTime = 0.5f;
    /// <summary>
    /// The attempt on which count reaches this value sets isEnd, so the loop makes at most six
    /// attempts unless an earlier outcome ends it.
    /// </summary>
    private int sanpCount = 6;

    public BreakThroughForceSnatchAI()
    {
        ratio = ratio + 0.031f;
        param = AnimatorParam.Interference;
        type = AIType.Basis;
        // 0.5 s times 6 attempts gives 3 seconds.
        totalTime = (everyTime * sanpCount);
    }

    protected override bool think(Baller currentBaller)
    {
        float targetAngle = 60f;
        float minDistance = 2f;

        Baller lastBaller = CoreGameManager.current.lastHoldingBaller;

        // Unity's bool conversion makes a missing last holder fail here, and only the team's
        // designated best defender may start this AI.
        if (lastBaller && currentBaller == currentBaller.team.myTeamBestDefender)
        {
            // In the holder's local frame, positive z is ahead of the holder and positive x is to
            // their right.
            Vector3 pos = lastBaller.transform.InverseTransformPoint(currentBaller.transform.position);
            float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastBaller.transform.position);

            // && binds tighter than ||, so the 2-unit distance limit applies to both cases.
            // Example: local (1.5, 0, 0.5) gives atan2 ≈ 71.6° > 60 at distance ≈ 1.58, so it
            // passes; any point with z < 0 within 2 units also passes.
            if (Mathf.Abs(Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg) > targetAngle && distance <= minDistance|| pos.z < 0 && distance <= minDistance)
            {
                return true;
            }
        }

        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // The target is the current possessor, not the lastHoldingBaller that think() checked; if
        // nobody possesses the ball, the AI stops at once.
        lastDefinder_ = CoreGameManager.current.possessingBaller;

        if (lastDefinder_ == null)
        {
            stopThisAi(currentBaller);
            yield break;
        }

        if (CoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -20)
        {
            // Integer Random.Range excludes its upper bound, so the suffix is 1 or 2.
            CMM.current.playCommentary("_32defence" + UnityEngine.Random.Range(1, 3),3);
        }

        Football football = CoreGameManager.current.football;

        isKickWhenExecute = true;

        currentBaller.isHeadIKEnabled = false;

        Vector3 targetPosition = GenerateBallerTargetPosition(currentBaller, lastDefinder_);

        currentBaller.TurnToAtOnce(lastDefinder_.transform.position);

        bool isEnd = false;

        float hitWaitTime = 0;

        float totalWaitTime = 0;

        int count = 0;

        while ((!isEnd && CoreGameManager.current.matchState == MatchState.Normal))
        {
            // Leaves and heads for the ball at half speed when the team stops defending, when
            // stopAI is set, or when play is not AutoPlay, playerDefense is off and the challenger
            // is on teamA.
            if (CoreGameManager.current.currentDefensingTeam != currentBaller.team || currentBaller.stopAI || (CoreGameManager.current.playMode != PlayMode.AutoPlay && !CoreGameManager.current.playerDefense && currentBaller.team == CoreGameManager.current.teamA))
            {
                currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.5f, football.transform.position);
                stopThisAi(currentBaller);
                yield break;
            }

            if (totalWaitTime > totalTime)
            {
                totalWaitTime -= GM.current.deltaTime;
                hitWaitTime -= GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
                continue;
            }
            // An attempt starts only once the gap left over from the previous one has run out;
            // otherwise the else branch keeps the challenger beside the holder.
            if (hitWaitTime <= 0)
            {
                count++;

                // Reaching the limit marks this as the last attempt, but the attempt itself still
                // runs.
                if (count >= sanpCount)
                {
                    isEnd = true;
                }

                // When the ball is not in a takeable state, the challenger heads for it and the
                // coroutine returns straight away, skipping stopThisAi and the code after the
                // loop.
                if (!isCanExe(football, currentBaller, lastDefinder_))
                {
                    currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.5f, football.transform.position);
                    yield break;
                }

                // The gap restarts before the checks below, so an attempt skipped for a high ball
                // or a bad position still counts toward the limit.
                hitWaitTime = everyTime;

                if (lastDefinder_.isUsingHighBallSkill && football.transform.position.y >= lastDefinder_.highAltitudeStandards)
                {
                    hitWaitTime -= GM.current.deltaTime;
                    yield return new WaitForEndOfFrame();
                    continue;
                }

                Vector3 relativePos = lastDefinder_.transform.InverseTransformPoint(currentBaller.transform.position);
                float x = relativePos.x;
                float z = relativePos.z;

                // The challenger must be within 1.5 units to either side of the holder and between
                // 1.5 units behind and 0.5 units ahead of them.
                if (!((z > -1.5f && z < -0.5f && x > -1.5f && x < 1.5f) || (z > -0.5f && z < 0.5f && x > -1.5f && x < 1.5f)))
                {
                    hitWaitTime -= GM.current.deltaTime;
                    yield return new WaitForEndOfFrame();
                    continue;
                }

                currentBaller.tryInvokingPassiveSkill("PhysicalConfrontationAICondition");

                lastDefinder_.tryInvokingPassiveSkill("PhysicalConfrontationAICondition");

                currentBaller.isForceSnatch = true;

                // The cost grows with each attempt: t is 0.5 on the first, 1.0 on the second and
                // 1.5 on the third.
                ConsumeEnergy(lastDefinder_, currentBaller, everyTime * count);

                Baller corePersionBaller = lastDefinder_.lastCorePersionBaller;

                // Integer Random.Range(1, 100) yields 1 to 99, so the roll runs from 0.01 to 0.99;
                // a rate of 0.01 or less never succeeds and a rate of 1 or more always does.
                if (UnityEngine.Random.Range(1, 100) / 100f < TackleSuccessRate(currentBaller, lastDefinder_, corePersionBaller))
                {
					// Values 1 to 49 out of 99 pass, so the elastico path is taken about 49.5% of
					// the time after a successful tackle.
					if (UnityEngine.Random.Range(1, 100) < 50)
					{
                        string p1 = "ElasticoL";
						string p2 = "ElasticoR";

                        // If the holder lies to the challenger's left (negative local x),
                        // ElasticoR plays; otherwise ElasticoL plays.
                        string p_1 = currentBaller.transform.InverseTransformPoint(lastDefinder_.transform.position).x < 0 ? p2 : p1;

                        currentBaller.useRootMotionBySkill = true;

                        currentBaller.animator.Play(p_1, 0, 0);
                        currentBaller.animator.Update(0);

                        Vector3 p = lastDefinder_.transform.position + lastDefinder_.GetComponent<Rigidbody>().velocity.normalized * 5;

                        Vector3 d = lastDefinder_.transform.position + lastDefinder_.GetComponent<Rigidbody>().velocity.normalized * 1;

                        // The challenger runs at full speed to a point 1 unit ahead of the holder
                        // along the holder's velocity direction.
                        currentBaller.ForwardTo(d, currentBaller.getMaxVelocity(), d);

                        // The challenger's velocity direction is turned by 30°, in a direction
                        // chosen by which side of the holder the challenger is on.
                        float f = (lastDefinder_.transform.InverseTransformPoint(currentBaller.transform.position).x < 0 ? -30 : 30) * Mathf.Deg2Rad;

                        Vector3 d_ = currentBaller.GetComponent<Rigidbody>().velocity.normalized * 5;

                        // Standard 2D rotation in the XZ plane: x' = x·cos f − z·sin f and z' =
                        // x·sin f + z·cos f, applied to a 5-unit vector.
                        float p11 = d_.x * Mathf.Cos(f) - d_.z * Mathf.Sin(f);

                        float p12 = d_.x * Mathf.Sin(f) + d_.z * Mathf.Cos(f);

                        Vector3 p13 = new Vector3(p11, 0, p12) + currentBaller.transform.position;

                        lastDefinder_.TurnToAtOnce(p13);

						lastDefinder_.needWaitAnimationFinish = true;

                        // The holder faces the rotated point 5 units from the challenger and is
                        // given a zero speed, so they turn toward it without moving.
                        lastDefinder_.ForwardTo(p13, 0, p13);

                        float u = 0f;

						// Holds for 0.2 s while the elastico animation starts, quitting early only
						// on stopAI.
						while (u < 0.2f)
						{
							if (currentBaller.stopAI)
							{
								currentBaller.useRootMotionBySkill = false;
								stopThisAi(currentBaller);
								yield break;
							}

							yield return new WaitForEndOfFrame();

							u += GM.current.deltaTime;
						}

                        // Then chases the ball at full speed for 0.3 s, re-aiming at its position
                        // every frame.
                        u = 0.3f;

						while (u > 0)
						{
							if (CoreGameManager.current.playMode != PlayMode.AutoPlay && !CoreGameManager.current.playerDefense && currentBaller.team == CoreGameManager.current.teamA || currentBaller.stopAI)
								{
								currentBaller.useRootMotionBySkill = false;
								stopThisAi(currentBaller);
								yield break;
							}

							Vector3 pos = football.transform.position;

							currentBaller.ForwardTo(pos, currentBaller.getMaxVelocity(), pos);

							u -= GM.current.deltaTime;

							yield return new WaitForEndOfFrame();
						}

						lastDefinder_.needWaitAnimationFinish = false;

						isEnd = true;

						currentBaller.useRootMotionBySkill = false;
					}
                    else
                    {
                        // The challenger becomes the last holder, and the holder gets the
                        // blocked-not-fall reaction AI together with half their minimum hard time.
                        CoreGameManager.current.lastHoldingBaller = currentBaller;

                        football.setColliderEnabled(true);

                        Vector3 p_1 = lastDefinder_.transform.position + lastDefinder_.GetComponent<Rigidbody>().velocity.normalized * 5;
                        // The target point lies 5 units ahead of the holder along the holder's
                        // velocity direction.
                        Vector3 d = lastDefinder_.transform.position + lastDefinder_.GetComponent<Rigidbody>().velocity.normalized * 5;

                        currentBaller.ForwardTo(d, currentBaller.getMaxVelocity(), d);

                        lastDefinder_.tryInvokingReceiveAI<ByBreakThroughBlockedNotFall>(new UnionBallers(currentBaller));

                        lastDefinder_.hardTime = lastDefinder_.HardTimerMin / 2;

                        isEnd = true;
                    }
				}
                else if (UnityEngine.Random.Range(1, 100) / 100f < DribblingSuccessRate(currentBaller, lastDefinder_, corePersionBaller))
                {
                    // Holder wins: the challenger halts and plays the blocked animation on the
                    // side facing the holder, then sits out half their minimum hard time.
                    currentBaller.StopRigibodyMove();

                    AnimatorParam t = AnimatorParam.ByBlockedNotFall;

                    Vector3 pos = currentBaller.transform.InverseTransformPoint(lastDefinder_.transform.position);

                    string p1 = "ByBlockedNotFallL";
                    string p2 = "ByBlockedNotFallR";

                    string p = pos.x < 0 ? p1 : p2;

                    currentBaller.animator.Play(p, 0, 0);
                    currentBaller.animator.Update(0);

                    currentBaller.hardTime = currentBaller.HardTimerMin / 2;

                    // The challenger is recorded on the holder only while the holder still
                    // possesses the ball.
                    if (CoreGameManager.current.possessingBaller == lastDefinder_)
                    {
                        lastDefinder_.lastGrabOrSlideBaller = currentBaller;
                    }

                    float t1 = 0f;


                    // Waits for the animation's hit time; on stopAI it resets the animator
                    // parameter before quitting.
                    while (t1 < t.hitTime)
                    {
                        if (currentBaller.stopAI)
                        {
                            currentBaller.animator.SetFloat(t.paramName, t.endParamValue);
                            stopThisAi(currentBaller);
                            yield break;
                        }
                        yield return new WaitForEndOfFrame();
                        t1 += GM.current.deltaTime;
                    }

                    currentBaller.animator.SetFloat(t.paramName, t.endParamValue);
                    hitWaitTime -= t.hitTime;
                    isEnd = true;
                }
                else if (!(UnityEngine.Random.Range(1, 100) / 100f < FaultRate(currentBaller, lastDefinder_, corePersionBaller)))
                {
                    // Reached unless the fault roll falls below 0.02, which only the value 1
                    // (0.01) does; a fault leaves the attempt with no action.
                    onBeforeRealExecute(currentBaller, lastDefinder_);

                    // Faces the direction the holder is facing, using a point 100 units ahead of
                    // them, so both run side by side.
                    currentBaller.RotateToAtOnce(lastDefinder_.transform.TransformPoint(Vector3.forward * 100));

                    AnimatorParam t = AnimatorParam.ByInterference;

                    Vector3 pos = currentBaller.transform.InverseTransformPoint(lastDefinder_.transform.position);
                    // OPLeg is 1 when the holder is to the challenger's right and -1 when to the
                    // left.
                    currentBaller.animator.SetFloat("OPLeg", pos.x > 0 ? 1 : -1);

                    currentBaller.animator.SetBool("EntryEmpty", true);
                    currentBaller.animator.SetLayerWeight(1, 1);
                    currentBaller.animator.SetFloat(t.paramName, t.startParamValue);

                    if (CoreGameManager.current.possessingBaller == lastDefinder_)
                    {
                        lastDefinder_.lastGrabOrSlideBaller = currentBaller;
                    }

                    float velocityP = currentBaller.getMaxVelocity() * 0.6f;
                    float velocityD = lastDefinder_.getMaxVelocity() * 0.6f;
                    // Both players run at the slower of their two 60% speeds. Example: top speeds
                    // 8 and 10 give 4.8 for both, and the challenger gets 5.05 so it stays level.
                    float v = velocityP > velocityD ? velocityD : velocityP;

                    currentBaller.ForwardTo(targetPosition, v + 0.25f, targetPosition);
                    lastDefinder_.ForwardTo(lastDefinder_.moveTarget, v, lastDefinder_.moveTarget);

                    float waitTime = t.hitTime;

                    while (waitTime > 0)
                    {
                        if (CoreGameManager.current.playMode != PlayMode.AutoPlay && !CoreGameManager.current.playerDefense && currentBaller.team == CoreGameManager.current.teamA)
                        {
                            currentBaller.animator.SetFloat(t.paramName, t.endParamValue);
                            currentBaller.animator.SetLayerWeight(1, 0);
                            currentBaller.animator.SetBool("EntryEmpty", false);
                            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.5f, football.transform.position);
                            stopThisAi(currentBaller);
                            yield break;
                        }
                        if (currentBaller.stopAI)
                        {
                            currentBaller.animator.SetFloat(t.paramName, t.endParamValue);
                            currentBaller.animator.SetLayerWeight(1, 0);
                            currentBaller.animator.SetBool("EntryEmpty", false);
                            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.5f, football.transform.position);
                            stopThisAi(currentBaller);
                            yield break;
                        }

                        // The side point is recomputed every frame because the holder keeps
                        // moving.
                        targetPosition = GenerateBallerTargetPosition(currentBaller, lastDefinder_);
                        currentBaller.ForwardTo(targetPosition, v + 0.25f, targetPosition);
                        lastDefinder_.ForwardTo(lastDefinder_.moveTarget, v, lastDefinder_.moveTarget);

                        waitTime -= GM.current.deltaTime;
                        yield return new WaitForEndOfFrame();
                    }

                    currentBaller.animator.SetFloat(t.paramName, t.endParamValue);
                    currentBaller.animator.SetLayerWeight(1, 0);
                    currentBaller.animator.SetBool("EntryEmpty", false);
                    // This path does not set isEnd, so the loop continues; the next gap becomes
                    // 0.5 minus the hit time minus the frame time, so a hit time of 0.5 or more
                    // lets the next attempt start on the next frame.
                    hitWaitTime -= t.hitTime;
                }
                currentBaller.isForceSnatch = false;
            }
            else
            {
                targetPosition = GenerateBallerTargetPosition(currentBaller, lastDefinder_);
                currentBaller.ForwardTo(targetPosition, currentBaller.getMaxVelocity(), targetPosition);
            }
            hitWaitTime -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        onAnimationExecuting(currentBaller);

        currentBaller.isHeadIKEnabled = true;

        currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.5f, football.transform.position);

        if (currentBaller.isForceSnatch)
        {
            currentBaller.isForceSnatch = false;
        }

        // When the challenger's z, signed by the team's attacking direction, is below -20, or
        // their hp is used up, the team's catch-up flags are reset and this challenger is allowed
        // to catch up.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z < -20 || currentBaller.hpValue <= 0)
        {
            currentBaller.team.resetCanCatchUp(false);
            currentBaller.isCanCatchUp = true;
        }

        stopThisAi(currentBaller);
    }

	/// <summary>
	/// The floor is 0.05 when the challenger's compete is at most 0.8 of the holder's. Example:
	/// compete 60 against 50 gives (60 − 40) / 50 = 0.4, times 2 is 0.8, plus 0.05 is 0.85.
	/// </summary>
	protected float InterfaceSuccessRate(Baller currentBaller, Baller lastHoldingBaller)
	{
		float compete_ = lastHoldingBaller.dataRevise.compete;
		return (Mathf.Max((currentBaller.dataRevise.compete - compete_ * 0.8f) / compete_, 0) * 2.0f) + 0.05f;
	}

	/// <summary>
	/// A positive correction, meaning the holder out-dribbles the challenger, lowers the chance.
	/// Example: steals 20% and correction 0.2 give 0.05 + 0.2 − 0.2 = 0.05.
	/// </summary>
	protected float TackleSuccessRate(Baller currentBaller, Baller lastHoldingBaller, Baller corePersionBaller)
	{
		float ground = 0.05f;
		float tackle = currentBaller.data.skillStealsPer / 100f;
		float skillCorrectionRate = SkillCorrectionRate(currentBaller, lastHoldingBaller, corePersionBaller);

        return ground + tackle - skillCorrectionRate;
    }

    /// <summary>
    /// Scales a base of 0.05 by the challenger's skillPassPer and the correction. Example: 50% and
    /// correction 0.56 give 0.05 × 1.5 × 1.56 ≈ 0.117.
    /// </summary>
    protected float DribblingSuccessRate(Baller currentBaller, Baller lastHoldingBaller, Baller corePersionBaller)
    {
        float ground = 0.05f;
        float dribbling = currentBaller.data.skillPassPer / 100f;
        float skillCorrectionRate = SkillCorrectionRate(currentBaller, lastHoldingBaller, corePersionBaller);

        return ground * (1 + dribbling) * (1 + skillCorrectionRate);
    }

    protected float SkillCorrectionRate(Baller currentBaller, Baller lastHoldingBaller, Baller corePersionBaller)
    {
        float max = 4;
        float space = 0.2f;
        float factor = 0.15f;
        float rate = 0f;
        float e1 = 0f;

        // A core person adds 15% of their tackle to the challenger's tackle. Example: holder
        // dribbling 40, challenger tackle 60 and core tackle 40 give an effective tackle of 66,
        // and (max(−66/41, −4) + 1) × 0.2 ≈ −0.122.
        if (corePersionBaller)
        {
            e1 = corePersionBaller.dataRevise.tackle * factor;
            rate = lastHoldingBaller.dataRevise.dribbling < (currentBaller.dataRevise.tackle + e1) ? ((Mathf.Max((currentBaller.dataRevise.tackle + e1) / (lastHoldingBaller.dataRevise.dribbling + 1) * -1, max * -1) + 1) * space) : ((Mathf.Min(lastHoldingBaller.dataRevise.dribbling / (currentBaller.dataRevise.tackle + e1 + 1), max) - 1) * space);
        }
        else
        {
            // Without a core person the holder's dribbling is compared with the challenger's
            // tackle alone. Example: holder dribbling 80 and challenger tackle 20 give (min(80/21, 4) -
            // 1) * 0.2 ≈ 0.562. The ratio is capped at 4, so the result stays between -0.6 and
            // 0.6.
            rate = lastHoldingBaller.dataRevise.dribbling < currentBaller.dataRevise.tackle ? ((Mathf.Max((currentBaller.dataRevise.tackle) / (lastHoldingBaller.dataRevise.dribbling + 1) * -1, max * -1) + 1) * space) : ((Mathf.Min(lastHoldingBaller.dataRevise.dribbling / (currentBaller.dataRevise.tackle + 1), max) - 1) * space);
        }

        return rate;
    }

    protected float FaultRate(Baller currentBaller, Baller lastHoldingBaller, Baller corePersionBaller)
    {
        // Constant regardless of the players, so the fault check in execute succeeds only on the
        // lowest roll.
        return 0.02f;
    }

    protected void ConsumeEnergy(Baller lastHoldingBaller, Baller currentBaller, float t)
    {
        float factor = 0.05f;

        // Each side pays an amount based on the opponent's compete. Example: holder compete 60 and
        // t 0.5 charge the challenger 60 × 0.05 × 0.5 = 1.5.
        float e1 = lastHoldingBaller.dataRevise.compete * factor * t;

        float e2 = currentBaller.dataRevise.compete * factor * t;

        currentBaller.consumeEnergy(e1, true);
        lastHoldingBaller.consumeEnergy(e2, true);
    }

    protected Vector3 GenerateBallerTargetPosition(Baller currentBaller, Baller lastHoldingBaller)
    {
        // isLeft is -1 when the challenger is on the holder's right; because Vector3.left is
        // negative x, the point then lands on the right.
        int isLeft = lastHoldingBaller.transform.InverseTransformPoint(currentBaller.transform.position).x > 0 ? -1 : 1;
        // Example: a challenger at local x 0.8 gets the local point (0.5, 0, 0.5), half a unit
        // ahead of the holder on the challenger's own side.
        return lastHoldingBaller.transform.TransformPoint(Vector3.forward * 0.5f + Vector3.left * 0.5f * isLeft);
    }

    protected bool isCanExe(Football football, Baller currentBaller, Baller defender)
    {
        bool isCanExep = false;

        // The ball counts as takeable when its collider is off, or when it is low (below 0.5),
        // slow (under 3) and within 1 unit of the holder.
        if (!football.GetComponent<Collider>().enabled || (football.GetComponent<Collider>().enabled && football.transform.position.y < 0.5f && football.GetComponent<Rigidbody>().velocity.magnitude < 3.0f && currentBaller.disBetweenTwoPoints(football.transform.position, defender.transform.position) < 1))
        {
            isCanExep = true;
        }

        return isCanExep;
    }

    /// <summary>
    /// Only resets the two flags execute changes; it does not call the base implementation.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.isForceSnatch = false;
        currentBaller.isHeadIKEnabled = true;
    }
}
