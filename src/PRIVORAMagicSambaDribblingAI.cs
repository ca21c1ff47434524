/*
 * Runs a samba-style dribbling trick as a coroutine. It plays the skill sound and asks the game
 * manager whether the trick is protected; if so, it opens a camera and starts a steal-protection
 * timer. It then plays the left animation with root motion alongside a ball animation for up to
 * 2.36 s. The run ends early if the match leaves normal state, a shot becomes possible, or stopAI
 * is set (while protected, only once the timer has run out). Each exit goes through stopThisAi,
 * and only a run of the full duration triggers the passive skill and commentary.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAMagicSambaDribblingAI : PRIVORAMarseilleTurnDribblingAI
{
    private bool Left_ = true;
    private float animTime = 0.5f;

    public PRIVORAMagicSambaDribblingAI()
    {
        // Added to the value the base constructor set.
        ratio += 0.3f;
        stateNameL_ = "MagicSambaL";
        stateNameR_ = "MagicSambaR";
        param = PRIVORAAnimatorParam.SkillRainBow;
    }

    /// <summary>
    /// Calls baseReady directly, so the parent's ready override is bypassed; the match must also be
    /// in Normal state.
    /// </summary>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal &&
            baseReady(currentBaller);
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        // Goalkeepers never start this trick.
        if (currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
        {
            return false;
        }

        return isMatchNormal() && PRIVORACoreGameManager.current.possessingBaller == currentBaller;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        //播放技能音效

        string soundEffect = currentBaller.data.skills[0].soundEffectId;

        CMM.current.playSoundEffectBackup1("Audio/skillAudio/"+soundEffect);


        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        bool isDoingTrickAndTurn = false;

        // True means the trick is protected: the camera opens and a steal-protection timer starts,
        // counted down in the loop below.
        isDoingTrickAndTurn = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (isDoingTrickAndTurn)
        {
            PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 2.3f, new Vector3(-7f, 2, 5), new Vector3(7, 2, 4));
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }

        // Always the left variant; stateNameR_ is set but never played here.
        string animName = stateNameL_;

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(animName, 0, 0f);
        currentBaller.animator.Update(0f);
        currentBaller.stopTickMoveTo = true;

        PRIVORACoreGameManager.current.stopKinetic();
        PRIVORACoreGameManager.current.footBallAnimatorController.playMoHuanSangBa(currentBaller);

        bool fx = false;
        float fxTimer = 0f;

        while (fxTimer < 2.36f)
        {
            fxTimer += CMM.current.deltaTime;
            if (isDoingTrickAndTurn && !PRIVORACoreGameManager.current.isUseFootBallAnimator)
            {
                PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
            }
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (isDoingTrickAndTurn)
            {
                // While protected, a stopAI request is ignored until this timer drops below zero:
                // with a 1 s timer, stopAI has no effect for the first second.
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;

                if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }
            else if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // fxTimer has already been increased this frame, so with a positive deltaTime the
            // effect starts on the first frame, and fx keeps it to a single start.
            if(!fx && fxTimer > 0)
            {
                fx = true;
                football.isFx = true;

                PRIVORACoreGameManager.current.showOrHideBallFx(true, "110");
            }
            if (canShoot(currentBaller))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
        }

        stopThisAi(currentBaller);

        // Reached only when the full 2.36 s ran without an early exit, so only completed tricks
        // trigger the passive skill and commentary.
        currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");

        // Integer Range gives suffix 1, 2 or 3.
        CMM.current.playCommentary("_26past" + Random.Range(1, 4), 2);
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Also clears football.isFx and all ball effects turned on during execute.
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        PRIVORACoreGameManager.current.closeBreakthrowCamera();
        PRIVORACoreGameManager.current.hideBallAllFx();
        football.isFx = false; 
        PRIVORACoreGameManager.current.showOrHideBallFx(false, "110");
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();

        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;

        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
