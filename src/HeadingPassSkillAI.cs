/*
 * A baller runs under a ball in flight and heads it on to a teammate. execute asks the kinetic
 * model where the descending ball reaches landPointY, runs to the ground point below it, then
 * holds there until only hitTime remains. It then plays a left or right heading animation chosen
 * by getParam and the goal side. If the ball was not stolen, it stops the kinetic flight, moves
 * the ball to the head and passes it to the receiver from findPassedBaller. Every exit, early or
 * normal, goes through stopThisAi, which restores root motion, the collider, temp velocity,
 * receivingBaller and canPress.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class HeadingPassSkillAI: UnionReceiveAI
{
    protected float canNotGetBallHight = 1f;
	protected bool isGoalKickResetPos_;
	// 下一个传球的目标球员
	protected Baller nextBaller_;
	/// <summary>
	/// The ball-to-landing-point distance from the previous frame. It is reset to a huge value
	/// before each loop so the first comparison can never abort.
	/// </summary>
	protected float currentMagnitude = 999999;
	protected Vector3 finalStandPos_;

	public HeadingPassSkillAI()
	{
		param = AnimatorParam.HeadReceive;
		level = 200;
		ratio += 0.201f;
		colorButton = 1;
        type = AIType.Joystick;
	}

    /// <summary>
    /// The height at which the ball is met; subclasses can override it to meet the ball higher or
    /// lower.
    /// </summary>
    protected virtual float landPointY(Baller currentBaller)
    {
        return 2.4f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        /// 此处求出落点速度方向
        CCKinetic.TimePoint timePoint = CoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));
        Vector3 landPoint = timePoint.point;
        Vector3 dtVfoot = landPoint;
        dtVfoot.y = 0;
        football.needChangeVelicity = false;

        /// 求出落点时间
        float deltaTime22 = timePoint.duration - CoreGameManager.current.getKineticElapsedtime();

        // tempTime is the running budget: the time until landing minus hitTime. For example, a
        // ball landing in 1.5 s with hitTime 0.4 leaves 1.1 s.
        param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint); ;
        float tempTime = deltaTime22 - param.hitTime;

        currentMagnitude = 999999;
        float elapsedTime = 0;
        float dis;
        bool isManagerCanShoot;
        // The run aborts if the ball moves away from the landing point, if someone else became the
        // last holder or the baller already possesses the ball, or if the budget is spent.
        while (!currentBaller.IsEnterArea(dtVfoot, 0.2f))
        {
            dis = currentBaller.disBetweenTwoPoints(football.transform.position, landPoint);
            isManagerCanShoot = (CoreGameManager.current.possessingBaller != currentBaller) && (currentBaller == CoreGameManager.current.lastHoldingBaller);
            if (dis > currentMagnitude || !isManagerCanShoot || elapsedTime > tempTime)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(dtVfoot, currentBaller.getMaxVelocity(), dtVfoot);
            yield return new WaitForEndOfFrame();
            // Stored after the yield, so the next frame compares against this frame's distance.
            currentMagnitude = dis;
            elapsedTime += GM.current.deltaTime;
        }

        currentBaller.setTempVelocity(Vector3.zero, 2.5f);

        currentMagnitude = 999999;
        currentBaller.setBodyColliderEnabled(false);
        // The time still to wait in place. For example, 1.1 s of budget minus 0.7 s spent running
        // leaves 0.4 s.
        float elapsedTime2 = deltaTime22 - param.hitTime - elapsedTime;
        float elapsedTime3 = 0;
        while (elapsedTime3 <= elapsedTime2)
        {
            dis = currentBaller.disBetweenTwoPoints(football.transform.position, landPoint);
            isManagerCanShoot = (CoreGameManager.current.possessingBaller != currentBaller) && (currentBaller == CoreGameManager.current.lastHoldingBaller);
            if (dis > currentMagnitude || !isManagerCanShoot || elapsedTime > tempTime)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // The baller stays on the landing spot but faces the ball while waiting.
            currentBaller.ForwardTo(dtVfoot, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
            currentMagnitude = dis;
            elapsedTime3 += GM.current.deltaTime;
        }
        currentBaller.useRootMotionBySkill = true;
        // A negative local x means the opponent goal is on the baller's left, so the state played
        // is stateName with "L" appended; otherwise "R" is appended.
        bool isLeft = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
        string name = string.Format("{0}{1}", param.stateName, isLeft ? "L" : "R");
        currentBaller.animator.Play(name, 0, 0f);
        currentBaller.animator.Update(0);
        this.onAnimationExecuting(currentBaller);
        float timeCount = 0;
        // Waits for the contact moment and aborts if another baller becomes the last holder during
        // the animation.
        while (timeCount < param.hitTime)
        {
            timeCount += GM.current.deltaTime;
            if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        this.onBeforeRealExecute(currentBaller, null);
        isKickWhenExecute = false;

        if (!currentBaller.isLastHoldingBallerStealed)
        {
            isKickWhenExecute = true;
        }
        else
        {
            isKickWhenExecute = false;
        }

        if (isKickWhenExecute)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            // The kinetic flight is stopped before the ball is teleported to the head and
            // relaunched by the pass.
            CoreGameManager.current.stopKinetic();
            football.transform.position = currentBaller.headTranform.position;
            nextBaller_ = findPassedBaller(currentBaller);
            executePass(currentBaller, football, nextBaller_);
        }

        // Range with int arguments excludes 3, so the two kick sounds are equally likely. The
        // sound plays whether or not the pass happened.
        int index22 = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1.0f;
        if (index22 == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        timeCount = 0;
        while (timeCount < param.waitingTimeWhenEnding)
        {
            timeCount += GM.current.deltaTime;
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    protected AnimatorParam getParam(Vector3 targetDirection)
    {
        AnimatorParam param_ = param;
        // atan2(x, z) in local space is the signed angle from forward. Its absolute value in
        // degrees up to 60 gives Face, up to 120 gives Side, and anything beyond gives Back. For
        // example, local (1,0,1) is 45° and gives Face, while (1,0,-1) is 135° and gives Back. A
        // target within 0.01 of the origin counts as straight ahead.
        Vector3 position = transform.InverseTransformPoint(targetDirection);
        float angle = Mathf.Atan2(position.x, position.z);
        float absX = Mathf.Abs(position.x);
        float absZ = Mathf.Abs(position.z);

        if (absX >= 0 && absX < 0.01f && absZ >= 0 && absZ < 0.01f)
        {
            angle = 0;
        }

        float angle180 = angle * Mathf.Rad2Deg;
        angle180 = Mathf.Abs(angle180);
        if (angle180 <= 60)
        {
            param_ = AnimatorParam.HeadingFace;
        }
        else if (angle180 <= 120)
        {
            param_ = AnimatorParam.HeadingSide;
        }
        else
        {
            param_ = AnimatorParam.HeadingBack;
        }

        return param_;
    }

	protected void executePass(Baller currentBaller, Football football, Baller nextBaller)
	{
		Vector3 passStandardPosition = GenerateBallNewPosition(currentBaller, football, nextBaller);
		// Targets 20 or more away are pulled in to a random 15–20 units along the same horizontal
		// direction. A target 30 away might end up 17 away.
		if (currentBaller.disBetweenTwoPoints(football.transform.position, passStandardPosition) >= 20)
		{
			Vector3 ballPos = football.transform.position;
			ballPos.y = passStandardPosition.y;
			Vector3 normalWithNormal = passStandardPosition - ballPos;
			Vector3 normalWithNormalNormalined = normalWithNormal.normalized;
			float passLength = UnityEngine.Random.Range(15f, 20f);
			passStandardPosition = ballPos + normalWithNormalNormalined * passLength;
			currentBaller.disBetweenTwoPoints(football.transform.position, passStandardPosition);
		}

		currentBaller.passBall(passStandardPosition, nextBaller, PassType.HeadPass);
		CMM.current.playSoundEffect("Audio/headShoot");
	}

	private Baller findPassedBaller(Baller currentBaller)
	{
		// AutoPlay mode and team B always use automatic selection. Otherwise a joystick drag
		// target wins, and clicking is the fallback.
		if (CoreGameManager.current.playMode == PlayMode.AutoPlay)
			return findPassedBallerAuto(currentBaller);

		if (currentBaller.team == CoreGameManager.current.teamB)
		{
			return findPassedBallerAuto(currentBaller);
		}

		if (CoreGameManager.current.joystickReceivingBaller != null)
		{
			return findPassedBallerDrag(currentBaller);
		}

		return findPassedBallerClick(currentBaller);
	}

	// 拖拽传球
	private Baller findPassedBallerDrag(Baller currentBaller)
	{
		return CoreGameManager.current.joystickReceivingBaller;
	}

	private Baller findPassedBallerClick(Baller currentBaller)
	{
		// Goalkeepers and ballers waiting on an animation are left out. The list is sorted
		// ascending by holdGrade, so the last entry is the best; if that is the passer, the
		// second-best is taken.
		List<Baller> listBallerReceiving = new List<Baller>();
		Baller[] ballers = currentBaller.team.ballers;
		foreach (Baller baller in ballers)
		{
			if (baller.scopeOfActivities.cardPosition != CardPostion.GK && !baller.needWaitAnimationFinish)
			{
				listBallerReceiving.Add(baller);
			}
		}
		Baller[] order = listBallerReceiving.OrderBy(ballerGrade => ballerGrade.gradeData.holdGrade).ToArray();
		Baller maxBaller = order[order.Length - 1];
		if (maxBaller == currentBaller)
			maxBaller = order[order.Length - 2];
		return maxBaller;
	}

	/// <summary>
	/// 自动运行情况
	/// </summary>
	/// <param name="currentBaller"></param>
	/// <returns></returns>
	private Baller findPassedBallerAuto(Baller currentBaller)
	{
		List<Baller> listBallerReceiving = new List<Baller>();
		List<Baller> listBallerInFrontOfMe = new List<Baller>();
		List<Baller> listBallerInFrontOfMeAndDisOk = new List<Baller>();
		Baller[] newBalls = new Baller[11];

		// m flips the z axis per team, so a teammate counts as in front when z*m is smaller. For a
		// team A passer at z=10, a mate at z=5 qualifies.
		int m = currentBaller.team == CoreGameManager.current.teamA ? 1 : -1;
		Baller[] ballers = currentBaller.team.ballers;
		foreach (Baller baller in ballers)
		{
			if (baller.scopeOfActivities.cardPosition != CardPostion.GK && !baller.needWaitAnimationFinish)
			{
				// 收集该队前场球员
				if (baller.transform.position.z * m < currentBaller.transform.position.z * m)
				{
					// 球员与当前球员的距离符合要求
					if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, baller.transform.position) < 20)
						listBallerInFrontOfMeAndDisOk.Add(baller);

					listBallerInFrontOfMe.Add(baller);
				}
				listBallerReceiving.Add(baller);
			}
		}

		// Tiers in order: in front and closer than 20, then just in front, then every eligible
		// teammate. The highest holdGrade in the first non-empty tier wins, skipping the passer.
		if (listBallerInFrontOfMeAndDisOk.Count > 0)
		{
			newBalls = listBallerInFrontOfMeAndDisOk.OrderBy(ballerGrade => ballerGrade.gradeData.holdGrade).ToArray();
		}
		else if (listBallerInFrontOfMe.Count > 0)
		{
			newBalls = listBallerInFrontOfMe.OrderBy(ballerGrade => ballerGrade.gradeData.holdGrade).ToArray();
		}
		else
		{
			newBalls = listBallerReceiving.OrderBy(ballerGrade => ballerGrade.gradeData.holdGrade).ToArray();
		}

		Baller maxBaller = newBalls[newBalls.Length - 1];
		if (maxBaller == currentBaller)
		{
			maxBaller = newBalls[newBalls.Length - 2];
		}

		return maxBaller;
	}

	private Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
	{
		// Leads the receiver by 0.1 s of its velocity: a receiver at (0,0,10) moving at (5,0,0)
		// gives (0.5,0,10).
		return nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity * 0.1f;
	}

	private void resetShootButton()
	{
		CoreGameManager.current.canPress = true;
	}

	protected override void stopThisAi(Baller currentBaller)
	{
        // Undoes the skill's temporary changes to the baller and clears the receiver.
        currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.resetTempVelocity();
        CoreGameManager.current.receivingBaller = null;
		resetShootButton();
    }

}
