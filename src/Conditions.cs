/*
 * Concrete baller conditions that read the match state in CoreGameManager.current: who possesses
 * or is receiving the ball, the ball's height and distance, which side of the field the baller is
 * on, and the opponent's goal area. Several extend HoldingBallAICondition and call base.ready
 * first, so each subclass only adds tests to its parent's. Because && short-circuits, later and
 * costlier tests run only when the holding test passes. None of these conditions reads the ai or
 * arg parameters; they only pass them on to base.ready.
 */
using UnityEngine;
public abstract class TapAICondition : BallerAICondition
{
}
public class HoldingBallAICondition : TapAICondition
{
	/// <summary>
	/// Passes either for a holder who is also the receiving baller, or for the possessing baller
	/// whatever isHolder returns.
	/// </summary>
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return (currentBaller.isHolder() && currentBaller == CoreGameManager.current.receivingBaller) || currentBaller == CoreGameManager.current.possessingBaller;
	}
}
public class TheOtherFieldHoldingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// Adds three tests: the ball is at most 0.5 high, the ball is within 1 of the baller, and
		// the baller's z has the same sign as the team's attackForward.z. A baller at exactly z =
		// 0 fails the last test.
		return base.ready(currentBaller, ai, arg) && (CoreGameManager.current.football.transform.position.y <= 0.5f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.football.transform.position) <= 1f) && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f;
	}
}
public class TheOtherFieldNotGoalArearHoldingBallAICondition : TheOtherFieldHoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// Same as the parent, except the baller must be outside the opponent's goal area.
		return base.ready(currentBaller, ai, arg) && !currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position);
	}
}
public class AutoPlayTheOtherFieldHoldingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// A skill level outside 1..10 is reset to 1, not clamped, so 15 becomes 1 rather than 10.
		int skillLevel = currentBaller.data.skillLevel1;
		if (skillLevel < 1 || skillLevel > 10)
		{
			skillLevel = 1;
		}
		// The last argument is -(8 + skill * 0.5): -8.5 at skill 1, -10.5 at skill 5, -13 at skill
		// 10.
		return base.ready(currentBaller, ai, arg) && (CoreGameManager.current.football.transform.position.y <= 0.5f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.football.transform.position) <= 1f) && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && currentBaller.theOtherTeam.isInGoalAreaOuter4M(currentBaller.transform.position, -1f * (8f + skillLevel * 0.5f));
	}
}
public class TheOtheGoalArearHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		// Does not inherit HoldingBallAICondition, so a receiving holder who has not yet gained
		// possession fails.
		return currentBaller == CoreGameManager.current.possessingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position);
	}
}
public class AutoShootSkillByExpressionAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		bool inShootRange = false;
		// This rate is passed to getDistanseByExpression2, which returns the shot range used in
		// the comparison below.
		float rangeRate = 0.2f;
		float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		float distanseByExpression = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate);
		// Inclusive bound, so a baller exactly at the returned distance counts as in range.
		if (distance <= distanseByExpression)
		{
			inShootRange = true;
		}
		// base.ready is BallerAICondition's, which returns true. A free kick blocks this condition
		// even when every other test passes.
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && inShootRange && CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
public class TheOtheField2AreaHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		float absX = Mathf.Abs(currentBaller.transform.position.x);
		// Repeats the HoldingBallAICondition test inline, plus the attacking-half sign test.
		if (((currentBaller.isHolder() && currentBaller == CoreGameManager.current.receivingBaller) || currentBaller == CoreGameManager.current.possessingBaller) && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f)
		{
			// Both bounds are strict. For example, with GoalAreaLength 20 and Width 60, |x| must
			// be above 10 and below 30.
			return (absX > GM.current.field.GoalAreaLength * 0.5f && absX < GM.current.field.Width * 0.5f) ? true : false;
		}
		return false;
	}
}
public class TianShenXiaFanCondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		bool result = false;
		// First case: the last holder was on the opposing team and this baller is its own team's
		// best defender. If there is no lastHoldingBaller, this case is skipped.
		if (CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender)
		{
			result = true;
		}
		// Second case: this baller is receiving the ball inside the opponent's goal area while the
		// ball is above 1.2. Either case alone is enough.
		if (currentBaller == CoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && CoreGameManager.current.football.transform.position.y > 1.2f)
		{
			result = true;
		}
		return result;
	}
}
