/*
 * Performs a shoot-while-holding skill as a coroutine. If the ball is in flight, the player first
 * chases the pass point until the remaining flight time runs out. Then the player is frozen facing
 * the goal, and the save result and target are decided up front. Those choose a left or right kick
 * animation and place the ball at a matching foot offset. The routine waits until the foot reaches
 * the ball or hitTime passes, then shoots by the precomputed result and lingers for
 * waitingTimeWhenEnding. stopThisAi undoes the constraints, camera and flags; it is called on
 * every exit from executeRoutine.
 */
using UnityEngine;
using System.Collections;

public class WorldBallSkillAI : ShootWhileHoldingAI {
	public WorldBallSkillAI():base(){
		level = 200;
		this.ratio = 0.1118f;
		this.param = AnimatorParam.OuterFlying;
		this.type = AIType.Initiative;
		// rqy and rqz are the left and right animation state names, built from the param state
		// name plus "L" or "R".
		this.rqy = param.stateName + "L";
		this.rqz = param.stateName + "R";
	}

	/// <summary>
	/// Without a patch this override does nothing, so no base start animation runs; executeRoutine
	/// plays its own state.
	/// </summary>
	protected override void beginAnimation(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20363)) {
			IFix.WrappersManagerImpl.GetPatch (20363).__Gen_Wrap_7 (this, currentBaller);
			return;
		}
		{
			return;
		}
	}
	protected override IEnumerator execute(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched (20364))
			return IFix.WrappersManagerImpl.GetPatch (20364).__Gen_Wrap_95 (this, currentBaller);
		return this.executeRoutine (currentBaller);
	}

	private IEnumerator executeRoutine(Baller currentBaller)
	{
		{
			// If the opponent keeper isShiZiHou, addBuffToBFromA is called with the keeper and
			// this player before the shot.
			if (currentBaller.theOtherTeam.GKBaller.isShiZiHou()) {
				CoreGameManager.current.addBuffToBFromA (currentBaller.theOtherTeam.GKBaller, currentBaller);
			}
			Football ball = CoreGameManager.current.football;
			ball.isTapShootButton = true;
			currentBaller.skillShootAIForbitStealTime = -1f;
			if (currentBaller.isDribblingThinkShootOK) {
				currentBaller.isDribblingThinkShootOK = false;
			}
			if (currentBaller.stopTickMoveTo) {
				currentBaller.stopTickMoveTo = false;
			}
			Vector3 passToPosition = new Vector3 ();
			if (CoreGameManager.current.isFlying ()) {
				passToPosition = ball.passPosition;
				// flyTime1 is the flight time still left. For example, a 1.2 s flight with 0.5 s
				// elapsed leaves 0.7 s of chasing.
				float flyTime1 = ball.flyTime - CoreGameManager.current.getKineticElapsedtime ();
				float flyTime = 0f;

				bool isGetBallOver = false;

				while (flyTime < flyTime1) {
					// During the chase, losing the ball, play stopping being normal, or stopAI
					// ends the skill.
					if (!currentBaller.isHolder () || !this.isMatchNormal () || currentBaller.stopAI) {
						this.stopThisAi (currentBaller);
						yield break;
					}
					flyTime += GM.current.deltaTime;
					// The player runs until within 0.2 of the pass point, then is held still with
					// a zero temp velocity.
					if (!currentBaller.IsEnterArea (passToPosition, 0.2f)) {
						currentBaller.ForwardTo (passToPosition, currentBaller.getMaxVelocity (), passToPosition);
					} else {
						if (!isGetBallOver) {
							currentBaller.setTempVelocity (Vector3.zero, 2.5f, 0f);
						}
					}
					yield return new WaitForEndOfFrame ();
				}
				//传球点没到，直接让进程结束，等待一下个处理
				if (!currentBaller.IsEnterArea (passToPosition, 1f)) {
					this.stopThisAi (currentBaller);
					yield break;
				}

				currentBaller.resetTempVelocity (0f, 0f);
				passToPosition = new Vector3();

			}
			currentBaller.setTempVelocity (Vector3.zero, 0f, 0f);
			currentBaller.TurnToAtOnce (currentBaller.theOtherTeam.goalmouthCenterPoint);
			// FreezeAll pins the body during the kick; stopThisAi sets the constraints back to
			// FreezeRotation.
			currentBaller.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			// The outcome is fixed before the animation starts, and the same saveType and
			// localPosition are used for the real shot later.
			SaveType saveType = currentBaller.getShootResult ();
			Vector3 localPosition = currentBaller.getShootingPoint (saveType);
			// The local x is relative to the player, so the side test is the same for both
			// attacking directions.
			bool isLeft = currentBaller.transform.InverseTransformPoint (localPosition).x < 0f;
			float limitDis = 12f;
			// theDis is taken from the ball's position before the ball is moved onto the foot
			// offset.
			float theDis = currentBaller.disBetweenTwoPoints (ball.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
			bool isEnter = false;
			// Only these three outcomes set skillShootAIForbitStealTime to 1 and enable the camera
			// branch below.
			if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn) {
				currentBaller.skillShootAIForbitStealTime = 1f;
				isEnter = true;
			}

			currentBaller.useRootMotionBySkill = true;
			currentBaller.animator.SetFloat (this.param.paramName, this.param.startParamValue);
			string stateName = isLeft ? this.rqy : this.rqz;
			currentBaller.animator.Play (stateName, 0, 0f);
			// Update(0) applies the new state at once, so the foot transforms read below already
			// match the kick pose.
			currentBaller.animator.Update (0f);

			CoreGameManager.current.stopKinetic ();
			ball.resetRigidbodyVelocity ();
			ball.setRigiboadyfalse ();

			Vector3 offset = isLeft ? new Vector3 (-0.4250002f, 0.11f, 0.6430014f) : new Vector3 (0.4250002f, 0.11f, 1.598f);
			// The offset is in the player's local space, so the ball lands beside the chosen foot
			// whichever way the player faces.
			ball.transform.position = currentBaller.transform.TransformPoint (offset);
			if (isEnter) {
				// The shoot camera and helper logic run only for teamA shots from more than 12
				// away.
				if (theDis > limitDis) {
					if (currentBaller.team == CoreGameManager.current.teamA) {
						CoreGameManager.current.tryShootOtherShowUnionReceiveAI (currentBaller);
						CoreGameManager.current.AnimKeyTime = param.hitTime;
						CoreGameManager.current.openShootCamera (0.15f, 3f);
					}
				}


			}
			CoreGameManager.current.showSkillEffect (currentBaller.transform, 2241);
			this.onAnimationExecuting(currentBaller);


			float elapsedTime = 0;
			Transform ballTrans = isLeft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
			// The loop ends when the chosen foot transform is within 0.3 of the ball, or by the
			// break once hitTime has elapsed.
			while ( (currentBaller.disBetweenTwoPoints (ballTrans.position, ball.transform.position) > 0.3f)) {
				if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart) {
					this.stopThisAi (currentBaller);
					yield break;
				}
				if (elapsedTime >= param.hitTime)
					break;
				elapsedTime += GM.current.deltaTime;
				yield return new WaitForEndOfFrame ();
			}



			this.onBeforeRealExecute(currentBaller);
			//射门开始给最后的射门球员赋值（解决特殊情况下射门识别错误的问题）
			CoreGameManager.current.lastShootBaller = currentBaller;

			// If the ball object is inactive, the kick is skipped but the ending wait still runs.
			if (ball.gameObject.activeSelf) {
				CoreGameManager.current.lastHoldingBaller = currentBaller;
				ball.setColliderEnabled (true);
				this.shootBallMoveing (currentBaller);
				currentBaller.shootBallByResult (saveType, localPosition);

			}



			float waitingTime = param.waitingTimeWhenEnding;
			while (waitingTime > 0f) {
				if (currentBaller.stopAI) {
					this.stopThisAi (currentBaller);
					yield break;
				}
				waitingTime -= GM.current.deltaTime;
				yield return new WaitForEndOfFrame ();
			}
			this.stopThisAi (currentBaller);
			yield break;

		}
	}
	/// <summary>
	/// Adds the kick's grass effect and schedules ballFlyDelayTime calls. The 1159 call is made
	/// only when isMoDiBuff holds; the 2242 call is always made.
	/// </summary>
	protected override void shootBallMoveing(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20371)) {
			IFix.WrappersManagerImpl.GetPatch (20371).__Gen_Wrap_7 (this, currentBaller);
			return;
		}
		{
			Football ball = CoreGameManager.current.football;
			// Grass effect under the ball at the moment of the kick.
			CoreGameManager.current.loadGrassFX ();
			// 如果魔笛buff存在 魔笛飞行音效
			if (currentBaller.isMoDiBuff ()) {
				CoreGameManager.current.ballFlyDelayTime ("1159", 0f, 0.5f);
			}
			CoreGameManager.current.ballFlyDelayTime ("2242", 0.2f, 0.5f);
			return;
		}
	}


	/// <summary>
	/// Gives a point 0.3 forward, 0.11 up and 0.4 to one side in the player's local space. When
	/// genDirData gives dir &gt; 0, the side is left, for example local (-0.4, 0.11, 0.3).
	/// </summary>
	protected override Vector3 getFootballPos(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20372)) {
			return IFix.WrappersManagerImpl.GetPatch (20372).__Gen_Wrap_755 (this, currentBaller);
		}
		{
			DirData data = this.genDirData (currentBaller, CoreGameManager.current.football);
			Vector3 sideOffset = data.dir > 0f ? Vector3.left : Vector3.right;
			return currentBaller.transform.TransformPoint (Vector3.forward * 0.3f + Vector3.up * 0.11f + sideOffset * 0.4f);
		}
	}
	/// <summary>
	/// Resets everything the shot changed. The shoot camera is closed only if needShowShootCamera
	/// is set.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20373)) {
			IFix.WrappersManagerImpl.GetPatch (20373).__Gen_Wrap_7 (this, currentBaller);
			return;
		}
		{
			this.endAnimation (currentBaller);
			currentBaller.resetTempVelocity (0f, 0f);
			currentBaller.useRootMotionBySkill = false;
			currentBaller.setBodyColliderEnabled (true);
			currentBaller.skillShootAIForbitStealTime = -1f;
			if (CoreGameManager.current.needShowShootCamera) {

				CoreGameManager.current.closeShootCamera ();
			}
			currentBaller.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
			Football ball = CoreGameManager.current.football;
			ball.shootStarting = false;
			return;
		}
	}


}
