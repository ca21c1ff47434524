/*
 * Runs a scripted ground pass for the ball carrier. It takes the teammate the team picks, settles
 * the ball on the ground, runs the carrier onto it, then plays a left or right kick and passes
 * toward a point worked out from the receiver's position, the opponent goal and the pitch outline.
 * execute is a coroutine that steps on fixed updates and shares nextBaller_ and param with
 * stopThisAi. Every exit after the body collider is switched off ends in stopThisAi, which undoes
 * the collider, IK, animator and velocity changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAGodSeeScalpelSkillAI : PRIVORAPassAI
{
    public PRIVORAGodSeeScalpelSkillAI()
    {
        // Sets this up as an initiative pass using the Pass animator parameters; execute replaces
        // param on each run with the result of getParam.
        ratio = 0.211111f;
        level = 100;
        param = PRIVORAAnimatorParam.Pass;
        priority = DFCAIPriority.HighesetHigher;
        colorButton = 3;
        type = DFCAIType.Initiative;
    }

    protected override bool think(PRIVORABaller baller)
    {
        // Returns false for every baller, so this class's own check never asks for the skill.
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {

        nextBaller_ = currentBaller.team.thinkGodSeeNextBaller;       //选择传球队友

        // Both early exits come before the body collider is disabled, so there is nothing to
        // restore on them.
        if (nextBaller_ == null)
        {
            Debug.Log("nextBaller_ is null");
            yield break;
        }
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }
        currentBaller.setBodyColliderEnabled(false);    //禁用碰撞盒

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        Vector3 newBallVelocityPoint = Vector3.zero;
        float temp = 0f;
        // The ball is settled and the carrier runs up only while the ball's collider is on;
        // otherwise the kick starts from where the carrier stands.
        if (football.GetComponent<Collider>().enabled)
        {
            currentBaller.resetTempVelocity();
            temp = 0f;
            newBallVelocityPoint = Vector3.zero;
            newBallVelocityPoint.x = football.transform.position.x;
            newBallVelocityPoint.y = 0.05f;
            newBallVelocityPoint.z = football.transform.position.z;
            // Each step moves the ball a sixth of its remaining offset to ground height. After at
            // most 6 steps about (5/6)^6 ≈ 0.33 of the offset is left, unless it first falls
            // within 0.05 units (squared 0.0025) or possession clears.
            while (temp < 6 && (newBallVelocityPoint - football.transform.position).sqrMagnitude > 0.0025f && PRIVORACoreGameManager.current.possessingBaller != null)
            {
                // Losing possession ends only this settling loop; the holder check in the run-up
                // loop below then decides whether the skill goes on.
                if (currentBaller != PRIVORACoreGameManager.current.possessingBaller) { break; }
                football.transform.position += (newBallVelocityPoint - PRIVORACoreGameManager.current.football.transform.position) / 6;
                temp++;
                yield return new WaitForFixedUpdate();
            }
            // Runs the carrier at top speed toward the ball every fixed step until
            // disBetweenTwoPoints drops to sqrDitanceOfExecutingAnimation or below.
            while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > sqrDitanceOfExecutingAnimation)
            {
                // Gives up if the carrier no longer holds the ball or play left the listed states;
                // stopThisAi clears nextBaller_ and turns the body collider back on.
                if (!(currentBaller.isHolder() && (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass) && !currentBaller.stopAI))
                {
                    nextBaller_ = null;
                    stopThisAi(currentBaller);
                    yield break;
                }
                currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                yield return new WaitForFixedUpdate();
            }

        }

        // A receiver in the opponent goal area gets the ball aimed at its own position and passed
        // as GodSeeGroundPassInGoalArea.
        bool isNextBallerInGoalArea = currentBaller.theOtherTeam.isInGoalArea(nextBaller_.transform.position);

        Vector3 newBallPoint;
        currentBaller.setTempVelocity(Vector3.zero);
        newBallPoint = GenerateBallNewPosition(currentBaller, football, nextBaller_);       //预判球的落点---当前baller及next
        currentBaller.isHeadIKEnabled = true;
        if (isNextBallerInGoalArea)
        {
            newBallPoint = nextBaller_.transform.position;
        }

        currentBaller.useRootMotionBySkill = true;
        param = getParam(currentBaller, newBallPoint);
        // The L or R suffix picks the mirrored kick; a point that isLeftOfMe reports as on the
        // carrier's left plays the R state.
        L = param.stateName + "L"; R = param.stateName + "R";
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        string stateName = currentBaller.isLeftOfMe(newBallPoint) ? R : L;
        currentBaller.animator.Play(stateName, 0, 0);
        // Update(0) applies the Play call at once, before the first wait.
        currentBaller.animator.Update(0);
        PRIVORACoreGameManager.current.nextBaller = nextBaller_;
        temp = 0;

        // Counts fixed time until hitTime is reached. For example, hitTime 0.3 with fixedDeltaTime
        // 0.02 takes about 15 steps.
        while (temp < param.hitTime)
        {
            temp += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        // The int overload of Range excludes its upper bound, so this picks sound 1, 2 or 3.
        int audioSoundId = UnityEngine.Random.Range(1, 4);      //加入3个随机的音效

        string audioName = "Audio/_21KickBall" + audioSoundId;
        CMM.current.playSoundEffect(audioName);

        onAnimationExecuting(currentBaller);
        currentBaller.setFootIK(true);
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;

        // Plays a second kick sound, 1 or 2, on top of the first.
        if (UnityEngine.Random.Range(1, 3) == 1)
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        else
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        PRIVORACoreGameManager.current.possessingBaller = null;
        PRIVORACoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);


        if (isNextBallerInGoalArea)
            currentBaller.passBall(newBallPoint, nextBaller_, PRIVORAPassType.GodSeeGroundPassInGoalArea);
        else
            currentBaller.passBall(newBallPoint, nextBaller_, PRIVORAPassType.GodSeeGroundPass);          //传球方法

        // Commentary plays only in the Normal state: the pass line if the receiver is a teammate,
        // otherwise the miss line.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
        {
            if ((nextBaller_ != null) && (currentBaller.team == nextBaller_.team))
                CMM.current.playCommentary("_21pass", 2);
            else
                CMM.current.playCommentary("_22pass_miss", 2);
        }

        temp = 0;
        // Holds the finished kick for waitingTimeWhenEnding. Whether this runs out or stopAI cuts
        // it short, isPassedBall is set and stopThisAi restores the carrier.
        while (temp < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                PRIVORACoreGameManager.current.isPassedBall = true;
                stopThisAi(currentBaller);
                yield break;
            }
            temp += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        PRIVORACoreGameManager.current.isPassedBall = true;
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Aims past the receiver toward the point (0, 0, goal z) and extends that line until it
    /// reaches a z line beyond the outline. For example, with outlineZ 30 the line is z 33; a
    /// receiver at (10,0,20) with goal z 30 gives a 45° angle and a distance of 13/cos45 ≈ 18.38,
    /// ending at (-3,0,33).
    /// </summary>
    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        Vector3 newBallPoint;
        Vector3 fakeNewBallPoint;
        Vector3 playerPositionToBallerDirectionPoint = new Vector3(0, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
        Vector3 playerPositionToBallerDirectionPointAndNextBallerZ =
            new Vector3(nextBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
        float angle = Vector3.Angle(playerPositionToBallerDirectionPoint, playerPositionToBallerDirectionPointAndNextBallerZ);
        float outlineZ = PRIVORACoreGameManager.current.getOutLineZ();
        // Gives 1 or -1 from the sign of outlineZ; a zero outlineZ makes it NaN.
        float positiveOrNegative = Mathf.Abs(outlineZ) / outlineZ;

        //增加一个值使射门落点在边线外（左右可能有误差）

        float one = 2f;

        // Beyond 36 the line sits 2 inside the outline. Otherwise it sits half the gap to 36
        // outside, e.g. |outlineZ| 30 gives +3.
        if (Mathf.Abs(outlineZ) > 36)
        {
            one = -2f;
        }
        else
        {
            one = (36 - Mathf.Abs(outlineZ)) * 0.5f;
        }

        // Dividing the z gap by the cosine of the angle turns it into the length along the slanted
        // direction.
        float tempDistance = Mathf.Abs(((Mathf.Abs(outlineZ) + one) * positiveOrNegative - nextBaller.transform.position.z) / Mathf.Cos((angle) * Mathf.Deg2Rad));     //角度为弧度需要进行转换!!

        fakeNewBallPoint = nextBaller.transform.position + playerPositionToBallerDirectionPoint.normalized * Mathf.Abs(tempDistance);

        newBallPoint = fakeNewBallPoint;
        return newBallPoint;
    }

    /// <summary>
    /// Undoes what execute changed on the carrier and clears nextBaller_, so a later run starts
    /// without a stale receiver.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
        currentBaller.setBodyColliderEnabled(true);
    }
}
