/// <summary>
/// True for the best defender when the current possessor is an opponent within 8, which is twice
/// the radius used by the ShaoLin condition.
/// </summary>
public class AutoSlideTackleTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18426))
		{
			return IFix.WrappersManagerImpl.GetPatch(18426).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// The null check on possessingBaller comes first, which prevents the team and position
		// reads on an empty possessor.
		return CoreGameManager.current.possessingBaller != null && CoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.possessingBaller.transform.position) < 8f;
	}

	public bool qjh(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
