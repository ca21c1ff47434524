/*
 * Plays the referee's foul call when the match state is Fouls. execute switches the state to
 * Fouling, counts the foul for the fouling team and freezes both teams. It puts the referee 6
 * units from the foul spot, or from the penalty point if that spot lies in the fouling team's goal
 * area, facing it. A facing and sounds are chosen from the fouling team and the half-time flag,
 * and the animator float is driven. It then sets PenaltyKick or FreeKick, names the other team's
 * taker as lastHoldingBaller and unfreezes everyone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 裁判犯规动画
/// </summary>
public class FoulAI : SingleMatchNoramlAI
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public FoulAI ()
	{
		//优先级最高
		this.priority = AIPriority.Higheset;
		this.level = 4;
		//相应的动画参数
		this.param = AnimatorParam.RefereeFoul;
	}

	/// <summary>
	/// 是否可执行
	/// </summary>
	/// <returns>The ready.</returns>
	/// <param name="currentBaller">Current baller.</param>
	protected override bool ready (Baller currentBaller)
	{
		// execute moves the state to Fouling straight away, so this check stops passing for the
		// same foul.
		return baseReady(currentBaller) && (CoreGameManager.current.matchState == MatchState.Fouls);
	}

	/// <summary>
	/// 真正执行的逻辑
	/// </summary>
	/// <param name="currentBaller">Current baller.</param>
	protected override IEnumerator execute (Baller currentBaller)
	{
		//先转变状态
		RefereeBaller refereeBaller = currentBaller as RefereeBaller;
		bool isPenalty;

        //相关裁判移动到犯规地点
        Vector3 targetPos = CoreGameManager.current.foulPlace;

		// The assignment inside the condition records whether the spot is in the goal area;
		// isPenalty then chooses the animator value and the restart type.
		if (isPenalty  = CoreGameManager.current.foulBaller.team.isInGoalArea(targetPos))
		{
			targetPos = CoreGameManager.current.foulBaller.team.penaltyPoint;
		}        

        CoreGameManager.current.matchState = MatchState.Fouling;
		CoreGameManager.current.foulBaller.team.teamStatisticData.ruleBreakNumber ++;
		 	//让所有球员停止移动
		CoreGameManager.current.teamA.freezeOrUnfreezeBallers(CoreGameManager.current.teamA.ballers, true);
		CoreGameManager.current.teamB.freezeOrUnfreezeBallers(CoreGameManager.current.teamB.ballers, true);
		//相关裁判保持一定的距离
		float distanceFoul = Vector3.Distance(refereeBaller.transform.position,targetPos);
		// This places the referee on the line from the spot through its current position, 6 units
		// out: a referee at (10,0,0) with the spot at the origin ends at (6,0,0). A zero offset
		// normalizes to zero, which leaves the referee on the spot.
		refereeBaller.transform.position = targetPos + (refereeBaller.transform.position - targetPos).normalized * 6.0f;
		//注视犯规球员
		refereeBaller.TurnToAtOnce(targetPos);
		//停止一切移动
		refereeBaller.resetTempVelocity(0.0f,0.0f);
		refereeBaller.setTempVelocity(Vector3.zero,0.0f,0.0f);
        //调用共有动作
        onBeforeRealExecute(currentBaller);      
		//有朝向
		Quaternion rotation = Quaternion.Euler(new Vector3(0,180,0));
		// Before half time, a team-A foul gives a 180 degree facing and a team-B foul gives 0;
		// after half time the two are swapped.
		if (!CoreGameManager.current.hasEnterHalfTime )//未到半场时间
		{
			if (CoreGameManager.current.foulBaller.team == CoreGameManager.current.teamA) {
				rotation = Quaternion.Euler(new Vector3(0,180,0));
			} else 
			{
				//音乐关闭
				CMM.current.backgroudMusic.Stop();
				CMM.current.soundEffect.volume = 1.0f;
				CMM.current.playSoundEffect("Audio/_43OtherTeamFoul");
				rotation = Quaternion.Euler(new Vector3(0,0,0));
			}
		}else //已过半场时间
		{
			if (CoreGameManager.current.foulBaller.team == CoreGameManager.current.teamA) {
				rotation = Quaternion.Euler(new Vector3(0,0,0));
			} else 
			{
				CMM.current.backgroudMusic.Stop();
				CMM.current.soundEffect.volume = 1.0f;
				CMM.current.playSoundEffect("Audio/_43OtherTeamFoul");
				rotation = Quaternion.Euler(new Vector3(0,180,0));
			}
		}
		// The short whistle plays for every foul, after the other-team sound when that one
		// applies.
		CMM.current.playSoundEffect("Audio/_12RefereeShortWhistle");
		//朝向
		refereeBaller.transform.rotation = rotation;
		//关联动画
		refereeBaller.animator.SetFloat(param.paramName , isPenalty?0.2f:0.1f);
		yield return new WaitForSeconds(param.hitTime);
		refereeBaller.animator.SetFloat(param.paramName , param.endParamValue);
        yield return new WaitForSeconds(0.5f);
		//开球权设置
		if (isPenalty)
		{
			CoreGameManager.current.matchState = MatchState.PenaltyKick;
            if (CoreGameManager.current.foulBaller != null)
            {
                // The taker comes from the fouling player's other team, and the ball collider is
                // enabled again.
                CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.foulBaller.theOtherTeam.penaltyBaller;
                CoreGameManager.current.football.setColliderEnabled(true);
            }
		}else
		{
			CoreGameManager.current.matchState = MatchState.FreeKick;
            if (CoreGameManager.current.foulBaller != null)
            {
                CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.foulBaller.theOtherTeam.freeKickBaller;
                CoreGameManager.current.football.setColliderEnabled(true);
                // The taker's free kick, near the goal or far from it (each one's think decides), is
                // armed to run.
                CoreGameManager.current.exeActionAI(CoreGameManager.current.lastHoldingBaller, "FreeKickAI");
                CoreGameManager.current.exeActionAI(CoreGameManager.current.lastHoldingBaller, "FarFreeKickAI");
            }
		}
		//让裁判不可移动
		refereeBaller.resetTempVelocity(0.0f,0.0f);
		//让所有球员可移动
		CoreGameManager.current.teamA.freezeOrUnfreezeBallers(CoreGameManager.current.teamA.ballers, false);
		// Unfreezing comes last, so players move only after the restart state and the taker are
		// set.
		CoreGameManager.current.teamB.freezeOrUnfreezeBallers(CoreGameManager.current.teamB.ballers, false);
	}

	/// <summary>
	/// 停止动画之前需要执行的动作
	/// </summary>
	/// <param name="currentBaller">Current baller.</param>
	protected override void stopThisAi (Baller currentBaller)
	{
		currentBaller.resetTempVelocity(0.0f,0.0f);
	}
}
