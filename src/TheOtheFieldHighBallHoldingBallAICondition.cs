/// <summary>
/// True for the receiving baller while the ball trajectory is enabled and its high point is above
/// 1.2 in y. The goal-area variant below builds on this.
/// </summary>
public class TheOtheFieldHighBallHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18433))
		{
			return IFix.WrappersManagerImpl.GetPatch(18433).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return CoreGameManager.current.receivingBaller == currentBaller && CoreGameManager.current.football.trajectory.enable && CoreGameManager.current.football.trajectory.highPoint.y > 1.2f;
	}

	/// <summary>
	/// Calls the inherited check, skipping the trajectory tests.
	/// </summary>
	public bool qjm(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
