/*
 * Runs a dribbling skill as a coroutine. The baller first aims at a point on the opponent byline,
 * then each frame may hand off to a shot or a pass. It keeps checking whether to cut inside toward
 * the goal center, and runs toward the current target at full speed. execute sets up the target,
 * sound and dribbling animation, then loops one step per yield until an exit condition is met.
 * Every exit calls stopThisAi, which restores the colliders, root motion, head IK and animator
 * that the skill changed. The three bool fields hold per-run decisions and are reset at the start
 * of each run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAKuangFengSkillAI : PRIVORADribblingAI
{
    /// <summary>
    /// Set once the baller turns toward the goal center; after that the cut-in checks are skipped
    /// and the target stays fixed.
    /// </summary>
    bool isCutIn;
    bool isExe8m;
    /// <summary>
    /// Makes the checkDribblingBall call deep in the attacking half happen only once per run.
    /// </summary>
    bool isDribblingInGoal;
    /// <summary>
    /// Sets the inherited dribbling settings; level ends one higher than the value the base
    /// constructor left.
    /// </summary>
    public PRIVORAKuangFengSkillAI() : base()
    {
        ratio = 0.539f;
        priority = DFCAIPriority.Low;
        ++level;
        param = PRIVORAAnimatorParam.Dribbling;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;

    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // The collider is turned off before the early checks, so even those exits re-enable it
        // through stopThisAi.
        currentBaller.setColiderState(false);

        // Only the current ball holder may run the skill; the pass flag is cleared so no earlier
        // value survives this run.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
            stopThisAi(currentBaller);
            yield break;
        }

        // Also refuses to start while the game reports the ball as flying.
        if (PRIVORACoreGameManager.current.isFlying())
        {
            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
            stopThisAi(currentBaller);
            yield break;
        }

        currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
        isCutIn = false;
        isExe8m = false;
        isDribblingInGoal = false;

        float halfLength = DFCGM.current.field.Length * 0.5f;
        // Sign of the opponent goal z, so +1 or -1: a goal at z = -52.5 gives -1.
        float goalDirection = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        Vector3 attackForward = currentBaller.team.attackForward;
        float x = currentBaller.transform.position.x;
        float attackDirectionXMin = 0;
        float maxAttackDirectionX = 0;

        // Wide players get a target x drawn from a band 26 to 33 m out on their own side; others
        // keep their current x. Example: a right winger at x = 12 gets a random x in [26, 33].
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM
           || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
        {
            if (currentBaller.transform.position.x > 0)
            {
                attackDirectionXMin = 26;
                maxAttackDirectionX = 33;
                x = UnityEngine.Random.Range(attackDirectionXMin, maxAttackDirectionX);
            }
            else
            {
                attackDirectionXMin = -26;
                maxAttackDirectionX = -33;

                // Range takes the lower bound first, so the negative band is passed as (-33, -26).
                x = UnityEngine.Random.Range(maxAttackDirectionX, attackDirectionXMin);
            }
        }

        // The first target lies on the opponent byline, at z = ±52.5 in the attack direction.
        Vector3 pos = new Vector3(x, 0, currentBaller.team.attackForward.z * 52.5f);
        currentBaller.TurnToAtOnce(pos);
        PRIVORACoreGameManager.current.stopKinetic();
        currentBaller.removeFaLaoZuZhouBuff();
        // Plays the first skill's sound, so the skills list must have at least one entry.
        var skillAudioId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioId);

        // Starts the dribbling animation and fills the inherited dribblingTimeLimit.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        var startTime = 0f;
        // Seconds of pass-OK frames still needed before a pass is allowed; it counts down only
        // while canPass holds.
        var nextActionstartTimeRatio = 0.5f;
        while (true)
        {
            if (currentBaller.isSkillKuangFeng())
            {
                #region 如果是自动打带球,而且达到了射门的条件,那么马上停止动作
                if (!isMatchNormal())
                {
                    currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                    stopThisAi(currentBaller);
                    yield break;
                }

                // The football animator is forced on each frame while the skill runs.
                if (!PRIVORACoreGameManager.current.isUseFootBallAnimator)
                {
                    PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
                }

                //自动打带球
                if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
                currentBaller.team == PRIVORACoreGameManager.current.teamB)
                {
                    // Only the AI side (auto play, or team B) weighs shooting and passing; a team
                    // A baller in other play modes just keeps dribbling.
                    var attackOk = canShoot(currentBaller);
                    var passOk = canPass(currentBaller);

                    if (passOk)
                    {
                        //不让马上停
                        nextActionstartTimeRatio -= CMM.current.deltaTime;
                        // Wide midfielders with a pass option never shoot on that frame.
                        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
                            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM)
                        {
                            attackOk = false;
                        }
                    }

                    // A shot ends the skill at once; when isLessShoot holds, the shot becomes a
                    // pass by setting the pass flags before stopping.
                    if (attackOk)
                    {
                        if (currentBaller.isLessShoot())
                        {
                            Debug.Log("<color=yellow> " + currentBaller.data.name + " 小角度打门改为传球:</color>");
                            attackOk = false;
                            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = true;
                            currentBaller.isDribblingThinkPassOK = true;
                            currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng = true;
                        }

                        stopThisAi(currentBaller);
                        yield break;
                    }
                    else
                    {
                        // A pass needs about 0.5 s of pass-OK frames: at a deltaTime of 1/60 the
                        // counter first drops below zero on the 31st such frame.
                        if (passOk && nextActionstartTimeRatio < 0f)
                        {
                            currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = true;
                            stopThisAi(currentBaller);
                            currentBaller.isDribblingThinkPassOK = true;
                            yield break;
                        }
                    }
                }
                #endregion

                #region 如果可以切,要向横向跑位
                if (!isCutIn)
                {
                    var z = currentBaller.transform.position.z;
                    float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0, 0, goalDirection * 52.5f));
                    z = Mathf.Abs(z);
                    // Metres left to the byline: with halfLength 52.5 and z = 47 this is 5.5, so
                    // the 8 m coin flip applies.
                    float disTotalToLine = halfLength - z;
                    // Within 4 m of the byline the cut is forced. Within 8 m it is a coin flip
                    // made once, because isExe8m is then set.
                    if (disTotalToLine <= 4)
                    {
                        isCutIn = true;
                    }
                    else if (disTotalToLine <= 8 && !isExe8m)
                    {
                        isExe8m = true;
                        if (PRIVORAMath.Randaom1_101() > 50)
                        {
                            isCutIn = true;
                        }
                    }
                    else if (dis <= 20 && (currentBaller.theOtherTeam.myTeamBestDefender != null))
                    {
                        // Third case: within 20 m of the goal center, cut when the opponent's best
                        // defender is more than 5 m away and the angle between the goal and
                        // defender directions exceeds 60 degrees.
                        float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
                        Vector3 toGoal = new Vector3(0, 0, goalDirection * 52.5f) - transform.position;
                        Vector3 toDefender = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - transform.position;
                        float angel = Vector3.Angle(toGoal.normalized, toDefender.normalized);
                        if (distance > 5 && angel > 60)
                        {
                            isCutIn = true;
                        }
                    }
                    if (isCutIn)
                    {
                        // The cut-in target is the goal center 0.5 m behind the byline, for
                        // example z = 53 when halfLength is 52.5.
                        pos = new Vector3(0, 0, (halfLength + 0.5f) * goalDirection);
                        currentBaller.TurnToAtOnce(pos);
                    }
                }
                #endregion

                #region 在禁区内要转向,只转向一次

                // Once the baller is at least 35 m up the field in the attack direction and at |x|
                // of 20 or more, checkDribblingBall gets the current target a single time.
                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35 && Mathf.Abs(currentBaller.transform.position.x) >= 20 && !isDribblingInGoal)
                {
                    isDribblingInGoal = true;
                    currentBaller.checkDribblingBall(pos);
                }
                #endregion

                // Goal detection is armed as soon as the ball reaches |z| = 52.5.
                if (Mathf.Abs(football.transform.position.z) >= 52.5f)
                {
                    football.openGoalCheck();
                }

                //如果已经出界
                //如果已经是进球区
                if (Mathf.Abs(football.transform.position.z) >= 52.5f && (Mathf.Abs(football.transform.position.x) >= 4f))
                {
                    // Past the byline with |x| of 4 or more, the run ends: the baller is recorded
                    // as last holder and the ball collider is turned back on.
                    currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;

                    football.setColliderEnabled(true);
                    stopThisAi(currentBaller);
                    yield break;
                }

                // The run also stops when stopAI is set or possession is lost.
                if (currentBaller.stopAI || (PRIVORACoreGameManager.current.possessingBaller != currentBaller))
                {
                    currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
                    stopThisAi(currentBaller);
                    yield break;
                }

                // Moves toward the target at maximum velocity each frame.
                currentBaller.ForwardTo(pos, currentBaller.getMaxVelocity(), pos);
            }
            else
            {
                // The baller is no longer in the KuangFeng skill state, so the run ends.
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;
            startTime += CMM.current.deltaTime;
        }
    }

    /// <summary>
    /// Undoes the run's changes: colliders back on, skill root motion off, head IK on and the
    /// dribbling animator stopped. It does not call the base version.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setColiderState(true);
        currentBaller.useRootMotionBySkill = false;

        //让下一个可以抢球
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;

        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();

        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }

}
