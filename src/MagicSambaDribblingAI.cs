/*
 * A timed dribbling skill: execute plays the MagicSambaL state with root motion for 2.36 seconds
 * while the ball plays its own animation and effect, and afterwards reports a successful
 * breakthrough. ready and think control when it starts: the match must be in normal play, the base
 * checks must pass, and the baller must hold the ball and not be a goalkeeper. Inside the loop, a
 * stop request, a non-normal match state or a chance to shoot ends it through stopThisAi, which
 * also runs on normal completion. When tryPassSkillGrabUnionReceiveAI reports a union, a stop
 * request is obeyed only after the baller's steal-protection timer has run out.
 */
using UnityEngine;
using System.Collections;

public class MagicSambaDribblingAI : MarseilleTurnDribblingAI
{
	private bool Left_ = true;

    private float animTime = 0.5f; //15/30
    
    public MagicSambaDribblingAI()
	{
		this.ratio += 0.3f;
		this.leftStateName = "MagicSambaL";
		this.rightStateName = "MagicSambaR";
		this.param = AnimatorParam.SkillRainBow;
	}

	protected override bool ready(Baller currentBaller)
	{
		return CoreGameManager.current.matchState == MatchState.Normal && base.baseReady(currentBaller);
	}

	protected override bool think(Baller currentBaller)
	{
		// Goalkeepers are ruled out first; every other position needs normal play and possession
		// of the ball.
		return currentBaller.scopeOfActivities.cardPosition != CardPostion.GK ? this.isMatchNormal() && CoreGameManager.current.possessingBaller == currentBaller : false;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		//播放技能语音
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/"+soundEffectId);
	
		Football football = CoreGameManager.current.football;

		bool isSkillUnion = false;
        // A union opens the breakthrough camera for 2.3 seconds and refills the steal-protection
        // time used in the loop.
        isSkillUnion = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
		if (isSkillUnion)
		{
			CoreGameManager.current.openBreakthrowCamera(0.2f, 2.3f, new Vector3(-7f, 2f, 5f), new Vector3(7f, 2f, 4f));
			currentBaller.resetSkillDribblingAIForbitStealTime();
		}
		string stateName = this.leftStateName;
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0);

		currentBaller.stopTickMoveTo = true;
		CoreGameManager.current.stopKinetic();
        CoreGameManager.current.footBallAnimatorController.playMoHuanSangBa(currentBaller);

        bool mEffect = false;
        float deltaTime = 0f;
        // Runs on GM's delta time, so the skill lasts 2.36 seconds unless an exit fires first.
        while (deltaTime < 2.36f)
        {
			deltaTime += GM.current.deltaTime;
			if (CoreGameManager.current.matchState != MatchState.Normal)
			{
                stopThisAi(currentBaller);
                yield break;
			}
            if (isSkillUnion)
            {
                // The protection timer counts down with Unity's frame time, and stopAI is obeyed
                // only once the timer is negative.
                currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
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
            // deltaTime has already been incremented above, so this fires on the first frame and
            // turns the ball effect on once.
            if (!mEffect && deltaTime > 0)
			{
                mEffect = true;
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
        // On completion, cleanup runs first, then the breakthrough passive-skill condition and a
        // commentary clip chosen from 1 to 3.
        this.stopThisAi(currentBaller);
        currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
        CMM.current.playCommentary("_26past" + Random.Range(1, 4).ToString(), 2);
        yield break;
	}

	/// <summary>
	/// Undoes the camera, ball effects, root motion, steal protection and movement lock that
	/// execute may have set.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller)
	{
        var football = CoreGameManager.current.football;
		CoreGameManager.current.closeBreakthrowCamera();
		CoreGameManager.current.hideBallAllFx();
		football.isFx = false;
		CoreGameManager.current.showOrHideBallFx(false, "110");
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
