/*
 * Decides whether AI actions and automatic skills may fire for a given player, with each class
 * overriding ready to combine ball possession, field half, distance to the opposing goal mouth and
 * match state. Field halves are tested by the sign of the player's z times the team's
 * attackForward.z, so z = 0 counts as neither half. The two pass conditions also search for a
 * teammate nearer the goal and store it on the team while ready runs, so callers that read
 * thinkScalpelNextBaller or thinkGodSeeNextBaller rely on ready being called first. The
 * falling-leaf skill condition extends the 50-unit pass condition and falls back to it when its
 * own shot tests fail.
 */
using UnityEngine;
using UniLinq;
/// <summary>
/// 智慧者侧例条件
/// 
/// </summary>
public class PRIVORAAutoScalpelPossingBallAICondition : PRIVORATapAICondition
{
	/// <summary>
	/// Largest distance from the holder at which findNextBaller may pick a teammate, read only
	/// through the virtual inDistanseLinmit.
	/// </summary>
	protected float distanseLimit = 20;

	private PRIVORABaller[] noneOffLineBallers;

	/// <summary>
	/// Reused scratch list, cleared before each fill so candidates from an earlier call or from the
	/// forward pass never carry over.
	/// </summary>
	private System.Collections.Generic.List<PRIVORABaller> noneOffLineBallersList = new System.Collections.Generic.List<PRIVORABaller>();


	/// <summary>
	/// Does not consult base.ready. findNextBaller runs before the goal-area test, so
	/// team.thinkScalpelNextBaller can be overwritten even when the result is false because the
	/// holder already stands in the opponent's goal area.
	/// </summary>
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		//当前持球者不是智慧者控制的那个家伙
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			return false;
		}

		bool isLessEqual20 = findNextBaller(currentBaller);

		return PRIVORACoreGameManager.current.possessingBaller == currentBaller & isLessEqual20 && !currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position);
	}

	/// <summary>
	/// 是否找到<=20远，且是当前单位的找到下一个更靠近门将的子弹
	/// </summary>
	/// <param name="currentBaller"></param>
	/// <returns></returns>
	protected bool findNextBaller(PRIVORABaller currentBaller)
	{

		// Inside the opposing keeper's scopeOfActivities no search happens, the result is false
		// and the stored target keeps its previous value.
		if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
		{
			return false;
		}

		bool ret = false;
		noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
		Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		// The holder's own distance to the goal mouth centre is the bar that every candidate must
		// match or beat.
		float disBetweenPersonAndGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalmouthCenterPoint);
		noneOffLineBallersList.Clear();

		int noneOffLineBallersLength = noneOffLineBallers.Length;

		//优先找左右边锋和中锋
		for (int j = 0; j < noneOffLineBallersLength; ++j)
		{
			PRIVORABaller teammate = noneOffLineBallers[j];

			if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.LW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.RW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
			{

				if (teammate != currentBaller)
				{
					noneOffLineBallersList.Add(teammate);
				}
			}
		}
		// Sorted nearest-first from the holder, so the first teammate passing both tests is the
		// nearest qualifying one.
		PRIVORABaller[] forwardsByDistance = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
		int len1 = forwardsByDistance.Length;
		if (len1 > 0)
		{
			for (int i = 0; i < len1; ++i)
			{
				// Example with the holder 30 from goal: a forward 8 away but 35 from goal fails,
				// while one 15 away and 25 from goal is picked; one 22 away fails the 20 limit.
				PRIVORABaller teammate = forwardsByDistance[i];
				//采用相对距离,找到一个离球门比自己近且在距离限制内的队友
				if (currentBaller.disBetweenTwoPoints(teammate.transform.position, goalmouthCenterPoint) <= disBetweenPersonAndGoal && inDistanseLinmit(currentBaller, teammate))
				{
					// The pick is stored on the team, and only a true return shows that it was
					// refreshed during this call.
					currentBaller.team.thinkScalpelNextBaller = teammate;
					ret = true;
					break;
				}
			}
		}


		if (!ret)
		{
			// Second pass widens to every non-GK teammate. Forwards rejected above fail the same
			// tests again, so only a non-forward can be picked here.
			noneOffLineBallersList.Clear();
			for (int j = 0; j < noneOffLineBallersLength; ++j)
			{
				PRIVORABaller teammate = noneOffLineBallers[j];

				if (teammate.formationPosInfo.cardPosition != PRIVORACardPostion.GK && teammate != currentBaller)
				{
					noneOffLineBallersList.Add(teammate);
				}
			}
			PRIVORABaller[] teammatesByDistance = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
			int len = teammatesByDistance.Length;
			if (len > 0)
			{
				for (int i = 0; i < len; ++i)
				{
					PRIVORABaller teammate = teammatesByDistance[i];
					//采用相对距离,找到一个离球门比自己近且在距离限制内的队友
					if (currentBaller.disBetweenTwoPoints(teammate.transform.position, goalmouthCenterPoint) <= disBetweenPersonAndGoal && inDistanseLinmit(currentBaller, teammate))
					{
						currentBaller.team.thinkScalpelNextBaller = teammate;
						ret = true;
						break;
					}
				}
			}
		}

		if (ret)
		{
			return true;
		}


		return false;
	}

	private bool isOutScope(PRIVORABaller GKBaller, PRIVORABaller baller)
	{
		// True when the holder is outside the keeper's activity area, which is the precondition
		// for searching.
		return ! GKBaller.scopeOfActivities.Contain(baller.transform.position);
	}

	//2018-12-6 采用固定的20m限制
	protected virtual bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
	{
		// Inclusive bound: a teammate exactly 20 away still qualifies.
		return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= distanseLimit;
	}

}






