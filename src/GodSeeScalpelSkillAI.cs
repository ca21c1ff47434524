/*
 * Performs a scripted ground pass to the teammate the team picked in thinkGodSeeNextBaller, aimed
 * at a spot ahead of the receiver toward the opposing goal line. execute settles the ball on the
 * ground, walks the passer onto it and plays a left or right pass animation. At the animation's
 * hit time it kicks through passBall, then waits out the ending. stopThisAi undoes the IK, the
 * animator parameter, the velocity, the collider and the target. The regular think check never
 * selects this skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 上帝之眼和神之一手 传球终结技能
/// </summary>
public class GodSeeScalpelSkillAI: PassAI {

	public GodSeeScalpelSkillAI()
	{
		this.ratio = 0.211111f;
		this.level = 100;
		this.param = AnimatorParam.Pass;
		this.priority = AIPriority.HighesetHigher;
		this.colorButton = 3;
		this.type = AIType.Initiative;
	}

	protected override bool think(Baller baller) {
		// Always declines in the regular think check.
		return false;
	}

	/// <summary>
	/// 这个方法是计算球最终的位置
	/// </summary>
	protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
	{
		// v3Kicker points from the receiver to the goal line's centre at x 0, and v3Receiver
		// points straight up the field to the same z; fAngle is the angle between them.
		Vector3 v3Kicker = (new Vector3(0.0f, 0.0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position);
		Vector3 v3Receiver = (new Vector3(nextBaller.transform.position.x, 0.0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position);
		float fAngle = Vector3.Angle(v3Kicker, v3Receiver);

		float zValue = CoreGameManager.current.getOutLineZ ();
		// endSign is the sign of the out-line z, which picks the attacked end.
		float endSign = Mathf.Abs (zValue) / zValue;

		// The target line lies past the out-line z: 2 units when |z| exceeds 36, otherwise half
		// the gap to 36, so |z| of 30 gives 3.
		float offsetZ = 2;
		if (Mathf.Abs (zValue) > 36) {
			offsetZ = 2;
		} else {
			offsetZ = (36 - Mathf.Abs (zValue)) * 0.5f;
		}

		// Dividing the z gap by cos(fAngle) makes travel along v3Kicker cover exactly that gap.
		// For example, a receiver at (10,0,20), goal z 50 and out-line z 30 give target z 33, a
		// gap of 13, an angle of 18.4°, a length of 13.7 and a result of about (5.67,0,33).
		float fLength = Mathf.Abs (((Mathf.Abs(zValue)+offsetZ) * endSign) - nextBaller.transform.position.z) / Mathf.Cos(fAngle * Mathf.Deg2Rad);

		return nextBaller.transform.position + v3Kicker.normalized * Mathf.Abs(fLength);
	}

	/// <summary>
	/// 传球，射门
	/// </summary>
	/// <param name="currentBaller"></param>
	/// <returns></returns>
	protected override IEnumerator execute(Baller currentBaller)
	{
		nextBaller_ = currentBaller.team.thinkGodSeeNextBaller; // 填充 nextBaller_

		// These exits come before any state change, so they skip stopThisAi.
		if(nextBaller_ == null)
		{
			Debug.Log("nextBaller_ is null");
			yield break;
		}

		// 如果持球球员不是自己了，那么就不能继续动作（有可能球员是被对方球员瞬间拦截到足球）
		if (CoreGameManager.current.possessingBaller != currentBaller) {
			yield break;
		}


		currentBaller.setBodyColliderEnabled(false);
		Football football = CoreGameManager.current.football; // 缓存足球
		// An active ball is eased toward a point 0.05 above the ground below it. Each physics step
		// moves it a sixth of the remaining gap, for at most 6 steps; it stops within 0.05 (0.0025
		// squared) or when possession changes.
		if(football.GetComponent<Collider>().enabled)
		{
			currentBaller.resetTempVelocity(0, 0);
			float tempPerTimes = 0;
			Vector3 fakeCenterBallPosition = Vector3.zero;
			fakeCenterBallPosition.x = CoreGameManager.current.football.transform.position.x;
			fakeCenterBallPosition.y = 0.05f;
			fakeCenterBallPosition.z = CoreGameManager.current.football.transform.position.z;
			while(tempPerTimes < 6 && (fakeCenterBallPosition - CoreGameManager.current.football.transform.position).sqrMagnitude > 0.0025f && CoreGameManager.current.possessingBaller != null)
			{
				if (currentBaller != CoreGameManager.current.possessingBaller) {
					break;
				}
				CoreGameManager.current.football.transform.position += ((fakeCenterBallPosition - CoreGameManager.current.football.transform.position) / 6.0f);//转化过程
				tempPerTimes ++;

				yield return new WaitForFixedUpdate();
			}

			while (currentBaller.disBetweenTwoPoints(
				currentBaller.transform.position,
				CoreGameManager.current.football.transform.position) > sqrDitanceOfExecutingAnimation) {
				// The walk to the ball is abandoned unless the passer still holds it in normal,
				// kick-start or pass-training play with stopAI off.
				if (!(currentBaller.isHolder () && (CoreGameManager.current.matchState == MatchState.Normal || CoreGameManager.current.matchState == MatchState.KickStart || CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass) && !currentBaller.stopAI)) {
					nextBaller_ = null;
					this.stopThisAi(currentBaller);
					yield break;
				}

				currentBaller.ForwardTo(CoreGameManager.current.football.transform.position, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
				yield return new WaitForFixedUpdate();
			}
		}

		// 传球过程
		bool isGoalArea = currentBaller.theOtherTeam.isInGoalArea (nextBaller_.transform.position);
		currentBaller.setTempVelocity (Vector3.zero, 0.0f);

		// 生成传球位置
		Vector3 position = GenerateBallNewPosition (currentBaller, football, nextBaller_);
		currentBaller.isHeadIKEnabled = true;
		// Inside the goal area the pass goes straight to the receiver instead of the lead point.
		if (isGoalArea) {
			position = nextBaller_.transform.position;
		}

		// 直接播放动画，位移由 root motion 控制
		currentBaller.useRootMotionBySkill = true;

		// 生成传球位置后可以确定需要执行的动画
		this.param = getParam(currentBaller, position);

		// 开始执行计算
		L = param.stateName + "L";
		R = param.stateName + "R";

		// 执行传球动画	
		currentBaller.animator.SetFloat (param.paramName, param.startParamValue);
		// The R state plays when the target is left of the passer, L otherwise.
		string state = currentBaller.isLeftOfMe(position) ?  R : L;
		currentBaller.animator.Play(state, 0, 0);
		currentBaller.animator.Update (0);

		CoreGameManager.current.nextBaller = this.nextBaller_;

		float timeBeforeHitBall = 0;
		while (timeBeforeHitBall < this.param.hitTime) {// 传球触发时机判断 hit moment
			if (currentBaller.stopAI) {
				this.stopThisAi(currentBaller);
				yield break;
			}

			// Time advances by fixedDeltaTime to match the WaitForFixedUpdate steps.
			timeBeforeHitBall += GM.current.fixedDeltaTime;

			yield return new WaitForFixedUpdate();
		}

		// 触球瞬间几个动作
		// 1 播放踢球声音
		int index = UnityEngine.Random.Range(1, 4);
		// Range(1, 4) picks 1 to 3 for this sound; the strike below plays one of two more.
		CMM.current.soundEffect.volume =1.0f;
		string res = ("Audio/_21KickBall" + index);	
		// 踢球音效
		CMM.current.playSoundEffect(res);


		// 2 踢球动画时关键帧的事件
		this.onAnimationExecuting(currentBaller);
		currentBaller.setFootIK (true);
		isKickWhenExecute = true;

		// 3
		this.onBeforeRealExecute(currentBaller, nextBaller_);
		currentBaller.team.lastPassBaller = currentBaller;

		// 4 击球
		int index2 = UnityEngine.Random.Range(1, 3);
		CMM.current.soundEffect.volume =1.0f;
		if (index2 == 1) {
			CMM.current.playSoundEffect("Audio/_21KickBall1"); 									// 踢球音效
		} else {
			CMM.current.playSoundEffect("Audio/_21KickBall2"); 									// 踢球音效
		}
		// Possession is cleared before the ball is passed.
		CoreGameManager.current.possessingBaller = null;
		CoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
		if (isGoalArea) {
			currentBaller.passBall(position, nextBaller_, PassType.GodSeeGroundPassInGoalArea);
		} else {
			currentBaller.passBall(position, nextBaller_, PassType.GodSeeGroundPass);
		}

		// Commentary plays only in Normal play: a pass line for a teammate receiver, a miss line
		// otherwise.
		if (CoreGameManager.current.matchState == MatchState.Normal) { //联赛
			if (nextBaller_ != null && currentBaller.team == nextBaller_.team) {
				CMM.current.playCommentary ("_21pass", 2);
			} else {
				CMM.current.playCommentary ("_22pass_miss", 2);
			}
		}

		timeBeforeHitBall = 0.0f;
		while (timeBeforeHitBall < this.param.waitingTimeWhenEnding) {
			if (currentBaller.stopAI) {
				// isPassedBall is set whether the ending wait completes or stopAI cuts it short.
				CoreGameManager.current.isPassedBall = true;
				this.stopThisAi(currentBaller);
				yield break;
			}

			timeBeforeHitBall += GM.current.fixedDeltaTime;

			yield return new WaitForFixedUpdate();
		}

		CoreGameManager.current.isPassedBall = true;
		// 停止评估阶段
		this.stopThisAi(currentBaller);
	}

	protected override void stopThisAi(Baller currentBaller) {
		currentBaller.setFootIK (false);
		currentBaller.isHeadIKEnabled = true;
		currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
		currentBaller.resetTempVelocity(0,0);
		nextBaller_ = null;

		currentBaller.setBodyColliderEnabled(true);
	}
}
