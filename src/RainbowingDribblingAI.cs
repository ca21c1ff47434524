/*
 * Runs a rainbow dribbling skill for the baller who has the ball: it plays the skill sound, looks
 * for a pass receiver, faces the opposing goal and plays the left rainbow animation with root
 * motion. A timed loop then runs each frame until it times out, the match leaves the Normal state,
 * the baller's AI is stopped or a shot becomes possible. Every exit goes through stopThisAi, which
 * closes the camera, hides the ball effects and hands movement back. Only a loop that reaches its
 * time limit triggers the passive skill and the commentary.
 */
using System.Collections;
using UniLinq;
using UnityEngine;

public class RainbowingDribblingAI : MarseilleTurnDribblingAI
{
    public RainbowingDribblingAI()
    {
        // Adds to the ratio value set by the base constructor rather than replacing it.
        ratio += 0.3f;
        leftStateName = "RainbowingL";
        rightStateName = "RainbowingR";
        param = AnimatorParam.SkillRainBow;
    }
    private bool Left_=true;
    /// <summary>
    /// Added to a fixed 2.6 seconds to bound the skill loop; with 0.5 the loop runs until the
    /// summed frame time passes 3.1 seconds.
    /// </summary>
    private float animTime=0.5f;

    protected override bool ready(Baller currentBaller)
    {
        return CoreGameManager.current.matchState == MatchState.Normal && baseReady(currentBaller);
    }

    protected override bool think(Baller currentBaller)
    {
        if (currentBaller.scopeOfActivities.cardPosition==CardPostion.GK)
        {
            return false;
        }
        return isMatchNormal() && CoreGameManager.current.possessingBaller == currentBaller;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        string voiceId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + voiceId);
        Football football = CoreGameManager.current.football;
        bool foundTarget = false;
        // When a receiver is found, the camera opens and the baller's forbid-steal timer is reset.
        // The loop then counts that timer down and ignores stopAI until the timer drops below
        // zero.
        foundTarget = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if(foundTarget)
        {
            CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-7f, 2f, 5f), new Vector3(7f, 2f, 4f));
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }
        var animationToPlay = leftStateName;
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(animationToPlay,0,0);
        // Updating the animator by zero time right after Play applies the new state in this frame
        // instead of on the next animator tick.
        currentBaller.animator.Update(0);
        currentBaller.stopTickMoveTo = true;
        // The ball's own motion is stopped here, and the ball animator controller plays the
        // matching move for this baller; stopThisAi stops that animator again.
        CoreGameManager.current.stopKinetic();
        CoreGameManager.current.footBallAnimatorController.playCaiHongGuoRen(currentBaller);
        bool hasShowfx = false;
        float timer = 0;
        while (timer < animTime + 2.6f)
        {
            timer += GM.current.deltaTime;
            if (CoreGameManager.current.matchState != MatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if(foundTarget)
            {
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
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
            // Ball effect 110 is turned on once, on the first frame the timer passes 0.36 seconds;
            // stopThisAi turns it off again.
            if (!hasShowfx && timer > 0.36f)
            {
                hasShowfx = true;
                football.isFx = true;
                CoreGameManager.current.showOrHideBallFx(true, "110");
            }
            if (canShoot(currentBaller))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Every early exit returns before this point. Random.Range(1, 4) on ints picks commentary
        // suffix 1, 2 or 3.
        stopThisAi(currentBaller);
        currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
        CMM.current.playCommentary("_26past"+Random.Range(1,4), 2);
    }
    protected override void stopThisAi(Baller currentBaller)
    {
        var football = CoreGameManager.current.football;
        CoreGameManager.current.closeBreakthrowCamera();
        CoreGameManager.current.hideBallAllFx();
        football.isFx = false;
        CoreGameManager.current.showOrHideBallFx(false, "110");
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        // Setting -1 leaves the timer below zero, which the loop treats as expired.
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;
        if(currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }

}
