/*
 * Runs a heading-shot skill as a coroutine: it gives the shooter's body and hair a "dress4"
 * material, brings the baller to where the airborne ball lands, plays the GodHandsSkill animation
 * and, at its hit time, sends the ball on through headShootBall. execute picks one of two routes:
 * a timed sprint-and-correct route when the pass lands in a long-pass goal area or a
 * goal-head-receive area, or otherwise a plain run to the landing point. Leaving the first route
 * early without aborting falls through to the second. execute must run first, because it fills the
 * renderer and saved-material fields that changeMaterial and stopThisAi read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GodHandsSkillAI: HeadingShootSkillAI {
	/// <summary>
	/// Taken from the current baller at the start of execute; changeMaterial writes to these, so it
	/// has no target before execute has run.
	/// </summary>
	public SkinnedMeshRenderer bodyRenderer;
	public SkinnedMeshRenderer headRenderer;
	/// <summary>
	/// execute sets all six newXxx fields to the same single material.
	/// </summary>
	public Material newBodyMaterial1_;
	public Material newBodyMaterial2_;
	public Material newBodyMaterial3_;
	public Material newBodyMaterial4_;
	public Material newBodyMaterial5_;
	public Material newHeadMaterial1_;
	/// <summary>
	/// Saved before the skin swap so stopThisAi can put them back; only body slots 0 and 1 and head
	/// slot 0 are saved, which matches what changeMaterial writes.
	/// </summary>
	public Material oldBodyMaterial1_;
	public Material oldBodyMaterial2_;
	public Material oldBodyMaterial3_;
	public Material oldBodyMaterial4_;
	public Material oldBodyMaterial5_;
	public Material oldHeadMaterial1_;

	public GodHandsSkillAI()
	{
		// Adds to the ratio left by the base constructor instead of replacing it.
		this.ratio += 0.31222f;
		this.param = AnimatorParam.GodHandsSkill;
	}

	/// <summary>
	/// 更改材质
	/// </summary>
	/// <param name="currentBaller"></param>
	/// <param name="mat1">身体11</param>
	/// <param name="mat2">身体12</param>
	/// <param name="mat3">身体13</param>
	/// <param name="mat4">身体22</param>
	/// <param name="mat5">身体23</param>
	/// <param name="mat6">头发</param>
	public void changeMaterial(Baller currentBaller, Material mat1, Material mat2, Material mat3, Material mat4, Material mat5, Material mat6)
	{
		// The body gets a fresh two-slot array (mat1, mat2) and the head a one-slot array (mat6);
		// assigning Renderer.materials replaces the renderer's whole material array.
		Material[] materials_1 = new Material[2];
		Material[] materials_2 = new Material[1];

		materials_1[0] = mat1; // 身体两块材质1
		materials_1[1] = mat2; // 身体两块材质2
		materials_2[0] = mat6; // 头发
		bodyRenderer.materials = materials_1;
		headRenderer.materials = materials_2;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
		headRenderer = currentBaller.headSkinnedMeshRenderer;
		// Reads body slots 0 and 1 before anything changes them; a body renderer with fewer than
		// two materials would throw here.
		oldBodyMaterial1_ = bodyRenderer.materials[0]; // 腰部身体 保存原材质1
		oldBodyMaterial2_ = bodyRenderer.materials[1]; // 腿部身体 保存原材质2
		oldHeadMaterial1_ = headRenderer.materials[0]; // 保存原头发
		string materialName1_ = "dress4";
		Material newBodyMaterial_ = CMM.current.ui.createMaterial(materialName1_);
		this.newBodyMaterial1_ = this.newBodyMaterial2_ = 
		this.newBodyMaterial3_	=	this.newBodyMaterial4_ = 
		this.newBodyMaterial5_	=	this.newHeadMaterial1_ =
		newBodyMaterial_;

		this.changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_, newBodyMaterial3_, newBodyMaterial4_, newBodyMaterial5_, newHeadMaterial1_);
		Football football = CoreGameManager.current.football; // 缓存足球
		CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");


		bool isDoingChangeDirectionSliding = false;

		// Sprint-and-correct route; the flag records that this route still owns the shot.
		if (currentBaller.isSkillLongPassGoalArea() || (currentBaller.team.isInGoalHeadReceiveArea(football.passPosition)))
		{
			isDoingChangeDirectionSliding = true;

			Vector3 passPosition = football.passPosition;
			Vector3 passPositionXZ = passPosition;
			// Flattened copy of the landing point, so arrival is judged on the ground plane.
			passPositionXZ.y = 0;

			football.needChangeVelicity = false;

			// Remaining flight time, e.g. flyTime 1.5 with 0.5 elapsed leaves 1.0.
			float totalSlidingTime		= football.flyTime - CoreGameManager.current.getKineticElapsedtime();	// 总的滑铲时间


			this.param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);								// 获得最终执行动画的参数

			// Running time left before the animation must start so that its hit frame meets the
			// ball: 1.0 remaining and hitTime 0.4 give 0.6.
			float totalSlidingFreeRunTime = totalSlidingTime - this.param.hitTime;								// 可以自由移动的时间
			if (GM.current.showSkill) {																			// 镜头变换
				CCFXAutoTime ccfxTime = currentBaller.bodyTranform.GetComponentInChildren<CCFXAutoTime>();
				if (ccfxTime != null) {
					ccfxTime.exeTime = totalSlidingTime + param.hitTime + 0.5f;
				}
			}

			currentBaller.resetTempVelocity(0,0);
			// A huge start value, so the first distance check always counts as the ball
			// approaching.
			currentMagnitude = 999999;
			float slidingTime = 0;



			// 冲刺过程
			while (!currentBaller.IsEnterArea(passPositionXZ, 0.2f)) {

				float magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);	// 距离目标点距离

				// The baller keeps running only while the ball's distance to the landing point is
				// not growing, nobody possesses the ball and this baller is still the last holder;
				// slidingTime counts the time spent here.
				if (magnitude <= currentMagnitude  && CoreGameManager.current.possessingBaller != currentBaller
					&& currentBaller == CoreGameManager.current.lastHoldingBaller) {

					if (currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {							// 遇到范围外退出
						this.stopThisAi(currentBaller);
						yield break;
					}

					currentBaller.ForwardTo(passPositionXZ, currentBaller.getMaxVelocity(), passPositionXZ);

					yield return new WaitForEndOfFrame();
					currentMagnitude = magnitude;

					slidingTime += GM.current.deltaTime;
					continue;
				}

				// Once a condition fails, exceeding the run budget or gaining possession clears
				// the flag, which hands control to the plain route below; anything else aborts.
				if (slidingTime > totalSlidingFreeRunTime) {															//超过这个时间就停止滑铲判定
					isDoingChangeDirectionSliding = false;
					break;
				}

				if (CoreGameManager.current.possessingBaller == currentBaller) {
					isDoingChangeDirectionSliding = false;
					break;
				}

				this.stopThisAi(currentBaller);
				yield break;
			}



			// 滑铲执行评估阶段
			if (isDoingChangeDirectionSliding) {

				// Reached with the flag still set only by getting within 0.2 of the landing point;
				// the baller faces the opposing goal centre and halts before correcting.
				Vector3 kickedDirection = currentBaller.theOtherTeam.goalmouthCenterPoint;

				currentBaller.TurnToAtOnce(kickedDirection);
				currentBaller.setTempVelocity(Vector3.zero, 2.5f);
				currentMagnitude = 999999;

				currentBaller.setBodyColliderEnabled(false);
				// Leftover run budget plus 0.05 s: with 1.0 remaining, hitTime 0.4 and 0.5 already
				// run, this is 0.15 s.
				float totalFixTime = totalSlidingTime - this.param.hitTime - slidingTime + 0.05f;	// 在接触足球之前可以修正时间

				float fixTime = 0;
				// 修正过程
				while (fixTime <= totalFixTime) {

					float magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);	// 距离目标点距离

					if (magnitude <= currentMagnitude && CoreGameManager.current.possessingBaller != currentBaller
						&& currentBaller == CoreGameManager.current.lastHoldingBaller) {

						if (currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {							// 遇到范围外退出
							this.stopThisAi(currentBaller);
							yield break;
						}

						// Same checks as the run, but the baller now faces the ball while moving.
						currentBaller.ForwardTo(passPositionXZ, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);

						yield return new WaitForEndOfFrame();
						currentMagnitude = magnitude;
						fixTime += GM.current.deltaTime;
						continue;
					}

					if (slidingTime > totalSlidingFreeRunTime) {
						isDoingChangeDirectionSliding = false;
						break;
					}

					if (CoreGameManager.current.possessingBaller == currentBaller) {
						isDoingChangeDirectionSliding = false;
						break;
					}

					this.stopThisAi(currentBaller);
					yield break;
				}



				if (isDoingChangeDirectionSliding)
				{
					// The header only strikes the ball if this baller's last touch was not stolen.
					if (currentBaller.isLastHoldingBallerStealed == false) {
						isKickWhenExecute = true;
					} else {
						isKickWhenExecute = false;
					}

					bool isDidPlaySoundWhenStart = false;

					SaveType st	= currentBaller.getHeadShootResult();

					if (isKickWhenExecute) {
						// For team A, results that reach the goal (pushed, saved or scored) get
						// the key-time camera 0.05 s before the hit, and that path then skips the
						// random kick sound.
						if (st == SaveType.HasPushed || st == SaveType.HasSaved || st == SaveType.GoalIn) {

							if (currentBaller.team == CoreGameManager.current.teamA) {
								CoreGameManager.current.playAnimKeyTime = true;
								CoreGameManager.current.AnimKeyTime = this.param.hitTime-0.05f;

								CoreGameManager.current.openHeadShootCamera(true);
								isDidPlaySoundWhenStart = true;
							}
						}
					}

					currentBaller.useRootMotionBySkill = true;
					currentBaller.isHeadIKEnabled = false;

					// 执行该动画

					currentBaller.RotateToAtOnce (currentBaller.theOtherTeam.goalmouthCenterPoint);

					// Always the "L" variant; Update(0) applies its first pose in this same frame.
					string stateNameKicked = this.param.stateName + "L";
					currentBaller.animator.Play(stateNameKicked, 0, 0);
					currentBaller.animator.Update(0);

					float timeBeforeHitBall = 0;

					// hit moment
					while (timeBeforeHitBall < this.param.hitTime) {
						// Waits out hitTime, aborting if another baller became the last holder,
						// the AI was stopped or play left normal.
						timeBeforeHitBall += GM.current.deltaTime;

						if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {
							this.stopThisAi(currentBaller);
							yield break;
						}

						yield return new WaitForEndOfFrame();
					}

					// play sound
					CMM.current.playSoundEffectBackup4("Audio/headShootNormal");

					this.onBeforeRealExecute(currentBaller);

					// The strike stops the ball's flight, moves the ball to the right hand, counts
					// a successful pass and passes the result to headShootBall.
					if (isKickWhenExecute) {
						CoreGameManager.current.lastHoldingBaller = currentBaller;

						football.setColliderEnabled(true);
						currentBaller.isUseOtherSHootAudio = true;
						CoreGameManager.current.stopKinetic();
						football.transform.position = currentBaller.rightHandTransform.position;
						CoreGameManager.current.showOrHideBallFx(true, "2242");
						currentBaller.team.teamStatisticData.passSuccessNumber++;
						CoreGameManager.current.lastShootBaller = currentBaller;

						CoreGameManager.current.lastHoldingBaller = currentBaller;

						CoreGameManager.current.football.setColliderEnabled(true);

						// 进球
						currentBaller.headShootBall(st);

						CoreGameManager.current.football.isFx = true;	// 允许射门碰撞过后的频发声音播放
					}



					// 滑铲是播放这个
					int index = UnityEngine.Random.Range(1, 3);
					// Integer Random.Range excludes its upper bound, so index is 1 or 2.
					if (!isDidPlaySoundWhenStart) {						
						if (index == 1) {
							CMM.current.playSoundEffect("Audio/_21KickBall1"); 									// 踢球音效
						} else {
							CMM.current.playSoundEffect("Audio/_21KickBall2"); 									// 踢球音效
						}
					}

					// 结束阶段
					timeBeforeHitBall = 0.0f;
					while (timeBeforeHitBall < this.param.waitingTimeWhenEnding) {
						timeBeforeHitBall += GM.current.deltaTime;

						if (currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {				// 遇到范围外退出
							this.stopThisAi(currentBaller);
							yield break;
						}

						yield return new WaitForEndOfFrame();
					}
					// 停止评估阶段
					this.stopThisAi(currentBaller);
				}
			}
		}

		// A set flag means the sprint route already shot and called stopThisAi.
		if (isDoingChangeDirectionSliding) {
			yield break;
		}

		CoreGameManager.current.football.isTapShootButton = true;

		if (currentBaller.isDribblingThinkShootOK) {
			currentBaller.isDribblingThinkShootOK = false;
		}

		// While the ball flies, the baller runs to the unflattened landing point for the whole
		// remaining flight and stands still once within 0.2; losing the ball, abnormal play or
		// stopAI aborts.
		if (CoreGameManager.current.isFlying()) { // 如果球在飞行阶段，开始执行
			Vector3 passPosition = football.passPosition;

			float totalSlidingTime		= football.flyTime - CoreGameManager.current.getKineticElapsedtime();	// 总的滑铲时间

			float slidingTime = 0;

			bool getPos = false;
			// 冲刺过程
			while (true) {

				if (slidingTime >= totalSlidingTime) {
					break;
				}

				if (currentBaller.isHolder() && this.isMatchNormal() && !currentBaller.stopAI) {
					slidingTime += GM.current.deltaTime;

					if (currentBaller.IsEnterArea (passPosition, 0.2f)) {
						if (!getPos) {
							currentBaller.setTempVelocity (Vector3.zero, 2.5f);
						}
					} else {
						currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);								// 移动
					}

					yield return new WaitForEndOfFrame();
				} else {
					this.stopThisAi(currentBaller);
					yield break;
				}
			}

			if (!currentBaller.IsEnterArea (passPosition, 0.2f)) {
				this.stopThisAi (currentBaller);
				yield break;
			}

			currentBaller.resetTempVelocity(0,0);
		}




		// 头球准备充分可以执行射门
		football.isNeedResetingBallPosition = false;
		currentBaller.setBodyColliderEnabled(false);
		// Set unconditionally, so this route always strikes.
		isKickWhenExecute = true;

		bool isDidPlaySoundWhenStart1 = false;

		SaveType st1	= currentBaller.getHeadShootResult();

		if (isKickWhenExecute) {
			// Same key-time rule as the sprint route, but it fires 0.1 s before the hit and also
			// resets the dribbling steal timer.
			if (st1 == SaveType.HasPushed || st1 == SaveType.HasSaved || st1 == SaveType.GoalIn) {

				if (currentBaller.team == CoreGameManager.current.teamA) {
					CoreGameManager.current.playAnimKeyTime = true;
					CoreGameManager.current.AnimKeyTime = this.param.hitTime-0.1f;
					CoreGameManager.current.openHeadShootCamera(true);
					currentBaller.resetSkillDribblingAIForbitStealTime();
					isDidPlaySoundWhenStart1 = true;
				}
			}
		}

		currentBaller.useRootMotionBySkill = true;
		currentBaller.isHeadIKEnabled = false;

		// 执行该动画

		currentBaller.RotateToAtOnce (currentBaller.theOtherTeam.goalmouthCenterPoint);

		string stateNameKicked1 = this.param.stateName + "L";
		currentBaller.animator.Play(stateNameKicked1, 0, 0);
		currentBaller.animator.Update(0);

		float timeBeforeHitBall1 = 0;

		CoreGameManager.current.stopKinetic(); // 停止飞球，防止足球到畸变。
		CoreGameManager.current.closeMeshRenderer(); // 关闭渲染器

		// 调整位置
		Vector3 pos2 = currentBaller.transform.TransformPoint (new Vector3 (0.23f,2.733f,0.62f));
		// With its flight stopped and its mesh hidden, the ball is parked at a fixed point in the
		// baller's local space: 0.23 on x, 2.733 up and 0.62 forward.
		football.transform.position = pos2;

		// hit moment
		while (timeBeforeHitBall1 < this.param.hitTime) {
			timeBeforeHitBall1 += GM.current.deltaTime;

			if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {
				this.stopThisAi(currentBaller);
				yield break;
			}

			yield return new WaitForEndOfFrame();
		}

		// play sound
		CMM.current.playSoundEffectBackup4("Audio/headShootNormal");

		this.onBeforeRealExecute(currentBaller);
		if (isKickWhenExecute) {
			CoreGameManager.current.lastHoldingBaller = currentBaller;

			football.setColliderEnabled(true);
			currentBaller.isUseOtherSHootAudio = true;
			CoreGameManager.current.stopKinetic();
			football.transform.position = currentBaller.rightHandTransform.position;
			CoreGameManager.current.showOrHideBallFx(true, "2242");
			currentBaller.team.teamStatisticData.passSuccessNumber++;
			CoreGameManager.current.lastShootBaller = currentBaller;

			CoreGameManager.current.lastHoldingBaller = currentBaller;

			CoreGameManager.current.football.setColliderEnabled(true);

			// The second headShootBall argument is 0.03 per unit of distance from this component's
			// own transform to the goal centre, with a floor of 0.2: 20 units give 0.6, while 5
			// units give 0.15, which is raised to 0.2.
			float distance = Vector3.Distance (transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
			float delta = 0.03f * distance;
			if (delta < 0.2f) {
				delta = 0.2f;
			}
			// 进球
			currentBaller.headShootBall(st1, delta);

			CoreGameManager.current.football.isFx = true;	// 允许射门碰撞过后的频发声音播放
		}



		// 滑铲是播放这个
		int index1 = UnityEngine.Random.Range(1, 3);
		if (!isDidPlaySoundWhenStart1) {						
			if (index1 == 1) {
				CMM.current.playSoundEffect("Audio/_21KickBall1"); 									// 踢球音效
			} else {
				CMM.current.playSoundEffect("Audio/_21KickBall2"); 									// 踢球音效
			}
		}

		// 结束阶段
		timeBeforeHitBall1 = 0.0f;
		while (timeBeforeHitBall1 < this.param.waitingTimeWhenEnding) {
			timeBeforeHitBall1 += GM.current.deltaTime;

			if (currentBaller.stopAI || CoreGameManager.current.notNormalGame()) {				// 遇到范围外退出
				this.stopThisAi(currentBaller);
				yield break;
			}

			yield return new WaitForEndOfFrame();
		}
		// 停止评估阶段
		this.stopThisAi(currentBaller);
	}

	/// <summary>
	/// 停止该 ai 并恢复原始状态
	/// </summary>
	/// <param name="currentBaller"></param>
	protected override void stopThisAi(Baller currentBaller) {
		// 恢复原始材质
		this.changeMaterial(currentBaller, 
			this.oldBodyMaterial1_, 
			this.oldBodyMaterial2_, 
			this.oldBodyMaterial3_, 
			this.oldBodyMaterial4_, 
			this.oldBodyMaterial5_, 
			this.oldHeadMaterial1_);

		// After the materials are restored, every flag execute set is undone; the head-shoot
		// camera is closed only if it is showing.
		CoreGameManager.current.football.shootStarting = false;
		currentBaller.useRootMotionBySkill = false;
		currentBaller.isHeadIKEnabled = true;
		currentBaller.skillDribblingAIForbitStealTime = -1;
		currentBaller.setBodyColliderEnabled(true);

		currentBaller.resetTempVelocity(0, 0);

		// 清理接球掩码
		CoreGameManager.current.receivingBaller = null;

		currentBaller.isLastHoldingBallerStealed = false;


		if (CoreGameManager.current.needShowShootCamera) {
			CoreGameManager.current.closeHeadShootCamera();
		}
	}

	protected override AnimatorParam getParam(Vector3 targetDirection) {

		// Ignores targetDirection: always GodHandsSkill, with playSoundTime set 0.05 s before its
		// hit time.
		AnimatorParam returnObject = this.param;
		returnObject = AnimatorParam.GodHandsSkill;


		playSoundTime = returnObject.hitTime - 0.05f;

		return returnObject;
	}
}
