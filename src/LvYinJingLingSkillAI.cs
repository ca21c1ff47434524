/*
 * Carries the ball toward the opponent's goal and, when a defender closes in ahead, plays one of
 * three randomly chosen feint animations before going back to the dribble. The execute loop runs
 * once per frame while isSkillLvYinJingLing holds. It ends early through stopThisAi when the match
 * leaves normal play, the baller loses possession or is flagged to stop, or, under auto-play or
 * for team B, a shot or a pass becomes the better choice. isHasOtherBaller, isPlayAnimation and
 * currentIndex carry the feint state between frames: checkOtherballer raises the first, the loop
 * starts the animation, times it against animationsDurtion and then restores dribbling.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LvYinJingLingSkillAI : DribblingAI
{
    /// <summary>
    /// Set at most once per run, when the baller reaches the area in front of goal, so
    /// checkDribblingBall is called only once.
    /// </summary>
    private bool isDribblingInGoal;

    /// <summary>
    /// True while a feint is running, so a fresh detection cannot restart the animation partway
    /// through.
    /// </summary>
    private bool isPlayAnimation;

    /// <summary>
    /// Once a blocking defender is found this stays set until the feint's duration runs out, even
    /// if the defender moves away.
    /// </summary>
    private bool isHasOtherBaller;
    private int currentIndex = 0;
    /// <summary>
    /// Indexed in step with animationsDurtion, and currentIndex picks from both. The branches at
    /// the feint start tie index 0, 1 and 2 to their own ball animation, camera and effect.
    /// </summary>
    private string[] animations = { "LvYinJingLingMarseilleFly", "LvYinJingLingElasticoling", "LvYinJingLingRainbowing" };
    /// <summary>
    /// Seconds each feint lasts on the loop's own clock, so entry i must match animations[i]; for
    /// example, index 2 ends after 3.1 seconds.
    /// </summary>
    private float[] animationsDurtion = { 2.7f, 2.4f, 3.1f };

    public LvYinJingLingSkillAI()
    {
        ratio = 0.539f;
        priority = AIPriority.Low;
        level += 1;
        param = AnimatorParam.Dribbling;
        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // Resets the per-run flags so a run never starts with feint state left over from an
        // earlier run of this instance.
        isDribblingInGoal = false;
        isPlayAnimation = false;
        isHasOtherBaller = false;
        Football football = CoreGameManager.current.football;
        Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(goalmouthCenterPoint);
        CoreGameManager.current.stopKinetic();
        currentBaller.removeFaLaoZuZhouBuff();
        //播放技能语音
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/"+soundEffectId);
        // playDaiQiu fills dribblingTimeLimit through its out parameter, and it is called again
        // when each feint ends so the dribble resumes.
        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        float animationTime = 0f;
        float time = 0f;
        // Countdown that must pass while the long-range pass conditions hold before the AI hands
        // the ball off for a pass.
        float passDelay = 0.1f;
        while (currentBaller.isSkillLvYinJingLing())
        {
            if (!isMatchNormal())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // The automatic shot and pass exits below apply only under auto-play or to team B's
            // ballers; otherwise the loop keeps dribbling until another exit.
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
            {
                if (canShoot(currentBaller))
                {
                    // Both branches end the run, but this one also marks the baller as ready to
                    // pass, including the flag kept only for this skill.
                    if (currentBaller.isSkillWeiSheAndTianShenXiaFan())
                    {
                        this.stopThisAi(currentBaller);
                        currentBaller.isDribblingThinkPassOK = true;
                        currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing = true;
                        yield break;
                    }
                    stopThisAi(currentBaller);
                    yield break;
                }
                // Passes are considered only beyond 24 units from the goal centre, in the
                // attacking half (position z and attackForward z of the same sign), with
                // isSkillLianShiFangShou true. passDelay is never restored, so qualifying frames
                // add up across the run. With deltaTime 0.05 it goes 0.1, 0.05, 0, -0.05, and the
                // exit comes on the fourth qualifying frame.
                if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && currentBaller.isSkillLianShiFangShou())
                {
                    if (passDelay < 0f)
                    {
                        this.stopThisAi(currentBaller);
                        currentBaller.isDribblingThinkPassOK = true;
                        yield break;
                    }
                    passDelay -= GM.current.deltaTime;
                }
            }
            // Fires once the baller's z along the attack direction reaches 35 with |x| within 20.
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) <= 20f && !isDribblingInGoal)
            {
                isDribblingInGoal = true;
                currentBaller.checkDribblingBall(goalmouthCenterPoint);
            }
            // While the ball is beyond |z| 52.5, openGoalCheck is called on every frame.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f)
            {
                football.openGoalCheck();
            }
            if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // Detection is ignored while a feint plays, so isHasOtherBaller can only latch between
            // feints.
            if (checkOtherballer(currentBaller) && !isPlayAnimation)
            {
                isHasOtherBaller = true;
            }
            if (isHasOtherBaller)
            {
                if (!isPlayAnimation)
                {
                    isPlayAnimation = true;
                    // Starts a feint. The result of tryPassSkillGrabUnionReceiveAI is not used
                    // here, and movement ticks are paused so root motion drives the baller.
                    CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, true);
                    currentBaller.stopTickMoveTo = true;
                    animationTime = 0f;
                    // The integer overload of Random.Range excludes its upper bound, so
                    // currentIndex is 0, 1 or 2.
                    currentIndex = UnityEngine.Random.Range(0, animations.Length);
                    var animation = animations[currentIndex];
                    CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
                    currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
                    currentBaller.useRootMotionBySkill = true;
                    // Calling Update(0) right after Play applies the new state in this frame
                    // instead of at the next animator update.
                    currentBaller.animator.Play(animation, 0, 0f);
                    currentBaller.animator.Update(0f);
                    CoreGameManager.current.stopKinetic();
                    if (currentIndex == 0)
                    {
                        CoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);
                        CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5, 2, 6f), new Vector3(5f, 2, 6f));
                        currentBaller.showBuffFX("104", 1.6f);
                    }
                    else if (currentIndex == 1)
                    {
                        CoreGameManager.current.footBallAnimatorController.playBallCow(currentBaller);
                        CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5, 2, 6f), new Vector3(5f, 2, 6f));
                        CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "108");
                    }
                    else if (currentIndex == 2)
                    {
                        CoreGameManager.current.footBallAnimatorController.playCaiHongGuoRen(currentBaller);
                        CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-7f, 2, 5f), new Vector3(7f, 2, 4f));
                        CoreGameManager.current.showOrHideBallFx(true, "110");
                    }
                }
                if (isPlayAnimation)
                {
                    // Timed with GM's delta time. When the chosen duration is reached, both flags
                    // clear, effects and camera close, movement locks lift and the dribble
                    // restarts, so another defender can trigger a new feint on the next frame.
                    animationTime += GM.current.deltaTime;
                    if (animationTime >= animationsDurtion[currentIndex])
                    {
                        isPlayAnimation = false;
                        isHasOtherBaller = false;
                        CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
                        CoreGameManager.current.showOrHideBallFx(false, "110");
                        CoreGameManager.current.closeBreakthrowCamera();
                        CoreGameManager.current.footBallAnimatorController.stopAnimator();
                        currentBaller.useRootMotionBySkill = false;
                        CoreGameManager.current.stopKinetic();
                        currentBaller.stopTickMoveTo = false;
                        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
                    }
                }
            }
            else
            {
                // With no feint pending, the baller runs at maximum velocity toward the goal
                // centre.
                currentBaller.ForwardTo(goalmouthCenterPoint, currentBaller.getMaxVelocity(), goalmouthCenterPoint);
            }
            yield return new WaitForEndOfFrame();
            time += GM.current.deltaTime;
        }
        // Reached when isSkillLvYinJingLing turns false.
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// Returns true at the first opponent, other than their goalkeeper, who is under 4 units away
    /// and further along the attack direction. For example, with attackForward.z 1, the baller at z
    /// 10 and a defender 3 units away at z 12, it returns true.
    /// </summary>
    private bool checkOtherballer(Baller currentBaller)
    {
        Baller[] ballers = currentBaller.theOtherTeam.ballers;
        bool result = false;
        for (int i = 0; i < ballers.Length; i++)
        {
            Baller baller = ballers[i];
            if (baller != currentBaller.theOtherTeam.GKBaller && currentBaller.disBetweenTwoPoints(baller.transform.position, currentBaller.transform.position) < 4f && baller.transform.position.z * currentBaller.team.attackForward.z > currentBaller.transform.position.z * currentBaller.team.attackForward.z)
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Shared cleanup for every exit path. It hides both feint effects and closes the camera even
    /// when no feint started, but it leaves the per-run flags for the next execute to reset.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        UnityEngine.Debug.Log("stopThisAi");
        CoreGameManager.current.closeBreakthrowCamera();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
        CoreGameManager.current.showOrHideBallFx(false, "110");
        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
