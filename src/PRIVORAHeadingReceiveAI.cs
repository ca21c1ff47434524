/*
 * Runs a chest reception of a high ball as a coroutine. The baller runs to the flattened pass
 * position, stops, turns to the tick position and holds "HighReceiveAmount" at 1 while the ball
 * approaches. It then plays the ChestingBack state with an "L" or "R" suffix, waits hitTime,
 * computes success, halts the kinetic flight and syncs the ball animator to that state. After
 * waiting the ending time it runs executeEnd. Each waiting phase aborts via stopThisAi on stopAI,
 * a change of last holder or abnormal play; the approach phases also abort when the ball's
 * distance grows.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAHeadingReceiveAI:PRIVORATakePassAI
{
	const string stateName="ChestReceiving";
	private WaitForEndOfFrame waitForEndOfFrame=new WaitForEndOfFrame();
	/// <summary>
	/// Starts with ChestingReceive parameters, raises ratio by 0.0001, and sets canNotGetBallHight
	/// to 0.4 and ballLeftTime to 0.5.
	/// </summary>
	public PRIVORAHeadingReceiveAI ()
	{
		param=PRIVORAAnimatorParam.ChestingReceive;
		ratio+=0.0001f;
		canNotGetBallHight=0.4f;
		ballLeftTime=0.5f;
	}
	protected override float landPointY(PRIVORABaller currentBaller)
	{
		// Receive height follows the baller's body transform, 0.1 above it.
		return currentBaller.bodyTranform.transform.position.y + 0.1f;
	}
	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 passPos = football.passPosition;
		Vector3 point = passPos;
		point.y = 0;
		football.needChangeVelicity = false;
		// Replaces the parameter set for this and every later run of this instance. hitTime,
		// stateName, paramName and stopThisAi's end value all come from ChestingBack from here on.
		this.param = PRIVORAAnimatorParam.ChestingBack;
		float time = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		float aniHitTime = this.param.hitTime; // 播放击球动画的时间
		// Budget for running, e.g. 1.0 seconds of flight left and a 0.4 hitTime leave 0.6.
		float time2 = time - aniHitTime;
		this.currentMagnitude = 999999f;
		float elaspedTime = 0;
		//冲向接球位置
		while (!currentBaller.IsEnterArea(point, 0.2f))
		{
			// Distance is measured to the unflattened pass position, so ball height counts.
			float v = currentBaller.disBetweenTwoPoints(football.transform.position, passPos);
			if (currentBaller.stopAI
				|| v > this.currentMagnitude
				|| elaspedTime > time2
				|| currentBaller!=PRIVORACoreGameManager.current.lastHoldingBaller
				|| PRIVORACoreGameManager.current.possessingBaller == currentBaller
				|| PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(point, currentBaller.getMaxVelocity(), point);
			yield return waitForEndOfFrame;
			// Previous frame's distance, compared on the next iteration to detect the ball moving
			// away.
			this.currentMagnitude = v;
			elaspedTime += CMM.current.deltaTime;
		}
		//冲到接球位置
		Vector3 direction = passPos-currentBaller.theOtherTeam.goalmouthCenterPoint;
		currentBaller.TurnToAtOnce(football.tickPosition);
		currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
		this.currentMagnitude = 999999f;
		currentBaller.setBodyColliderEnabled(false); // 防止卡住
		currentBaller.animator.SetInteger("HighReceiveAmount", 1);
		// Waiting budget left after running, e.g. 0.6 − 0.45 = 0.15 seconds; this phase has no
		// timeout check of its own.
		float time3 = time2 - elaspedTime;
		float elaspedTime2 = 0;
		while (elaspedTime2 <= time3)
		{
			float v = currentBaller.disBetweenTwoPoints(football.transform.position, passPos);
			if (currentBaller.stopAI
				|| v > this.currentMagnitude
				|| currentBaller!=PRIVORACoreGameManager.current.lastHoldingBaller
				|| PRIVORACoreGameManager.current.possessingBaller == currentBaller
				|| PRIVORACoreGameManager.current.notNormalGame())
			{
				// The flag is cleared here because this class's stopThisAi does not clear it.
				currentBaller.animator.SetInteger("HighReceiveAmount", 0);
				stopThisAi(currentBaller);
				yield break;
			}
			yield return waitForEndOfFrame;
			this.currentMagnitude = v;
			elaspedTime2 += CMM.current.deltaTime;
		}
		currentBaller.animator.SetInteger("HighReceiveAmount", 0);
		onBeforeRealExecute(currentBaller);
		string stateName = param.stateName;
		// The goal in the baller's local space: a negative x means the goal is to its left, so the
		// "L" variant is played, otherwise "R".
		Vector3 local = currentBaller.transform.InverseTransformPoint (currentBaller.theOtherTeam.goalmouthCenterPoint);
		stateName += (local.x < 0 ? "L" : "R");
		currentBaller.isHeadIKEnabled = false;
		currentBaller.setTempVelocity(Vector3.zero, 0, 0);
		// Root motion lets the animation move the baller once the temporary velocity is zeroed.
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
		// time normalizedTime与呼吸问题
		currentBaller.animator.Play(stateName, 0, 0);
		currentBaller.animator.Update(0);



		float elaspedTime3 = 0;
		float hitForce = this.param.hitTime;
		// Waits the hit time before the success roll and the ball takeover; this phase aborts
		// without distance checks.
		while (elaspedTime3 < hitForce)
		{
			if (currentBaller.stopAI
				|| currentBaller!=PRIVORACoreGameManager.current.lastHoldingBaller
				|| PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return waitForEndOfFrame;
			elaspedTime3 += CMM.current.deltaTime;
		}
		this.caculateReceiveBallSuccessRate(currentBaller);
		PRIVORACoreGameManager.current.stopKinetic();
		// Logs and waits each frame until the kinetic update has actually stopped before the ball
		// animator plays.
		while (PRIVORACoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForEndOfFrame();
		}
		PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller,stateName);
		if (Random.Range(1, 3) == 1)
		{
			CMM.current.playSoundEffect ("Audio/_21KickBall1");
		} else {
			CMM.current.playSoundEffect ("Audio/_21KickBall2");
		}

		elaspedTime3=0;
		hitForce = this.param.waitingTimeWhenEnding;
		while (elaspedTime3 <= hitForce)
		{
			if (currentBaller.stopAI
			   || currentBaller!=PRIVORACoreGameManager.current.lastHoldingBaller
			   || PRIVORACoreGameManager.current.notNormalGame())
			{
				// During half time the abort conditions are ignored, so the animation finishes and
				// executeEnd still runs.
				if(PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.HalfTime) {
					stopThisAi(currentBaller);
					yield break;
				}
			}
			yield return waitForEndOfFrame;
			elaspedTime3 += CMM.current.deltaTime;
		}
		// executeEnd is reached only after the full hit and ending waits.
		executeEnd(currentBaller,football);
		stopThisAi(currentBaller);
		//添加判断以防抢断后马上传球而设置了collider
		if(currentBaller==PRIVORACoreGameManager.current.lastHoldingBaller) {
			football.setColliderEnabled(false);
		}
	}
	/// <summary>
	/// Picks a chest animation from the horizontal angle between the ball's path (tick to pass
	/// position) and the baller-to-goal direction. Bounds are inclusive: 62.5 gives ChestingSide45,
	/// 90 gives ChestingSide, 140 gives ChestingSide135 and 170 gives ChestingBack.
	/// </summary>
	private PRIVORAAnimatorParam getParam(PRIVORABaller currentBaller, PRIVORAFootball football)
	{
        #region vector 处理

        Vector3 passPos = new Vector3 (football.tickPosition.x, 0, football.tickPosition.z);
        Vector3 point = new Vector3 (football.passPosition.x, 0, football.passPosition.z);
        Vector3 goal = new Vector3 (currentBaller.theOtherTeam.goalmouthCenterPoint.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        Vector3 ballerpos = new Vector3 (currentBaller.transform.position.x, 0, currentBaller.transform.position.z);
        Vector3 a = (passPos - point).normalized;
        Vector3 b = (goal - ballerpos).normalized;
        a.y = 0;
        b.y = 0;
        float v = Vector3.Angle(a, b);
		
		PRIVORAAnimatorParam resultParam;

		if(v <= 62.5f) {
			resultParam = PRIVORAAnimatorParam.ChestingSide45;
		} else if(v <= 112.5f) {
			resultParam = PRIVORAAnimatorParam.ChestingSide;
		} else if(v <= 157.5f) {
			resultParam = PRIVORAAnimatorParam.ChestingSide135;
		} else {
			resultParam = PRIVORAAnimatorParam.ChestingBack;
		}
		return resultParam;
        #endregion
    }
	/// <summary>
	/// Resets shootStarting, frees the receiver slot, stops the ball animator, puts the parameter
	/// at its end value, disables root motion, clears the temporary velocity and re-enables the
	/// body collider.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		PRIVORACoreGameManager.current.football.shootStarting = false;
		PRIVORACoreGameManager.current.receivingBaller = null;
		PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator ();
		currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
		currentBaller.useRootMotionBySkill = false;
		currentBaller.resetTempVelocity();
		currentBaller.setBodyColliderEnabled(true);
	}
}
