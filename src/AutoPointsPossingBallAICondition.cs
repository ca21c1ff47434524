/// <summary>
/// True only for the possessing baller when some teammate other than the goalkeeper and itself has
/// position type ST and stands in the opposing goal area, while the possessor is in the half it
/// attacks.
/// </summary>
public class AutoPointsPossingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18440))
		{
			return IFix.WrappersManagerImpl.GetPatch(18440).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		Baller[] ballers = currentBaller.team.ballers;
		bool strikerInGoalArea = false;
		foreach (Baller baller in ballers)
		{
			// The possessor half test ignores the loop variable, so in its own half every
			// iteration fails. The loop stops at the first qualifying striker.
			if (baller != currentBaller.team.GKBaller && baller != currentBaller && baller.positionType == CardPostionMini.ST && currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0f && currentBaller.theOtherTeam.isInGoalArea(baller.transform.position))
			{
				strikerInGoalArea = true;
				break;
			}
		}
		return currentBaller == CoreGameManager.current.possessingBaller && strikerInGoalArea;
	}

	public bool qjt(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
