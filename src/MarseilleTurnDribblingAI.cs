/*
 * Runs a timed dribbling skill as a coroutine. It plays the skill sound, tries a pass-skill grab
 * check, turns the baller to the opponent goal and starts the left animation state with root
 * motion. It then waits for any kinetic ball update to finish before handing the ball to the ball
 * animator. A loop runs for up to 2.7 seconds of game time while the baller still has the ball,
 * and can end early on a non-normal match state, a stop request or a shooting chance. Each exit
 * goes through stopThisAi, and only a run that ends with the ball still held fires the passive
 * skill condition and commentary.
 */
using System.Collections;
using UnityEngine;

public class MarseilleTurnDribblingAI : DribblingAI
{
    protected string leftStateName = "MarseilleL";
    protected string rightStateName = "MarseilleR";
    
    bool found_;

    public MarseilleTurnDribblingAI()
    {
        ratio = 0.532f;
        this.priority = AIPriority.Low;
        // Adds one to whatever level the base constructor set, so this skill ranks one step above
        // its base.
        this.level++;
        this.param = AnimatorParam.SkillMarseille;
        this.type = AIType.Initiative;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Vector3 normalized = currentBaller.transform.forward.normalized * 7f;
        bool succed = false;
        // The sound id comes from the first entry of the baller's skills list.
        var soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());
        string stateName = this.leftStateName;
        float startTime = 0f;
        float endTime = 2.7f;
        Football football = CoreGameManager.current.football;
        // When the grab check succeeds, the breakthrough camera opens and the steal-guard timer is
        // reset. The loop then lets stopAI end the skill only after that timer drops below zero.
        succed = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (succed)
        {
            CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5f, 2f, 6f));
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(stateName, 0, 0f);
        // Update(0f) makes the animator evaluate the new state at once, so the pose is applied in
        // the same frame as Play.
        currentBaller.animator.Update(0f);
        currentBaller.stopTickMoveTo = true;
        CoreGameManager.current.stopKinetic();
        // Kinetic ball motion must have fully stopped before the ball animator takes over. This
        // loop waits one fixed step at a time and logs an error on each step it waits.
        while (CoreGameManager.current.isKineticUpdate())
        {
            UnityEngine.Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        CoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);

        // startTime accumulates GM deltaTime; at 60 frames per second that is about 0.0167 per
        // frame, so a full run lasts about 162 frames. Losing possession leaves the loop normally,
        // and the check after it then skips the success effects.
        while (startTime < endTime && currentBaller == CoreGameManager.current.possessingBaller)
        {
            startTime += GM.current.deltaTime;
            if (CoreGameManager.current.matchState != MatchState.Normal)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (succed)
            {
                // This timer counts down with Unity's Time.deltaTime, while startTime uses GM
                // deltaTime.
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
                if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0f)
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
            }
            else if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }

            if (this.canShoot(currentBaller))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        this.stopThisAi(currentBaller);
        if (currentBaller == CoreGameManager.current.possessingBaller)
        {
            currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
            // Random.Range with ints excludes the upper bound, so the clip is one of _26past1,
            // _26past2 or _26past3.
            CMM.current.playCommentary("_26past" + Random.Range(1, 4).ToString(), 2);
        }
        yield break;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        CoreGameManager.current.closeBreakthrowCamera();
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        // Setting the timer to -1 marks the steal guard as already expired.
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            // Clears the flag that execute set, so move-to ticking resumes.
            currentBaller.stopTickMoveTo = false;
        }
    }
}
