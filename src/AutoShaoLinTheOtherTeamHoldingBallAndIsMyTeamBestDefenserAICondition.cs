/// <summary>
/// True for the best defender when the current ball possessor is an opponent less than 4 away,
/// measured by disBetweenTwoPoints.
/// </summary>
public class AutoShaoLinTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18430))
		{
			return IFix.WrappersManagerImpl.GetPatch(18430).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// This tests possessingBaller rather than lastHoldingBaller, so with no possessor the
		// result is false.
		return CoreGameManager.current.possessingBaller != null && CoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.possessingBaller.transform.position) < 4f;
	}

	public bool qjj(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
