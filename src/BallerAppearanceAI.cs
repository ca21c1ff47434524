/*
 * Runs the pre-match walk-out ceremony as a coroutine while the match is in PreStart. execute
 * hides the ball and sends the current baller along a path taken from the AppearanceCeremonyPos
 * list. It starts one delayForward coroutine per player so both teams walk on root motion. After
 * timed waits it stops everyone, snaps each player to a ceremony spot from the same list and plays
 * a random pose. All four wait loops poll the skip button: on a skip, or when the state leaves
 * PreStart, resetBallerPos stops the stored coroutines and restores "Waiting", then stopThisAi
 * clears the flag and re-enables the cameras.
 */
using UnityEngine;
using System.Collections;

public class BallerAppearanceAI : SingleAI
{
	/// <summary>
	/// Holds each team-A player's delayForward coroutine, indexed like ourTeam.ballers, so
	/// resetBallerPos can stop the same instances.
	/// </summary>
	private IEnumerator[] ourDelayForwardIEnumerator;
	/// <summary>
	/// Same role for team B's delayForward coroutines.
	/// </summary>
	private IEnumerator[] theirDelayForwardIEnumerator;

	// 前进动画
	private string[] forwardTos = new string[8]{
		"AppearanceAIForward1",
		"AppearanceAIForward2",
		"AppearanceAIForward3",
		"AppearanceAIForwardNew1",
		"AppearanceAIForwardNew2",
		"AppearanceAIForwardNew3",
		"AppearanceAIForward",
		"AppearanceAIForwardNew"
	};

	/// <summary>
	/// 构造函数
	/// </summary>
	public BallerAppearanceAI ()
	{
		this.priority = AIPriority.Medium;
	}

	/// <summary>
	/// 是否可执行
	/// </summary>
	/// <returns>The ready.</returns>
	/// <param name="currentBaller">Current baller.</param>
	protected override bool ready (Baller currentBaller)
	{
		// Requires PreStart on top of the base conditions; the last wait loop in execute also
		// exits once the state leaves PreStart.
		return base.ready(currentBaller) && (CoreGameManager.current.matchState == MatchState.PreStart);
	}

