/*
 * Runs the Marseille turn dribbling skill as a coroutine. The holder faces the opponents' goal,
 * plays the skill animation and the ball animator, and keeps the ball for up to 2.7 seconds. When
 * a teammate receive was arranged, a breakthrough camera opens, the forbid-steal timer shields the
 * skill from stopAI and the football-animator flag is kept on. A non-Normal match state, stopAI or
 * a shooting chance ends it through stopThisAi. Finishing the hold while still in possession
 * triggers the BreakThroughSuccAICondition passive skill and commentary.
 */
using System.Collections;
using UnityEngine;
using IFix;

//盘带

public class PRIVORAMarseilleTurnDribblingAI : PRIVORADribblingAI
{

    /// <summary>
    /// Set on each run from tryPassSkillGrabUnionReceiveAI and read on every frame of the hold
    /// loop.
    /// </summary>
    private bool found_ = false;

    protected string stateNameL_ = "MarseilleL";

    protected string stateNameR_ = "MarseilleR";

    public PRIVORAMarseilleTurnDribblingAI()
    {
        ratio = 0.532f;
        priority = DFCAIPriority.Low;//优先级
        level++;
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
        var maxTimeForCommunicate = 2.7f;
        var football = PRIVORACoreGameManager.current.football;

        found_ = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (found_)
        {
            // Opened only when a receive was arranged; stopThisAi closes it on every exit.
            PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3, new Vector3(-5, 2, 6), new Vector3(5, 2, 6));
            //防止收到拦截动作
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(stateName, 0, 0.0f);
        currentBaller.animator.Update(0f);
        currentBaller.stopTickMoveTo = true;

        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        //技能召唤，过人镜头
        PRIVORACoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);
        while (allowTimeForCommunicate < maxTimeForCommunicate && PRIVORACoreGameManager.current.possessingBaller == currentBaller)
        {
            allowTimeForCommunicate += CMM.current.deltaTime;
            // Checked on every frame, so while found_ the flag is turned back on if it gets
            // cleared during the hold.
            if (found_ && !PRIVORACoreGameManager.current.isUseFootBallAnimator)
            {
                PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
            }
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (found_)
            {
                // As in the fly skill, stopAI is honoured only once this timer falls below zero.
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
            if (canShoot(currentBaller))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
        }

        //技能结束
        stopThisAi(currentBaller);
        // stopThisAi has already run at this point. The passive skill and commentary follow only
        // if the baller still has the ball, meaning the full 2.7 seconds passed.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }
        currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
        CMM.current.playCommentary("_26past" + (Random.Range(1, 4)).ToString(), 2);
    }

    /// <summary>
    /// Also closes the breakthrough camera, which is why execute calls it on every exit, including
    /// after a normal finish.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        var football = PRIVORACoreGameManager.current.football;
        PRIVORACoreGameManager.current.closeBreakthrowCamera();
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }

}
