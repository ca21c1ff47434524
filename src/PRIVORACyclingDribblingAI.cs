/*
 * Runs a cycling dribble skill for the ball holder. It plays the skill sound and asks the game
 * manager whether a grabbing defender reacts. If one does, it opens the breakthrough camera and
 * resets dribble steal protection. It then faces the goal, shows foot effects on both feet, plays
 * the left state, waits for kinetics to stop, and starts the ball's cycling animation. A loop of
 * up to 2.7 seconds keeps going while the baller still has the ball. If possession survives the
 * loop, a passive skill and commentary follow. stopThisAi restores the baller, the ball and the
 * camera on every exit.
 */
using System.Collections;
using UnityEngine;

//这是7103 的单车技，是带球技巧中的一个
public class PRIVORACyclingDribblingAI : PRIVORAMarseilleTurnDribblingAI
{
	public float WaitTime1 = 0.1f;
	public float WaitTime2 = 1f;
	public float speed = 5f;
	public float ballspeed = 2.9f;
	private bool found_;
	
	public PRIVORACyclingDribblingAI() {
		// Adds 0.1 to whatever ratio the base constructor set, instead of replacing it.
		ratio += 0.1f;
		stateNameL_ = "CyclingL";
		stateNameR_ = "CyclingR";
		param = PRIVORAAnimatorParam.SkillCycle;
	}
	
	protected override IEnumerator execute(PRIVORABaller currentBaller) {
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());
		
		currentBaller.isHeadIKEnabled = false;
		
		string animName = this.stateNameL_;
		bool isGrab = false;//是否有抢球者
		
		// The result decides how stopAI is handled in the loop: with a grabber, stopAI is honoured
		// only after the protection time runs out.
		isGrab = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
		
		if (isGrab) {
			PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5f, 2f, 6f));
			currentBaller.resetSkillDribblingAIForbitStealTime();
		}
		
		currentBaller.stopTickMoveTo = true;
		currentBaller.RotateTo(currentBaller.theOtherTeam.goalmouthCenterPoint);
		
		PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "109");
		PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, true, "109");
		
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(animName, 0, 0);
		currentBaller.animator.Update(0);
		
		PRIVORACoreGameManager.current.stopKinetic();
		//至关重要的语句！
		while (PRIVORACoreGameManager.current.isKineticUpdate()) {
			UnityEngine.Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
			yield return mms;
		}
		
		PRIVORACoreGameManager.current.footBallAnimatorController.playCaiDanChe(currentBaller);
		
		float timeSum = 0;
		// Time is summed from CMM.current.deltaTime. At 0.02 per pass this is about 135 passes.
		// The loop also ends as soon as possession moves to another baller.
		while (timeSum < 2.7
			   && currentBaller == PRIVORACoreGameManager.current.possessingBaller)
		{
			timeSum += CMM.current.deltaTime;
			if (isGrab && PRIVORACoreGameManager.current.isUseFootBallAnimator == false)
			{
				PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
			}
			//比赛被打断
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			
			if (isGrab)
			{
                // The protection time counts down on every pass. stopAI ends the skill only once
                // it is below zero. Without a grabber, stopAI ends the skill immediately.
                currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
                if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0)
				{
					stopThisAi(currentBaller);
					yield break;
				}
			}else if (currentBaller.stopAI)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			// A shooting chance ends the skill early. The possession-based follow-ups after the
			// loop are then skipped.
			if (canShoot(currentBaller)){
				stopThisAi(currentBaller);
				yield break;
			}
			yield return mms;
		}
		//至关重要的语句！
		stopThisAi(currentBaller);
		if (currentBaller != PRIVORACoreGameManager.current.possessingBaller) {
			yield break;
		}
		currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
		// The int overload of Random.Range excludes its upper bound, so the commentary key is
		// "_26past1", "_26past2" or "_26past3".
		CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4), 2);
	}
	
	/// <summary>
	/// Closes the breakthrough camera, hides both foot effects, stops the ball animator, re-enables
	/// ball collision, restores head IK and releases stopTickMoveTo.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		
		PRIVORACoreGameManager.current.closeBreakthrowCamera();
		PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "109");
		PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, false, "109"); 
		
		PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
		
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1;
		football.setCollosionEnabled(true);
		
		currentBaller.isHeadIKEnabled = true;
		if (currentBaller.stopTickMoveTo) {currentBaller.stopTickMoveTo = false;}
	}
}