	/// <summary>
	/// 真正执行的逻辑
	/// </summary>
	/// <param name="currentBaller">Current baller.</param>
	protected override IEnumerator execute (Baller currentBaller)
	{
		//限制在别的位置

		Team ourTeam = CoreGameManager.current.teamA;
		Team theirTeam = CoreGameManager.current.teamB;

        //球缩进场外
		Football football = CoreGameManager.current.football;
		// The ball is parked at x = -500 during the walk and set to (500,0,0) once the players are
		// posed.
		football.transform.position = new Vector3(-500,0,0);

		//相机
		AppearanceCeremonyPos[] list = CCEntityFactory.createBySource<AppearanceCeremonyPos>();



		GoalKeeper ourGoalKeeper = ourTeam.ballers[0] as GoalKeeper;
		GoalKeeper theirGoalKeeper = theirTeam.ballers[0] as GoalKeeper;
		ourGoalKeeper.setKeeperSideMoveAmountBool(false);
		theirGoalKeeper.setKeeperSideMoveAmountBool(false);

		//拉导播镜头
		currentBaller.transform.position = new Vector3(list[22].posX,0.0f,list[22].posZ);
		// List entry 22 holds the current baller's start and end points: it is placed at the
		// start, sent to the end at speed 2.0, and later snapped straight to this end point.
		Vector3 target = new Vector3(list[22].posXEnd,0.0f,list[22].posZEnd);
		currentBaller.ForwardTo(target, 2.0f, target);

		//先移动
		ourDelayForwardIEnumerator = new IEnumerator[ourTeam.ballers.Length];
		theirDelayForwardIEnumerator = new IEnumerator[ourTeam.ballers.Length];
		for(int i = 0,l = ourTeam.ballers.Length; i < l; i ++)
		{
			Baller baller = ourTeam.ballers[i];
			Baller theirBaller = theirTeam.ballers[i];

			Vector3 targetPos = new Vector3(0,0,-1.5f);
			Vector3 theirTargetPos = new Vector3(0,0,1.5f);
			baller.isHeadIKEnabled = false;
			theirBaller.isHeadIKEnabled = false;
			// The walk is driven by root motion, so this -90 degree Y facing sets the direction
			// both teams travel.
			baller.transform.rotation = Quaternion.Euler(new Vector3(0,-90,0));
			theirBaller.transform.rotation = Quaternion.Euler(new Vector3(0,-90,0));
			// The delay comes from CCMath.RandaomA_B with bounds 0 and 0.2 to stagger starts; slot
			// 0 of each team always starts at once.
			float delay1 = CCMath.RandaomA_B(0.0f,0.2f);
			float speed1 = 1.3f;
			if(i == 0) {
				delay1 = 0;
			}
			// The coroutine is stored before it is started so that resetBallerPos can pass this
			// exact instance to StopCoroutine.
			ourDelayForwardIEnumerator[i] = delayForward(delay1,baller,targetPos,speed1);
			StartCoroutine(ourDelayForwardIEnumerator[i]);

			float delay2 = CCMath.RandaomA_B(0.0f,0.2f);
			float speed2 = 1.3f;
			if(i == 0) {
				delay2 = 0;
			}
			theirDelayForwardIEnumerator[i] = delayForward(delay2,theirBaller,theirTargetPos,speed2);
			StartCoroutine(theirDelayForwardIEnumerator[i]);
		}

		// Runs 6.5 seconds of accumulated fixed steps; for example, at 0.02 per step that is about
		// 325 iterations.
		float lastTime = 6.5f;
		while(lastTime > 0.0f) {
			// resetBallerPos is awaited before stopThisAi, so the players are back in "Waiting"
			// before the cameras return; yield break ends the ceremony.
			if (CoreGameManager.current.clickSkipButton) {
				yield return StartCoroutine(resetBallerPos());
				stopThisAi (currentBaller);
				yield break;
			}
			yield return new WaitForFixedUpdate();
			lastTime -= GM.current.fixedDeltaTime;
		}

		// 结束 移动
		for(int i = 0,l = ourTeam.ballers.Length; i < l; i ++)
		{
			Baller baller = ourTeam.ballers[i];
			// These lines undo what delayForward set: tracking resumes and root motion is off.
			// "Waiting" then plays from time 0, and Update(0) applies it this frame. Speed 0 at
			// the player's own position holds them still.
			baller.stopTickMoveTo = false;
			baller.useRootMotionBySkill = false;
			baller.animator.Play("Waiting",0,0.0f);
			baller.animator.Update(0.0f);
			baller.ForwardToWithVelocity(baller.transform.position,0,new Vector3(-500,0,0));
		}
		// Applies the same stop-and-hold reset to team B.
		for(int i = 0,l = theirTeam.ballers.Length; i < l; i ++)
		{
			Baller baller = theirTeam.ballers[i];
			baller.stopTickMoveTo = false;
			baller.useRootMotionBySkill = false;
			baller.animator.Play("Waiting",0,0.0f);
			baller.animator.Update(0.0f);
			baller.ForwardToWithVelocity(baller.transform.position,0,new Vector3(-500,0,0));
		}
		currentBaller.ForwardToWithVelocity(new Vector3(-999,-999,-999),0,new Vector3(-500,0,0));

		// A short 0.2 second pause with the same skip check.
		lastTime = 0.2f;
		while(lastTime > 0.0f) {
			if (CoreGameManager.current.clickSkipButton) {
				yield return StartCoroutine(resetBallerPos());
				stopThisAi (currentBaller);
				yield break;
			}
			yield return new WaitForFixedUpdate();
			lastTime -= GM.current.fixedDeltaTime;
		}

		//转身面向球场
		currentBaller.TurnToAtOnce(new Vector3(500,0,0));
		//初始化球的位置
		football.transform.position = new Vector3(500,0,0);
		currentBaller.ForwardToWithVelocity(new Vector3(-999,-999,-999),0,new Vector3(500,0,0));
		// The current baller is snapped to the end point from list entry 22 rather than walking
		// there.
		currentBaller.transform.position = target;
		//导播动画


		string[] ourAppearForwardTo = new string[4]{
			"AppearCereAmount1",
			"AppearCereAmount2",
			"AppearCereAmount3",
			"AppearCereAmount4"
		};
		for(int i = 0,l = ourTeam.ballers.Length; i < l; i ++)
		{
			Baller baller = ourTeam.ballers[i];
			// Team-A baller i takes entry i's end point; team B uses entry i + 11, so its slots
			// follow the first 11.
			baller.transform.position = new Vector3(list[i].posXEnd,0.0f,list[i].posZEnd);
			//转身面向球场
			baller.TurnToAtOnce(new Vector3(500,0,0));
			baller.ForwardToWithVelocity(new Vector3(-999,-999,-999),0,new Vector3(500,0,0));

			// Random.Range with int bounds excludes the maximum, so the index is 0 to 3 across the
			// four AppearCereAmount states.
			int number = Random.Range(0,ourAppearForwardTo.Length);
			baller.animator.Play(ourAppearForwardTo[number]);
			baller.animator.Update(0.0f);
		}
		for(int i = 0,l = theirTeam.ballers.Length; i < l; i ++)
		{
			Baller baller = theirTeam.ballers[i];
			//转身面向球场
			baller.TurnToAtOnce(new Vector3(500,0,0));
			baller.transform.position = new Vector3(list[i + 11].posXEnd,0.0f,list[i + 11].posZEnd);
			baller.ForwardToWithVelocity(new Vector3(-999,-999,-999),0,new Vector3(500,0,0));

			// Team B draws its pose from the same four states.
			int number = Random.Range(0,ourAppearForwardTo.Length);
			baller.animator.Play(ourAppearForwardTo[number]);
			baller.animator.Update(0.0f);
		}


		//恢复计时器开始计时
		lastTime = 6.0f;
		while(lastTime > 0.0f) {
			if (CoreGameManager.current.clickSkipButton) {
				yield return StartCoroutine(resetBallerPos());
				stopThisAi (currentBaller);
				yield break;
			}
			yield return new WaitForFixedUpdate();
			lastTime -= GM.current.fixedDeltaTime;
		}
		//恢复动画
		for(int i = 0,l = ourTeam.ballers.Length; i < l; i ++) {
			// -1 is the same value resetBallerPos writes, so every exit leaves AppearCere1Amount
			// in the same state.
			ourTeam.ballers[i].animator.SetFloat("AppearCere1Amount",-1);
		}
		for(int i = 0,l = theirTeam.ballers.Length; i < l; i ++) {
			theirTeam.ballers[i].animator.SetFloat("AppearCere1Amount",-1);
		}

		// Waits up to 99 seconds, but leaves at once on a skip or when the match state moves off
		// PreStart.
		lastTime = 99f;
		while(lastTime > 0.0f) {
			if (CoreGameManager.current.clickSkipButton) {
				yield return StartCoroutine(resetBallerPos());
				stopThisAi (currentBaller);
				yield break;
			}
			if (CoreGameManager.current.matchState != MatchState.PreStart)
			{
				yield return StartCoroutine(resetBallerPos()); 
				stopThisAi (currentBaller);
				yield break;
			}
			yield return new WaitForFixedUpdate();
			lastTime -= GM.current.fixedDeltaTime;
		}
		for(int i = 0,l = ourTeam.ballers.Length; i < l; i ++) {
			Baller baller = ourTeam.ballers[i];
			Baller theirBaller = theirTeam.ballers[i];
			baller.isHeadIKEnabled = false;
			theirBaller.isHeadIKEnabled = false;
		}
		// The normal exit uses the same reset-then-stop sequence as a skip.
		yield return StartCoroutine(resetBallerPos());
		stopThisAi (currentBaller);
	}


