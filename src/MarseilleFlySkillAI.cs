/*
 * Plays a Marseille-turn spin with root motion for 1.32 seconds. When the skill union is active,
 * it finishes by moving the baller forward toward goal and passing to the forward nearest the
 * opponent's goal line. After the spin, the union case picks a receiver with getNextBaller, a
 * target with GenerateBallNewPosition and a turn-pass animation with getParam, waits for that
 * animation's hit time and calls passBall. stopThisAi ends every path, including the non-union
 * case, which simply ends after the spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MarseilleFlySkillAI : DribblingAI
{
	private bool found_ = false;

	protected string stateNameL_ = "MarseilleFlyL";

	protected string stateNameR_ = "MarseilleFlyR";

	public MarseilleFlySkillAI()
	{
		this.ratio = 0.532f;
		this.priority = AIPriority.Low;
		this.level++;
		this.param = AnimatorParam.SkillMarseille;
		this.type = AIType.Initiative;
	}

    protected override IEnumerator execute(Baller currentBaller)
	{
        bool isSkillUnion = false;
        //播放技能语音
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/"+soundEffectId);
		string stateName = null;
		float deltaTime = 0f;
		float stopTime = 1.32f;
        Football football = CoreGameManager.current.football;
        Baller nextBaller;
        Vector3 ballNewPosition;
        // The union result decides whether steal protection is refilled, whether the ball
        // animation plays, how stop requests are handled and whether the pass follow-up runs.
        isSkillUnion = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
        if (isSkillUnion)
        {
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        // Worked out once before the spin, so the later jump uses the direction to goal at the
        // skill's start even though root motion moves the baller in the meantime.
        Vector3 goalDirection = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
        goalDirection = goalDirection.normalized;

		// Used as a distance: after the spin the baller is moved this far along goalDirection.
		float addTime = currentBaller.data.addFlashDistance;
		stateName = this.stateNameL_;

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);

        currentBaller.stopTickMoveTo = true;
        CoreGameManager.current.stopKinetic();
		// Waits in fixed-update steps until CoreGameManager stops reporting a kinetic update,
		// before the spin timing begins.
		while (CoreGameManager.current.isKineticUpdate())
		{
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
		}

        if (isSkillUnion)
        {
            CoreGameManager.current.footBallAnimatorController.playMaSaiHuiXuan(currentBaller);
        }
		// The loop also ends when possession is lost, and the check below then skips the pass
		// follow-up.
		while (deltaTime < stopTime && currentBaller == CoreGameManager.current.possessingBaller)
		{
			deltaTime += GM.current.deltaTime;
			if (CoreGameManager.current.matchState != MatchState.Normal)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
            if (isSkillUnion)
            {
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
            if (canShoot(currentBaller))
            {
                stopThisAi(currentBaller);
                yield break;
            }
			yield return new WaitForEndOfFrame();
		}
        // Union follow-up. For example, with addTime 3 and goalDirection (0,0,1), a baller at
        // (2,0,10) is placed at (2,0,13); y is always forced to 0.
        if (isSkillUnion && currentBaller == CoreGameManager.current.possessingBaller)
        {
            CoreGameManager.current.footBallAnimatorController.stopAnimator();
            Vector3 p = currentBaller.transform.position + goalDirection * addTime;
            p.y = 0f;
            currentBaller.transform.position = p;
            ResetFootballPos(currentBaller, targetPos, football);
            nextBaller = getNextBaller(currentBaller);
            // Without an eligible forward the skill ends here without passing.
            if (nextBaller == null)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            ballNewPosition = GenerateBallNewPosition(currentBaller, football, nextBaller);
            // Overwrites the inherited param field, so the animator parameter, state name and
            // hitTime all come from the chosen turn-pass entry.
            param = getParam(currentBaller, ballNewPosition);

            string stateName3 = param.stateName + "L";
            string stateName4 = param.stateName + "R";
            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

            // A target on the baller's left plays the R-suffixed state; any other target plays the
            // L one.
            stateName = currentBaller.isLeftOfMe(ballNewPosition) ? stateName4 : stateName3;
            currentBaller.animator.Play(stateName, 0, 0f);
            currentBaller.animator.Update(0f);

            deltaTime = 0f;
            while (deltaTime < param.hitTime)
            {
                // An abort still sets the parameter to its end value before cleanup, just as the
                // normal path does before the pass.
                if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling)
                {
                    currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
                    stopThisAi(currentBaller);
                    yield break;
                }
                deltaTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            currentBaller.setFootIK(true);
            currentBaller.team.lastPassBaller = currentBaller;
            // Range(1, 3) yields 1 or 2, which picks one of two kick sounds.
            int soundIndex = UnityEngine.Random.Range(1, 3);
            CMM.current.soundEffect.volume = 1f;
            if (soundIndex == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
            currentBaller.lastPassBallTime = Time.time;
            currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
          
            currentBaller.passBall(ballNewPosition, nextBaller, PassType.Normal);
            nextBaller = null;
            ballNewPosition = default(Vector3);
        }
        this.stopThisAi(currentBaller);
        CMM.current.playCommentary("_26past" + Random.Range(1, 4).ToString(), 2);
        yield break;
    }

	protected override void stopThisAi(Baller currentBaller)
	{
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1f;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }

	/// <summary>
	/// Gathers teammates in LW, RW or ST formation positions, scanning from index 1 so ballers[0]
	/// is never considered. It returns the one closest to the centre of the opponent's goal line,
	/// (0, 0, goalSide × field length / 2). goalSide is the sign of the goal's z, so a goal at
	/// negative z gives -1. It returns null when no teammate qualifies.
	/// </summary>
	private Baller getNextBaller(Baller currentBaller)
	{
        Baller result = null;
		List<Baller> list = new List<Baller>();
        for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
            Baller baller = currentBaller.team.ballers[i];
            if (baller != currentBaller) {
                if (baller.formationPosInfo.cardPosition == CardPostion.LW || baller.formationPosInfo.cardPosition == CardPostion.RW || baller.formationPosInfo.cardPosition == CardPostion.ST) {
                    list.Add(baller);
                }
            }
        }
		float closestDistance = float.MaxValue;
		float goalSide = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		for (int j = 0; j < list.Count; j++)
		{
			Baller candidate = list[j];
			float distanceToGoalCenter = currentBaller.disBetweenTwoPoints(candidate.transform.position, new Vector3(0f, 0f, goalSide * GM.current.field.Length * 0.5f));
			if (distanceToGoalCenter < closestDistance)
			{
				closestDistance = distanceToGoalCenter;
				result = candidate;
			}
		}
		return result;
	}

	/// <summary>
	/// The pass target is the receiver's current position.
	/// </summary>
	protected Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
	{
        Vector3 result = nextBaller.transform.position;
		if (Mathf.Abs(result.x) >= 34f)
		{
			result = new Vector3(nextBaller.transform.position.x, result.y, result.z);
		}
		if (Mathf.Abs(result.z) >= 52f)
		{
			result = new Vector3(result.x, result.y, nextBaller.transform.position.z);
		}
		return result;
	}

	/// <summary>
	/// Buckets the flat angle between facing and target, which runs from 0 to 180: up to 62.5°
	/// gives the 45 turn, up to 112.5° the 90 turn, and anything wider the 135 turn. For example, a
	/// receiver straight to the side at 90° gets TurnPassBall90.
	/// </summary>
	protected AnimatorParam getParam(Baller currentBaller, Vector3 newPositionForBall)
	{
		Vector3 facing = currentBaller.transform.forward.normalized;
		Vector3 toBall = (newPositionForBall - currentBaller.transform.position).normalized;
		facing.y = 0f;
		toBall.y = 0f;
		float angle = Vector3.Angle(facing, toBall);
		AnimatorParam result;
		if (angle <= 62.5f)
		{
			result = AnimatorParam.TurnPassBall45;
		}
		else if (angle <= 112.5f)
		{
			result = AnimatorParam.TurnPassBall90;
		}
		else if (angle <= 157.5f)
		{
			result = AnimatorParam.TurnPassBall135;
		}
		else
		{
			result = AnimatorParam.TurnPassBall135;
		}
		return result;
	}
}
