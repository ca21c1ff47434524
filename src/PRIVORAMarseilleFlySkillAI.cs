/*
 * Runs the Marseille fly skill as a coroutine. The ball holder faces the opponents' goal, plays
 * the skill animation and keeps the ball for up to 1.32 seconds. If a teammate receive was
 * arranged at the start, the holder then teleports forward and passes to a wide forward or
 * striker. execute drives the sequence: getNextBaller picks the receiver, GenerateBallNewPosition
 * gives the pass target and getParam picks the turn-pass animation from the angle to it.
 * stopThisAi clears the skill's flags on each exit, and execute overwrites the found_ and param
 * fields on every run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IFix;

//盘带

public class PRIVORAMarseilleFlySkillAI : PRIVORADribblingAI
{

    /// <summary>
    /// True when tryPassSkillGrabUnionReceiveAI succeeded in the current run. It decides whether
    /// the ball animator plays, how stopAI is honoured, and whether the teleport and pass happen.
    /// </summary>
    private bool found_ = false;

    protected string stateNameL_ = "MarseilleFlyL";

    protected string stateNameR_ = "MarseilleFlyR";

    /// <summary>
    /// Reused candidate buffer. getNextBaller clears it first, so it only holds the wide forwards
    /// and strikers from the latest call.
    /// </summary>
    private List<PRIVORABaller> getNextBallers = new List<PRIVORABaller>();

    public PRIVORAMarseilleFlySkillAI()
    {
        ratio = 0.532f;
        priority = DFCAIPriority.Low;//优先级
        // Increments the level inherited from the base class rather than assigning it.
        level++;
        // execute replaces this with the turn-pass parameter chosen by getParam, so after a pass
        // the field no longer holds SkillMarseille.
        param = PRIVORAAnimatorParam.SkillMarseille;
        type = DFCAIType.Initiative;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        Vector3 forward = currentBaller.transform.forward.normalized * 7f;

        found_ = false;

        var soundEffId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffId);
        
        var stateName = stateNameL_;

        var allowTimeForCommunicate = 0f;
        var maxTimeForCommunicate = 1.32f;
        var football = PRIVORACoreGameManager.current.football;

        // Runs before the animation starts because found_ gates the forbid-steal reset below and
        // everything after the hold loop.
        found_ = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (found_)
        {
            //防止收到拦截动作
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Captured once here, so the teleport after the hold loop moves along this direction even
        // if the baller has since turned.
        var dir_ = (currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position).normalized;
        var latestFlashDistance = currentBaller.data.addFlashDistance;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(stateName, 0, 0.0f);
        // Update(0f) applies the new state at once instead of on the next animator tick.
        currentBaller.animator.Update(0f);
        currentBaller.stopTickMoveTo = true;

        // The loop then waits one physics step at a time until the ball's kinetic update has
        // stopped, logging an error on each step that it has not.
        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        //技能召唤，传球队友
        if (found_)
        {
            PRIVORACoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);
        }

        // The loop ends after 1.32 seconds of summed deltaTime, which is 66 frames at 0.02 s, or
        // as soon as another baller holds the ball.
        while (allowTimeForCommunicate < maxTimeForCommunicate && PRIVORACoreGameManager.current.possessingBaller == currentBaller)
        {
            allowTimeForCommunicate += CMM.current.deltaTime;
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (found_)
            {
                // The forbid-steal timer counts down only while found_. stopAI is ignored until
                // the timer drops below zero, so a requested stop cannot cut the skill short in
                // that window.
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }
            else
            {
                if (currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }


            // A shooting chance ends the skill early.
            if (canShoot(currentBaller))
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;
        }

        //召唤结束
        if (found_)
        {
            PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
            //专项动作移动
            currentBaller.transform.position = currentBaller.transform.position + dir_ * latestFlashDistance;
            var currentBallerPos = currentBaller.transform.position;
            currentBallerPos.y = 0f;
            currentBaller.transform.position = currentBallerPos;
            // Called after the teleport, so the ball is placed against the baller's new position.
            ResetFootballPos(currentBaller, targetPos, football);
            // Can return null when no LW, RW or ST teammate exists; the skill then ends without a
            // pass.
            PRIVORABaller nextBaller = getNextBaller(currentBaller);
            // Ends the skill without a pass; stopThisAi still clears the flags.
            if (nextBaller == null)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            Vector3 newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller);
            // getParam gives an unsigned angle, so the L or R suffix is chosen separately from
            // which side the target is on.
            param = getParam(currentBaller,newPositionForBall);
            var stateNameLeft = param.stateName + "L";
            var stateNameRight = param.stateName + "R";

            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
            // When isLeftOfMe is true the R state plays; when it is false the L state plays.
            var passStateName = currentBaller.isLeftOfMe(newPositionForBall) ? stateNameRight : stateNameLeft;
            currentBaller.animator.Play(passStateName, 0, 0.0f);
            currentBaller.animator.Update(0f);
            var passStateMaxTime = 0.0f;
            // Waits until the animation's hit time before releasing the ball. Unlike the hold
            // loop, it aborts only on fouls, not on every non-Normal match state.
            while (passStateMaxTime < param.hitTime)
            {
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
                {
                    // Sets the end parameter value so an aborted pass does not leave the blend at
                    // its start value.
                    currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
                    stopThisAi(currentBaller);
                    yield break;
                }
                passStateMaxTime += CMM.current.deltaTime;
                yield return mms;
            }
            currentBaller.setFootIK(true);
            currentBaller.team.lastPassBaller = currentBaller;
            // Integer Random.Range excludes its upper bound, so this gives 1 or 2 with equal odds.
            var rNumber = Random.Range(1, 3);
            if (rNumber == 1)
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            else
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            currentBaller.lastPassBallTime = Time.time;
            currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
            currentBaller.passBall(newPositionForBall, nextBaller, PRIVORAPassType.Normal);

            nextBaller = null;
            newPositionForBall = default;

        }
        // Reached both after a pass and when no receive was arranged.
        stopThisAi(currentBaller);
        // Range(1, 4) yields 1 to 3, which picks one of three commentary clips.
        CMM.current.playCommentary("_26past" + (Random.Range(1, 4)).ToString(), 2);
    }

    /// <summary>
    /// Clears the skill's flags. Setting the forbid-steal time to -1 makes any later check treat it
    /// as already expired.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }

    //生成传球目标
    private PRIVORABaller getNextBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller nextBaller = null;
        getNextBallers.Clear();
        // The loop starts at index 1, so the baller in slot 0 is never a candidate; the current
        // baller is skipped as well.
        for (int i = 1; i < currentBaller.team.ballers.Length; ++i)
        {
            PRIVORABaller temBaller = currentBaller.team.ballers[i];
            if (temBaller == currentBaller)
            {
                continue;
            }
            if (temBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW || temBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW || temBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
            {
                getNextBallers.Add(temBaller);
            }
        }
        float miniDistance = float.MaxValue;
        // This is the sign of the goal's z, either +1 or -1, so the reference point (0, 0, ±half
        // field length) lies at the attacked end.
        float dir = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        // Keeps the candidate nearest that end point, and the strict comparison keeps the earlier
        // one on a tie. With an empty list, nextBaller stays null.
        for (int i = 0; i < getNextBallers.Count; i++)
        {
            PRIVORABaller baller = getNextBallers[i];
            float distance = currentBaller.disBetweenTwoPoints(baller.transform.position, new UnityEngine.Vector3(0, 0, dir * DFCGM.current.field.Length * 0.5f));
            if (distance < miniDistance)
            {
                miniDistance = distance;
                nextBaller = baller;
            }
        }
        return nextBaller;
    }

    //生成接球球员的新的位置
    protected Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        // Every branch yields the receiver's current position, so the pass targets where they
        // stand now.
        Vector3 newPositionForBall = nextBaller.transform.position;
        if (Mathf.Abs(newPositionForBall.x) >= 34)
        {
            newPositionForBall = new Vector3(nextBaller.transform.position.x, newPositionForBall.y, newPositionForBall.z);
        }
        if (Mathf.Abs(newPositionForBall.z) >= 52)
        {
            newPositionForBall = new Vector3(newPositionForBall.x, newPositionForBall.y, nextBaller.transform.position.z);
        }
        return newPositionForBall;
    }

    //生成起始动作状态
    protected PRIVORAAnimatorParam getParam(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        var forwardV = currentBaller.transform.forward.normalized;
        var toV = (newPositionForBall - currentBaller.transform.position).normalized;
        // Flattening removes height so that only the horizontal turn counts; Vector3.Angle returns
        // a value from 0 to 180 degrees.
        forwardV.y = 0.0f;
        toV.y = 0.0f;
        float angle = Vector3.Angle(forwardV, toV);
        PRIVORAAnimatorParam param;
        // Example: a target 100 degrees off the baller's facing falls in (62.5, 112.5] and uses
        // TurnPassBall90. Any angle above 112.5 uses TurnPassBall135.
        if (angle <= 62.5f)
        {
            param = PRIVORAAnimatorParam.TurnPassBall45;
        }
        else if (angle <= 112.5f)
        {
            param = PRIVORAAnimatorParam.TurnPassBall90;
        }
        else if (angle <= 157.5f)
        {
            param = PRIVORAAnimatorParam.TurnPassBall135;
        }
        else
        {
            param = PRIVORAAnimatorParam.TurnPassBall135;
        }
        return param;
    }
}
