public class AutoLuoYeFeiZhanAICondition : AutoGodSeeScalpelPossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18457))
		{
			return IFix.WrappersManagerImpl.GetPatch(18457).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// This dereferences lastHoldingBaller without a null check. The foul must lie within
		// freeKickDistance of the attacked goal line.
		bool flag = CoreGameManager.current.matchState == MatchState.FreeKick && currentBaller == CoreGameManager.current.lastHoldingBaller.team.freeKickBaller && CoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > GM.current.field.Length * 0.5f - currentBaller.realData.freeKickDistance;
		bool flag2 = false;
		float num = 0.2f;
		float num2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// num 0.2 is passed as-is to getDistanseByExpression2 to get a shooting range.
		float distanseByExpression = CoreGameManager.current.getDistanseByExpression2(currentBaller, num);
		if (num2 <= distanseByExpression)
		{
			flag2 = true;
		}
		// The order matters: the free kick wins first, then in range with possession, and only
		// then the base rule, which clears the close flag.
		if (flag)
		{
			currentBaller.isCloseExeActiveSkill = true;
			return true;
		}
		if (flag2 && CoreGameManager.current.possessingBaller == currentBaller)
		{
			currentBaller.isCloseExeActiveSkill = true;
			// This also marks the dribble-shoot decision as acceptable.
			currentBaller.isDribblingThinkShootOK = true;
			return true;
		}
		if (base.ready(currentBaller, ai, arg))
		{
			currentBaller.isCloseExeActiveSkill = false;
			return true;
		}
		return false;
	}

	public bool qjv(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