	/// <summary>
	/// 沿直线跑过去
	/// </summary>
	/// <returns>The forward.</returns>
	/// <param name="delay">Delay.</param>
	/// <param name="baller">Baller.</param>
	/// <param name="target">Target.</param>
	/// <param name="forwardSpeed">Forward speed.</param>
	private IEnumerator delayForward(float delay,Baller baller,Vector3 target,float forwardSpeed) {
		// WaitForSeconds runs on scaled time, unlike the fixed-step loops in execute.
		yield return new WaitForSeconds(delay);

		//用动画移动
		baller.stopTickMoveTo = true;		// 不跟踪目标位置
		// With stopTickMoveTo and root motion set, the animation alone moves the player;
		// Random.Range(0, 8) picks one of the eight forwardTos states, started at time 0.
		baller.useRootMotionBySkill = true;
		int randomNumber = Random.Range(0,forwardTos.Length);
		baller.animator.Play(forwardTos[randomNumber],0,0.0f);
		baller.animator.Update(0.0f);
		yield break;
	}



	/// <summary>
	/// 恢复球员位置
	/// </summary>
	/// <returns>The ball position.</returns>
	IEnumerator resetBallerPos()
	{

		//停止所有的计时器
		for (int i = 0; i < ourDelayForwardIEnumerator.Length; i++)
		{
			// Stopping a pending instance keeps a player from starting to walk after the reset.
			if(ourDelayForwardIEnumerator[i] != null) {
				StopCoroutine(ourDelayForwardIEnumerator[i]);
			}		
		}
		for (int i = 0; i < theirDelayForwardIEnumerator.Length; i++)
		{
			if(theirDelayForwardIEnumerator[i] != null) {
				StopCoroutine(theirDelayForwardIEnumerator[i]);
			}
		}
		// Both teams are indexed with the same i, so team B must have at least as many ballers as
		// team A.
		for(int i = 0,l = CoreGameManager.current.teamA.ballers.Length; i < l; i++)
		{
			Baller ourBaller = CoreGameManager.current.teamA.ballers[i];
			Baller theirBaller = CoreGameManager.current.teamB.ballers[i];

			ourBaller.isHeadIKEnabled = false;
			theirBaller.isHeadIKEnabled = false;

			ourBaller.stopTickMoveTo = false;		// 不跟踪目标位置
			ourBaller.useRootMotionBySkill = false;
			ourBaller.animator.Play("Waiting");
			ourBaller.animator.Update(0.0f);

			theirBaller.stopTickMoveTo = false;		// 不跟踪目标位置
			theirBaller.useRootMotionBySkill = false;
			theirBaller.animator.Play("Waiting");
			theirBaller.animator.Update(0.0f);

			CoreGameManager.current.teamA.ballers[i].animator.SetFloat("AppearCere1Amount",-1);
			CoreGameManager.current.teamB.ballers[i].animator.SetFloat("AppearCere1Amount",-1);
			// One pair of players is reset per frame, so with 11 pairs the caller's yield return
			// spans about 11 frames.
			yield return new WaitForEndOfFrame();
		}

	}

	/// <summary>
	/// Called on every exit from execute; it clears the skip flag and turns the switchable cameras
	/// back on with activeOrInactiveCamera(true).
	/// </summary>
	protected override void stopThisAi (Baller currentBaller)
	{
		//停止点击
		if(CoreGameManager.current.clickSkipButton) {
			CoreGameManager.current.clickSkipButton = false;
		}
		//打开摄像头
		CoreGameManager.current.switchCameras.activeOrInactiveCamera(true);
	}
}
