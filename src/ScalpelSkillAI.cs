/*
 * Carries out a pass skill that sends the ball to a spot 7 units past a chosen teammate, toward
 * the opposing goal. think and execute both rely on findNextBaller, which stores the chosen
 * receiver in nextBaller_. It first tries strikers, then any non-goalkeeper, and accepts only
 * someone no farther from goal than the passer and within the far-pass distance. execute settles
 * the ball near the ground and walks the passer up to it. It then plays the pass animation, kicks
 * at the animation's hit time and waits out its ending time. stopThisAi clears nextBaller_ and
 * restores the body collider, foot IK and animator value.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
public class ScalpelSkillAI : PassAI
{
    public ScalpelSkillAI()
    {
        ratio = 0.21111f;
        level = 100;
        param = AnimatorParam.Pass;
        priority = AIPriority.HighesetHigher;
        colorButton = 3;
        type = AIType.Initiative;
    }

    protected override bool think(Baller baller)
    {
        // A receiver left from an earlier call blocks a new search, so think reports false until
        // stopThisAi or an aborted execute clears nextBaller_.
        if (nextBaller_ != null)
        {
            return false;
        }
        return findNextBaller(baller);
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // A receiver kept from think is reused; otherwise the search runs again here, because
        // players may have moved since think.
        var isFoundNextBaller = (nextBaller_ != null || findNextBaller(currentBaller));
        if (!isFoundNextBaller ||  CoreGameManager.current.possessingBaller != currentBaller)
        {
            nextBaller_ = null;
            yield break;
        }
        // The passer's body collider stays off for the whole skill; each path that returns after
        // this point calls stopThisAi, which turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        var football = CoreGameManager.current.football;
        bool isReleasedAlready = false;

        if (football.GetComponent<Collider>().enabled)
        {
            currentBaller.resetTempVelocity(0, 0);
            float tickCount = 0;
            var ballTargetPosition = Vector3.zero;
            ballTargetPosition.x = football.transform.position.x;
            ballTargetPosition.y = 0.05f;
            ballTargetPosition.z = football.transform.position.z;
            // Moves the ball a sixth of its remaining gap to height 0.05 at each fixed step, for
            // at most 6 steps. A ball 0.3 above the target is 0.25 above after one step and about
            // 0.1 above after six, so the step cap can end the loop before the 0.05 tolerance
            // (0.0025 squared) is reached.
            while (tickCount < 6 && (ballTargetPosition - football.transform.position).sqrMagnitude > 0.0025f && CoreGameManager.current.possessingBaller!=null)
            {
                if(currentBaller==CoreGameManager.current.possessingBaller)
                {
                    football.transform.position += (ballTargetPosition - CoreGameManager.current.football.transform.position) / 6;
                    tickCount++;
                }
                else
                {
                    break;
                }
                yield return new WaitForFixedUpdate();
            }
            // The passer runs at top speed toward the ball each fixed step while still holding it
            // in an allowed match state, until within sqrDitanceOfExecutingAnimation of the ball.
            while (currentBaller.isHolder() && (CoreGameManager.current.matchState == MatchState.Normal || 
                CoreGameManager.current.matchState == MatchState.KickStart ||
                CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass ||
                CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
                ) && !currentBaller.stopAI)
            {
                if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > sqrDitanceOfExecutingAnimation)
                {
                    currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                    yield return new WaitForFixedUpdate();
                    continue;
                }
                break;
            }

            // Aborts if the walk-up ended because possession, the match state or stopAI changed,
            // not because the ball was reached.
            if (!currentBaller.isHolder() || (CoreGameManager.current.matchState != MatchState.Normal &&
                CoreGameManager.current.matchState != MatchState.KickStart &&
                CoreGameManager.current.matchState != MatchState.TrainGame2PersonPass &&
                CoreGameManager.current.matchState != MatchState.TrainGame3PersonPass
                )|| currentBaller.stopAI)
            {
                nextBaller_ = null;
                stopThisAi(currentBaller);
                yield break;
            }
        }

        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        var newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);
        currentBaller.isHeadIKEnabled = true;
        newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);
        currentBaller.useRootMotionBySkill = true;
        // The animation parameters depend on where the ball will go, so the L and R state names
        // are rebuilt from them on every run.
        param = getParam(currentBaller, newPositionForBall);
        L = param.stateName + "L";
        R = param.stateName + "R";


        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        // The R state plays when the target is on the passer's left, and the L state otherwise.
        string toPlayAnimation = currentBaller.isLeftOfMe(newPositionForBall) ? R : L;
        currentBaller.animator.Play(toPlayAnimation, 0, 0);
        currentBaller.animator.Update(0);
        CoreGameManager.current.nextBaller = nextBaller_;
        var timer = 0f;
        // Waits fixed steps until the animation's hit time; stopping here ends the skill before
        // any kick.
        while (timer < param.hitTime)
        {
            if(currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            timer += GM.current.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        var soundIndex = UnityEngine.Random.Range(1, 4);
        CMM.current.soundEffect.volume = 1;
        string soundEffectFile = "Audio/_21KickBall" + soundIndex;
        CMM.current.playSoundEffect(soundEffectFile);
        onAnimationExecuting(currentBaller);
        currentBaller.setFootIK(true);
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;
        // Random.Range(1, 3) on ints gives 1 or 2, choosing between the two kick clips.
        soundIndex = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1;
        if (soundIndex == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        // Possession is cleared before the pass call, so the ball belongs to nobody while it
        // travels.
        CoreGameManager.current.possessingBaller = null;
        executeTarget(currentBaller, newPositionForBall);
        timer = 0;
        // Once the ball has been kicked, isPassedBall is set whether the ending wait finishes or
        // is cut short by stopAI.
        while (timer < param.waitingTimeWhenEnding)
        {
            if(currentBaller.stopAI)
            {
                CoreGameManager.current.isPassedBall = true;
                stopThisAi(currentBaller);
                yield break;
            }
            timer += GM.current.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        CoreGameManager.current.isPassedBall = true;
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// Returns true only when it has set nextBaller_. The passer must be outside the opposing
    /// goalkeeper's activity area, or the search does not run.
    /// </summary>
    private bool findNextBaller(Baller currentBaller)
    {

        if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
        {
            return false;
        }

        var ret = false;
        var ballers = CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
        var GKBaller = currentBaller.theOtherTeam.GKBaller;
        var goalPosition = currentBaller.theOtherTeam.goalmouthCenterPoint;
        var distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalPosition);
        // Strikers other than the passer who are outside the goalkeeper's area, nearest to the
        // passer first, so the closest one that qualifies wins.
        var findRoles = ballers.Where(a => a.positionType == CardPostionMini.ST && a != currentBaller && isOutScope(GKBaller, a)).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
        var length = findRoles.Length;
        if (length > 0)
        {
            for (var i = 0; i < length; i++)
            {
                var candidate = findRoles[i];
                // A candidate qualifies only if they are no farther from the opposing goal than
                // the passer and within the field's far-pass distance of the passer.
                if (currentBaller.disBetweenTwoPoints(candidate.transform.position, goalPosition) <= distance && inDistanseLinmit(currentBaller, candidate))
                {
                    nextBaller_ = candidate;
                    ret = true;
                    break;
                }
            }
        }

        if (!ret)
        {
            // Fallback: any outfield player outside the goalkeeper's area, checked nearest first
            // under the same two rules.
            findRoles = ballers.Where(a => a.positionType != CardPostionMini.GK && a != currentBaller && isOutScope(GKBaller, a)).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
            length = findRoles.Length;
            if (length > 0)
            {
                for (var i = 0; i < length; i++)
                {
                    var candidate = findRoles[i];
                    if (currentBaller.disBetweenTwoPoints(candidate.transform.position, goalPosition) <= distance && inDistanseLinmit(currentBaller, candidate))
                    {
                        nextBaller_ = candidate;
                        ret = true;
                        break;
                    }
                }
            }
        }
        if (ret)
        {
            return true;
        }

        return false;
    }

    private bool isOutScope(Baller GKBaller,Baller baller)
    {
        // True when the goalkeeper's scopeOfActivities does not contain the player's position.
        return !GKBaller.scopeOfActivities.Contain(baller.transform.position);
    }

    private bool inDistanseLinmit(Baller currentBaller, Baller b)
    {
        var limit = GM.current.field.farPassDistance;
        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= limit;

    }

    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        // For example, a receiver at (0, 0, 10) and a goal center at (0, 0, 40) give direction (0,
        // 0, 1) and a target of (0, 0, 17).
        var dir = currentBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
        var dirNor = dir.normalized;
        var retPos = nextBaller.transform.position + dirNor * 7f;
        return retPos;
    }

    protected void executeTarget(Baller currentBaller, Vector3 newPositionForBall)
    {
        CoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
        // The pass uses the RestrictedArea pass type and goes to the computed spot, not to the
        // receiver's current position.
        currentBaller.passBall(newPositionForBall, nextBaller_, PassType.RestrictedArea);
        if (CoreGameManager.current.matchState == MatchState.Normal)
        {
            // The commentary runs only in the Normal match state; a receiver on the passer's team
            // gets the pass line, and any other case gets the miss line.
            if (nextBaller_ != null && currentBaller.team == nextBaller_.team)
            {
                CMM.current.playCommentary("_21pass", 2);
            }
            else
            {
                CMM.current.playCommentary("_22pass_miss", 2);
            }
        }
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        // Resets everything execute changed and clears nextBaller_, so the next think can search
        // again.
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0, 0);
        nextBaller_ = null;
        currentBaller.setBodyColliderEnabled(true);
    }

}