/// <summary>
/// 自动-落叶飞斩-Skill 条件
/// 
/// </summary>
public class PRIVORAAutoLuoYeFeiZhanAICondition : PRIVORAAutoGodSeeScalpelPossingBallAICondition
{
	/// <summary>
	/// Checks the free-kick case first, then a close-range shot in open play, then falls back to
	/// the inherited 50-unit pass search. Each true path sets isCloseExeActiveSkill differently for
	/// whoever runs the skill next.
	/// </summary>
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Example: with field Length 100 and freeKickDistance 30, the foul's z, signed toward
		// attack, must exceed 20 and the holder must be the free-shoot player of the last holder's
		// team.
		bool slp1 = (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick && currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller.team.freeShootBaller && PRIVORACoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > (DFCGM.current.field.Length * 0.5f - currentBaller.realData.freeKickDistance));

		bool picked = false;
		float expression2 = 0.2f;
		//f = 距离值 + d*0.2/where d∈[0,X */

		float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Unlike the other shot conditions, this threshold uses factor 0.2 with no subtraction.
		float shootSmallDis = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expression2);


		if (dis <= shootSmallDis)
		{
			picked = true;
		}

		/* f = 距离值 + d*0.2/where d∈[0,X */
		bool slp2 = picked && PRIVORACoreGameManager.current.possessingBaller == currentBaller;

		// A qualifying free kick wins regardless of slp2 and sets only isCloseExeActiveSkill.
		if (slp1)
		{
			currentBaller.isCloseExeActiveSkill = true;
			return true;
		}


		// The open-play shot also sets isDribblingThinkShootOK, which the free-kick path leaves
		// unchanged.
		if (slp2)
		{
			currentBaller.isCloseExeActiveSkill = true;
			currentBaller.isDribblingThinkShootOK = true;
			return true;
		}
		else
		{
			// The base pass search may write thinkGodSeeNextBaller even when it returns false. On
			// success the close-skill flag is cleared, marking this as a pass rather than a shot.
			if (base.ready(currentBaller, ai, arg))
			{
				currentBaller.isCloseExeActiveSkill = false;
				return true;
			}

		}
		return false;

	}


}

/// <summary>
/// 自动天眼-Skill 条件
/// </summary>
public class PRIVORAAutoGodSeeScalpelPossingBallAICondition : PRIVORATapAICondition
{
	/// <summary>
	/// Wider pass range than the scalpel condition; the search below is otherwise the same apart
	/// from which team field it writes.
	/// </summary>
	protected float distanseLimit = 50;

	private PRIVORABaller[] noneOffLineBallers;

	private System.Collections.Generic.List<PRIVORABaller> noneOffLineBallersList = new System.Collections.Generic.List<PRIVORABaller>();


