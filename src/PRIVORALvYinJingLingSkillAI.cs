/*
 * Runs a dribbling skill as a per-frame coroutine. The baller turns toward the opposing goal,
 * starts the dribble ball animator and runs at the goal point. When a non-goalkeeper opponent
 * comes within 4 units ahead, it plays one of three random trick animations for a fixed time, then
 * resumes dribbling. The flags isHasOtherBaller and isPlayAnimation, plus currentIndex and
 * otherBallerStatus, carry the trick state across frames. The loop ends when a shot becomes
 * possible for an AI-controlled baller, on stopAI, loss of possession, the match leaving normal
 * play, or the baller no longer having this skill, and each of those paths runs stopThisAi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORALvYinJingLingSkillAI : PRIVORADribblingAI
{
    bool isDribblingInGoal;
    bool isPlayAnimation;
    bool isHasOtherBaller;
    int currentIndex;
    //马赛回旋水中捞月蓝霸
    private string[] animations = { "LvYinJingLingMarseilleFly", "LvYinJingLingElasticoling", "LvYinJingLingRainbowing" };
    /// <summary>
    /// Durations in seconds, matched by index to animations. Every entry needs a partner, because
    /// currentIndex reads both arrays.
    /// </summary>
    private float[] animationsDurtion = { 2.7f, 2.4f, 3.1f };


    public PRIVORALvYinJingLingSkillAI()
    {
        ratio = 0.539f;
        priority = DFCAIPriority.Low;
        // Base constructors run first, so this raises whatever level the base class set by one.
        level += 1;
        param = PRIVORAAnimatorParam.Dribbling;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        isDribblingInGoal = false;
        isPlayAnimation = false;
        isHasOtherBaller = false;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        Vector3 leftGoalPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(leftGoalPoint);
        PRIVORACoreGameManager.current.stopKinetic();
        currentBaller.removeFaLaoZuZhouBuff();
        //播放技能音效
        string soundEffect = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        float time = 0;
        float otherBallerStatus = 0;
        while (isMatchNormal())
        {
            // Only auto-play or team B ballers stop dribbling when a shot is possible; a team A
            // baller under manual play keeps going.
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                if (canShoot(currentBaller))
                {
                    //如果有尾射或者天神下凡的实行传球
                    if (currentBaller.isSkillWeiSheAndTianShenXiaFan())
                    {
                        stopThisAi(currentBaller);
                        // With those skills the run ends by setting both pass flags instead of
                        // switching to the Waiting pose.
                        currentBaller.isDribblingThinkPassOK = true;
                        currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing = true;
                        yield break;
                    }
                    currentBaller.animator.Play("Waiting");
                    currentBaller.animator.Update(0);
                    stopThisAi(currentBaller);
                    yield break;
                }
            }

            // Multiplying z by attackForward.z measures depth in the attacking direction:
            // attacking toward -z, a baller at z = -40 and x = 22 qualifies. isDribblingInGoal
            // limits this to once per run.
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !isDribblingInGoal)
            {
                isDribblingInGoal = true;
                currentBaller.checkDribblingBall(leftGoalPoint);
            }

            // Checked on the ball rather than the baller, every frame: an absolute z of 52.5 or
            // more enables its goal check.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f)
            {
                football.openGoalCheck();
            }

            // Losing possession or a stopAI request ends the run at once, with cleanup.
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // Detection is ignored while a trick is playing, so a new opponent cannot restart it
            // mid-animation.
            if (checkOtherballer(currentBaller) && !isPlayAnimation)
            {
                isHasOtherBaller = true;
            }

            if (isHasOtherBaller)
            {
                if (!isPlayAnimation)
                {
                    isPlayAnimation = true;
                    //保证技能释放后对手截球不会成功
                    PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, true);
                    // stopTickMoveTo and root motion hand movement over to the animation. Both are
                    // restored when the duration runs out or in stopThisAi.
                    currentBaller.stopTickMoveTo = true;
                    otherBallerStatus = 0;
                    // Integer Range excludes the upper bound, giving 0, 1 or 2.
                    currentIndex = Random.Range(0, animations.Length);
                    string animationName = animations[currentIndex];
                    PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
                    currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
                    currentBaller.useRootMotionBySkill = true;
                    currentBaller.animator.Play(animationName, 0, 0f);
                    currentBaller.animator.Update(0f);
                    PRIVORACoreGameManager.current.stopKinetic();

                    if (currentIndex == 0)
                    {
                        //马赛飞盘
                        PRIVORACoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);
                        PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5, 2, 6), new Vector3(5, 2, 6));
                        currentBaller.showBuffFX("104", 1.6f);
                    }
                    else if (currentIndex == 1)
                    {
                        //弹性捞
                        PRIVORACoreGameManager.current.footBallAnimatorController.playBallCow(currentBaller);
                        PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5, 2, 6), new Vector3(5, 2, 6));
                        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "108");
                    }
                    else if (currentIndex == 2)
                    {
                        //彩虹果任
                        //蓝霸
                        PRIVORACoreGameManager.current.footBallAnimatorController.playCaiHongGuoRen(currentBaller);
                        PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-7, 2, 4 + 1), new Vector3(7, 2, 4));
                        PRIVORACoreGameManager.current.showOrHideBallFx(true, "110");
                    }
                }

                if (isPlayAnimation)
                {
                    otherBallerStatus += CMM.current.deltaTime;
                    // Times the trick by summed deltaTime: index 2 ends after 3.1 s. Then every
                    // trick effect is turned off and a fresh dribble animator starts.
                    if (otherBallerStatus >= animationsDurtion[currentIndex])
                    {
                        isPlayAnimation = false;
                        isHasOtherBaller = false;
                        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
                        PRIVORACoreGameManager.current.showOrHideBallFx(false, "110");
                        PRIVORACoreGameManager.current.closeBreakthrowCamera();
                        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
                        currentBaller.useRootMotionBySkill = false;
                        PRIVORACoreGameManager.current.stopKinetic();
                        currentBaller.stopTickMoveTo = false;
                        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
                    }
                }
            }
            else
            {
                // Moves toward the goal point only when no trick is active; during a trick the
                // root-motion animation moves the baller.
                currentBaller.ForwardTo(leftGoalPoint, currentBaller.getMaxVelocity(), leftGoalPoint);
            }


            yield return mms;
            time += CMM.current.deltaTime;
            // The loop continues only while isSkillLvYinJingLing holds; otherwise it cleans up and
            // exits.
            if (currentBaller.isSkillLvYinJingLing()) 
            {
                
            }
            else
            {
                stopThisAi(currentBaller);
                yield break;
            }

        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Returns true for the first non-goalkeeper opponent that is within 4 units and further along
    /// the attack direction than the baller. Attacking toward +z from z = 30, an opponent 3 units
    /// away at z = 32 counts; one at z = 28 does not.
    /// </summary>
    private bool checkOtherballer(PRIVORABaller currentBaller)
    {
        PRIVORABaller[] allBaller = currentBaller.theOtherTeam.ballers;
        bool has = false;
        for (int i = 0; i < allBaller.Length; i++)
        {
            PRIVORABaller baller = allBaller[i];
            if (baller != currentBaller.theOtherTeam.GKBaller)
            {
                if (currentBaller.disBetweenTwoPoints(baller.transform.position, currentBaller.transform.position) < 4f
                    && baller.transform.position.z * currentBaller.team.attackForward.z > currentBaller.transform.position.z * currentBaller.team.attackForward.z)
                {
                    has = true;
                    break;
                }
            }
        }
        return has;
    }

    /// <summary>
    /// Undoes trick state whether or not a trick ran: camera, root motion, steal timer, head IK,
    /// both effects and the dribble animator. execute calls it on every exit path.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.closeBreakthrowCamera();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
        PRIVORACoreGameManager.current.showOrHideBallFx(false, "110");
        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
