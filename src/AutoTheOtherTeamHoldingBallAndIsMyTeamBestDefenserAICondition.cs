/// <summary>
/// Accepts the best defender when the last holder is an opponent in the half it attacks, outside
/// this team's goal area, and within 2.
/// </summary>
public class AutoTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18425))
		{
			return IFix.WrappersManagerImpl.GetPatch(18425).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// A radius of 2 is the tightest of the defender distance gates here, compared with 4 and 8
		// elsewhere. A holder at z = 0 fails the strict > 0 test.
		return CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && !currentBaller.team.isInGoalArea(CoreGameManager.current.lastHoldingBaller.transform.position) && CoreGameManager.current.lastHoldingBaller.transform.position.z * CoreGameManager.current.lastHoldingBaller.team.attackForward.z > 0f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.lastHoldingBaller.transform.position) < 2f;
	}

	public bool qjg(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
