/// <summary>
/// Accepts the best defender when the last holder is an opponent more than 10 past z = 0 in its
/// attack direction, outside this team's goal area and within 8. The team object's z must also be
/// on the side of this team's own goal.
/// </summary>
public class AutoShadowlessTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18431))
		{
			return IFix.WrappersManagerImpl.GetPatch(18431).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		int ownGoalSide = (currentBaller.team.goalmouthCenterPoint.z > 0f) ? 1 : (-1);
		// This uses the team transform, not the baller's. A team object at z = 0 yields NaN and
		// fails.
		bool teamOnOwnGoalSide = currentBaller.team.transform.position.z / global::UnityEngine.Mathf.Abs(currentBaller.team.transform.position.z) == ownGoalSide;
		// A null lastHoldingBaller short-circuits the rest, so nothing after it is read.
		return CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && teamOnOwnGoalSide && !currentBaller.team.isInGoalArea(CoreGameManager.current.lastHoldingBaller.transform.position) && CoreGameManager.current.lastHoldingBaller.transform.position.z * CoreGameManager.current.lastHoldingBaller.team.attackForward.z > 10f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.lastHoldingBaller.transform.position) < 8f;
	}

	public bool qjk(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