	/// <summary>
	/// Same flow as the scalpel check, but the pick lands in team.thinkGodSeeNextBaller.
	/// </summary>
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		//当前持球者不是智慧者控制的那个家伙
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			return false;
		}

		bool isLessEqual20 = findNextBaller(currentBaller);

		return PRIVORACoreGameManager.current.possessingBaller == currentBaller & isLessEqual20 && !currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position);
	}

	/// <summary>
	/// 是否找到<=50远，且是当前单位的找到下一个更靠近门将的子弹
	/// </summary>
	/// <param name="currentBaller"></param>
	/// <returns></returns>
	protected bool findNextBaller(PRIVORABaller currentBaller)
	{

		// Returns false and leaves the stored target untouched while the holder is inside the
		// keeper's activity area.
		if (!isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
		{
			return false;
		}

		bool ret = false;
		noneOffLineBallers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);
		Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float disBetweenPersonAndGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalmouthCenterPoint);
		noneOffLineBallersList.Clear();

		int noneOffLineBallersLength = noneOffLineBallers.Length;

		//优先找左右边锋和中锋
		for (int j = 0; j < noneOffLineBallersLength; ++j)
		{
			PRIVORABaller teammate = noneOffLineBallers[j];

			if (teammate.formationPosInfo.cardPosition == PRIVORACardPostion.LW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.RW || teammate.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
			{

				if (teammate != currentBaller)
				{
					noneOffLineBallersList.Add(teammate);
				}
			}
		}
		// Nearest-first order makes the first match the nearest forward within 50 that is no
		// farther from goal than the holder.
		PRIVORABaller[] forwardsByDistance = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
		int len1 = forwardsByDistance.Length;
		if (len1 > 0)
		{
			for (int i = 0; i < len1; ++i)
			{
				PRIVORABaller teammate = forwardsByDistance[i];
				//采用相对距离,找到一个离球门比自己近且在距离限制内的队友
				if (currentBaller.disBetweenTwoPoints(teammate.transform.position, goalmouthCenterPoint) <= disBetweenPersonAndGoal && inDistanseLinmit(currentBaller, teammate))
				{
					currentBaller.team.thinkGodSeeNextBaller = teammate;
					ret = true;
					break;
				}
			}
		}


		if (!ret)
		{
			// Fallback over every non-GK teammate; only a non-forward can be chosen here.
			noneOffLineBallersList.Clear();
			for (int j = 0; j < noneOffLineBallersLength; ++j)
			{
				PRIVORABaller teammate = noneOffLineBallers[j];

				if (teammate.formationPosInfo.cardPosition != PRIVORACardPostion.GK && teammate != currentBaller)
				{
					noneOffLineBallersList.Add(teammate);
				}
			}
			PRIVORABaller[] teammatesByDistance = noneOffLineBallersList.OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();
			int len = teammatesByDistance.Length;
			if (len > 0)
			{
				for (int i = 0; i < len; ++i)
				{
					PRIVORABaller teammate = teammatesByDistance[i];
					//采用相对距离,找到一个离球门比自己近且在距离限制内的队友
					if (currentBaller.disBetweenTwoPoints(teammate.transform.position, goalmouthCenterPoint) <= disBetweenPersonAndGoal && inDistanseLinmit(currentBaller, teammate))
					{
						currentBaller.team.thinkGodSeeNextBaller = teammate;
						ret = true;
						break;
					}
				}
			}
		}

		if (ret)
		{
			return true;
		}


		return false;
	}

	private bool isOutScope(PRIVORABaller GKBaller, PRIVORABaller baller)
	{
		return ! GKBaller.scopeOfActivities.Contain(baller.transform.position);
	}

	protected virtual bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
	{
		// Inclusive bound: exactly 50 qualifies.
		return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= distanseLimit;
	}

}
/// <summary>
/// 自动刺穿判断条件
/// 
/// </summary>
public class PRIVORAAutoDirectPossingBallAICondition : PRIVORAHoldingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Direction of the opposing goal mouth along z, used to classify the holder's side.
		int sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0 ? 1 : -1;
		// True when the holder's z has the same sign as the opposing goal mouth. At z = 0 the
		// division yields NaN, the comparison is false and the holder counts as not in that half.
		bool isDefFeldBaller = currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z) == sign;

		PRIVORABaller[] teamBallers = currentBaller.team.ballers;
		bool isFound = false;
		for (int i = 0; i < teamBallers.Length; ++i)
		{
			PRIVORABaller t = teamBallers[i];
			// 忽略守门员
			if (t == currentBaller.team.GKBaller)
			{
				continue;
			}

			// 忽略自己
			if (t == currentBaller)
			{
				continue;
			}

			// Needs one outfield teammate, other than the holder, with |z| above 20.5. The loop
			// only finds one when isDefFeldBaller is false.
			if (!isDefFeldBaller && Mathf.Abs(t.transform.position.z) > 20.5f)
			{
				isFound = true;
				break;
			}

		}


		// True only for the current holder when isDefFeldBaller is false and such a teammate
		// exists.
		return currentBaller == PRIVORACoreGameManager.current.possessingBaller & isFound && !isDefFeldBaller;
	}
}

public class PRIVORAInSelfFeldAndIsHoldingBallAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Negative product means the holder is in its own half; z = 0 fails.
		return base.ready(currentBaller, ai, arg) && currentBaller.transform.position.z * currentBaller.team.attackForward.z < 0;
	}
}
public class PRIVORAPossingBallAndInOtherFieldAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Positive product means the player is in the opponent's half.
		return base.ready(currentBaller, ai, arg) && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0;
	}
}

