/// <summary>
/// Extends the high-ball check, which requires the receiving baller and a trajectory peak above
/// 1.2. It adds that the football exists and that the baller stands inside the opposing goal area.
/// </summary>
public class TheOtheGoalAreaHighBallHoldingBallAICondition : TheOtheFieldHighBallHoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18434))
		{
			return IFix.WrappersManagerImpl.GetPatch(18434).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		// The football reference test uses its conversion to bool, so a missing ball makes the
		// result false.
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.football && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && CoreGameManager.current.football.trajectory.enable && CoreGameManager.current.football.trajectory.highPoint.y > 1.2f;
	}

	public bool qjn(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
