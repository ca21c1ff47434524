/// <summary>
/// Accepts the team's designated best defender when the last opponent holder is in the half of the
/// goal it attacks and lies within 26 of z = 0.
/// </summary>
public class AutoOneManTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18432))
		{
			return IFix.WrappersManagerImpl.GetPatch(18432).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// This early return is needed because the next line dereferences lastHoldingBaller.
		if (!CoreGameManager.current.lastHoldingBaller)
		{
			return false;
		}
		// Sign of the z of the goal the holder is attacking.
		int goalSide = (CoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) ? 1 : -1;
		// At z = 0 this divides 0 by 0 and gives NaN, which equals neither 1 nor -1, so a holder
		// exactly on that line fails.
		bool holderOnGoalSide = CoreGameManager.current.lastHoldingBaller.transform.position.z / global::UnityEngine.Mathf.Abs(CoreGameManager.current.lastHoldingBaller.transform.position.z) == goalSide;
		return CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && holderOnGoalSide && global::UnityEngine.Mathf.Abs(CoreGameManager.current.lastHoldingBaller.transform.position.z) < 26f;
	}

	public bool qjl(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
