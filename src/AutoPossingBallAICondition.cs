/// <summary>
/// Accepts the possessor only when it is in its attacking half and a non-goalkeeper teammate of
/// type ST stands inside the opposing goal area.
/// </summary>
public class AutoPossingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18439))
		{
			return IFix.WrappersManagerImpl.GetPatch(18439).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		Baller[] ballers = currentBaller.team.ballers;
		bool strikerInGoalArea = false;
		foreach (Baller baller in ballers)
		{
			// Because the attack-half test uses currentBaller, not baller, it gives the same
			// result for every teammate. The break ends the loop on the first match.
			if (baller != currentBaller.team.GKBaller && baller != currentBaller && baller.positionType == CardPostionMini.ST && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && currentBaller.theOtherTeam.isInGoalArea(baller.transform.position))
			{
				strikerInGoalArea = true;
				break;
			}
		}
		return currentBaller == CoreGameManager.current.possessingBaller && strikerInGoalArea;
	}

	public bool qjs(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
