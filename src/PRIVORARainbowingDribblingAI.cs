/*
 * Runs a dribbling skill for the ball holder, allowed only in a normal match and never for a
 * goalkeeper. Execute plays the skill sound and calls tryPassSkillGrabUnionReceiveAI; on success
 * it opens a breakthrough camera and resets steal protection. It then plays the left rainbow state
 * facing the goal alongside a ball animator, for up to 3.1 seconds. The loop shows a ball effect
 * after 0.36 seconds. It ends early if the match leaves Normal, if stop conditions hold, or if
 * canShoot is true. Only a full run triggers the breakthrough-success passive and commentary.
 */
using System.Collections;
using UnityEngine;

public class PRIVORARainbowingDribblingAI : PRIVORAMarseilleTurnDribblingAI
{
    /// <summary>
    /// 左右脚
    /// </summary>
    private bool Left_ = true;
    /// <summary>
    /// 动画时间
    /// </summary>
    private float animTime = 0.5f;

    public PRIVORARainbowingDribblingAI() : base()
    {
        // Adds 0.3 to the ratio inherited from the Marseille-turn dribble.
        ratio += 0.3f;

        stateNameL_ = "RainbowingL";
        stateNameR_ = "RainbowingR";

        param = PRIVORAAnimatorParam.SkillRainBow;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        // Needs both the Normal match state and baseReady.
        return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && baseReady(currentBaller);
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        if (currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK) //GK 不带球，因此做一次判断即可。
            return false;

        if (!isMatchNormal())
            return false;
        // Only the baller currently possessing the ball may use it.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
            return false;

        return true;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;

        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);


        PRIVORAFootball football_ = PRIVORACoreGameManager.current.football;
        var grabbed = false;
        grabbed = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (grabbed)
        {
            PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3, new Vector3(-7, 2, 5), new Vector3(7,2,4));
            currentBaller.resetSkillDribblingAIForbitStealTime(); //释放技能后会变成无法被抢断
        }

        string animationName;
        // Always the left state; stateNameR_ is not chosen here.
        animationName = stateNameL_;

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(animationName, 0, 0.0f);
        currentBaller.animator.Update(0.0f);
        // Set for the length of the skill; stopThisAi clears it again.
        currentBaller.stopTickMoveTo = true;
        PRIVORACoreGameManager.current.stopKinetic();
        PRIVORACoreGameManager.current.footBallAnimatorController.playCaiHongGuoRen(currentBaller);
        var showFootBallAnim = false;
        float animationTime = 0f;
        while (animationTime < 3.1f)
        {
            animationTime += CMM.current.deltaTime;
            // The ball animator flag is switched on only when the grab succeeded.
            if (grabbed && !PRIVORACoreGameManager.current.isUseFootBallAnimator)
            {
                PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
            }
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            else if (grabbed)
            { 
                //抢断会导致AI退出后处于latemove状态，使角色无法在客户端动作，故而使用时间来规避这件事。【重要】
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                // When grabbed, stopAI alone does not end the skill: it must also have let the
                // protection timer drop below zero, e.g. a timer of 0.5 means stopAI is honoured
                // after about 0.5 seconds.
                if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }
            else if (!grabbed && currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // The ball effect "110" is shown once, on the first frame past 0.36 seconds.
            if (!showFootBallAnim && animationTime > 0.36f)
            {
                showFootBallAnim = true;
                football_.isFx = true;
                PRIVORACoreGameManager.current.showOrHideBallFx(true, "110");
            }
            //被抢断的判断，ai执行过后1帧，会被AI抢断。导致DFCCoreGameManager的final跟着重写， football的current跟着重写。
            if (canShoot(currentBaller))//开门射门
            {
                // Stopping here skips the success passive and commentary below.
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;
        }

        stopThisAi(currentBaller);
        // Reached only after the full 3.1 seconds. The int Random.Range(1, 4) picks commentary 1
        // to 3.
        currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
        CMM.current.playCommentary("_26past" + Random.Range(1, 4), 2);

        yield break;
    }
    
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Cleanup closes the camera, hides ball effects, stops the ball animator, and resets steal
        // protection to -1.
        PRIVORAFootball football__ = PRIVORACoreGameManager.current.football;
        PRIVORACoreGameManager.current.closeBreakthrowCamera(); //如果放早了的话会瞬间恢复
        PRIVORACoreGameManager.current.hideBallAllFx();
        football__.isFx = false;
        PRIVORACoreGameManager.current.showOrHideBallFx(false, "110");
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)// 跑位结束了也就不跑了
            currentBaller.stopTickMoveTo = false;
    }
}
