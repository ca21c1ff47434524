/// <summary>
/// Accepts a baller for this action in one of three cases, tried in order: its own team's free kick
/// taken far enough up the field, holding the ball within a computed shooting distance of the
/// opposing goal, or the inherited condition. Each accepted case sets flags on the baller before
/// returning true.
/// </summary>
public class AutoLuoYeFeiZhanAICondition : AutoGodSeeScalpelPossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18457))
		{
			return IFix.WrappersManagerImpl.GetPatch(18457).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// The team lookup runs only in free-kick state. For example, with field Length 100 and
		// freeKickDistance 20, the foul z times the attack direction must exceed 30.
		bool isOwnFreeKick = CoreGameManager.current.matchState == MatchState.FreeKick && currentBaller == CoreGameManager.current.lastHoldingBaller.team.freeKickBaller && CoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > GM.current.field.Length * 0.5f - currentBaller.realData.freeKickDistance;
		bool inShootRange = false;
		float rangeRate = 0.2f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// rangeRate 0.2 is passed as-is to getDistanseByExpression2 to get a shooting range.
		float distanseByExpression = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate);
		if (distanceToGoal <= distanseByExpression)
		{
			inShootRange = true;
		}
		if (isOwnFreeKick)
		{
			currentBaller.isCloseExeActiveSkill = true;
			return true;
		}
		if (inShootRange && CoreGameManager.current.possessingBaller == currentBaller)
		{
			currentBaller.isCloseExeActiveSkill = true;
			currentBaller.isDribblingThinkShootOK = true;
			return true;
		}
		// Only this fallback clears isCloseExeActiveSkill; both earlier branches set it to true.
		if (base.ready(currentBaller, ai, arg))
		{
			currentBaller.isCloseExeActiveSkill = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs only the inherited check, skipping the free-kick and range cases and every flag write.
	/// </summary>
	public bool qjv(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