public class PRIVORAPossingBallAndZGrate20AICondition : PRIVORAPossingBallAndInOtherFieldAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Requires |z| above 40, on top of possession and being in the opponent's half.
		return base.ready(currentBaller, ai, arg) && Mathf.Abs(currentBaller.transform.position.z) > (40);
	}
}
public class PRIVORAPossingBallAndZGrate30AICondition : PRIVORAPossingBallAndInOtherFieldAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Same chain as above with a 30 threshold.
		return base.ready(currentBaller, ai, arg) && Mathf.Abs(currentBaller.transform.position.z) > (30);
	}
}

public class PRIVORAKingSkillAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Requires the holder in the opponent's half with the ball no higher than 0.5 and within 1
		// unit of it.
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && PRIVORACoreGameManager.current.football.transform.position.y <= 0.5f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, PRIVORACoreGameManager.current.football.transform.position) <= 1 && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0;
	}
}


/// <summary>
/// 自动准星射门Skill 条件
/// 
/// </summary>
public class PRIVORAAutoKingSkillAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		bool picked = false;
		float expression2 = 0.2f;
		//f = 距离值 + d*0.2/where d∈[0,X */

		float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Subtracting 2 shrinks the shot range: if the expression gives 25, a holder 24 from goal
		// fails.
		float shootSmallDis = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expression2) - 2f;

		if (dis <= shootSmallDis)
		{
			picked = true;
		}

		/* f = 距离值 + d*0.2/where d∈[0,X */
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && picked && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
	}
}


/// <summary>
/// 自动准星射门Skill 条件
/// 
/// </summary>
public class PRIVORAAutoTerminatorSkillAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		bool picked = false;
		float expression2 = 0.2f;
		//f = 距离值 + d*0.2/where d∈[0,X */
		
		float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Same as the previous shot test but without the 2-unit reduction, so it accepts a wider
		// range.
		float shootSmallDis = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expression2);

		if (dis <= shootSmallDis)
		{
			picked = true;
		}

		/* f = 距离值 + d*0.2/where d∈[0,X */
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && picked && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
	}
}

public class PRIVORAPossingBallAndZGrate35AICondition : PRIVORAPossingBallAndInOtherFieldAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		// Threshold 35 along |z|, inside the opponent's half.
		return base.ready(currentBaller, ai, arg) && Mathf.Abs(currentBaller.transform.position.z) > (35);
	}
}
public class PRIVORAFreeKickPossingBallAndZGrate38AICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Example: with field Length 100 the holder needs |z| of at least 12 in the opponent's
		// half, and the state must be FreeKick.
		bool slp1 = currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && Mathf.Abs(currentBaller.transform.position.z) >= DFCGM.current.field.Length * 0.5f - 38;
		return base.ready(currentBaller, ai, arg) && slp1 && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick;
	}
}
//定位球判断对方场区
public class PRIVORAFreeKickInOtherFieldAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Only the side and match state are checked; possession is not required here.
		bool slp1 = currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0
			&&  PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick;
		return base.ready(currentBaller, ai, arg) && slp1;
	}
}
public class PRIVORALineBallInOtherFieldAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Same side test, but only during a LineHandBall restart.
		bool slp1 = currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0
			&& PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall;
		return base.ready(currentBaller, ai, arg) && slp1;
	}
}
public class PRIVORAAlwaysTrue : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Adds no test of its own; the result is exactly the base condition's.
		return base.ready(currentBaller, ai, arg);
	}
}
public class PRIVORAPossingBallAndGoalmouthCenterPointLess38AICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Uses straight-line Vector3.Distance to the goal mouth centre, inclusive at 38, and
		// excludes free kicks.
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && Vector3.Distance(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) <= 38 && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
	}
}

public class PRIVORAPossingBallAndGoalmouthCenterPointLess30AICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		bool picked = false;
		float expression2 = 0.2f;
		//f = 距离值 + d*0.2/where d∈[0,X */

		float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Subtracting 3 makes this the narrowest of the expression-based shot ranges here.
		float shootSmallDis = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expression2) - 3f;

		if (dis <= shootSmallDis)
		{
			picked = true;
		}

		/* f = 距离值 + d*0.2/where d∈[0,X */
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && picked && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
	}
}


/// <summary>
/// 自动神经末梢 条件
/// 
/// </summary>
public class PRIVORAAutoNeuropathyBladeAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{

		bool picked = false;
		// Factor 1 instead of 0.2 is passed to the expression; the remaining tests match the other
		// open-play shot conditions.
		float expression2 = 1f;
		//f = 距离值 + d*0.2/where d∈[0,X */

		float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		float shootSmallDis = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expression2);

		if (dis <= shootSmallDis)
		{
			picked = true;
		}


		/* f = 距离值 + d*0.2/where d∈[0,X */
		return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0 && picked && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;

	}
}
