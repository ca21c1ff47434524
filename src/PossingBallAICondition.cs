/// <summary>
/// True only when the baller is the current possessor. The danger-area and goal-area conditions
/// reuse this through base.ready.
/// </summary>
public class PossingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18437))
		{
			return IFix.WrappersManagerImpl.GetPatch(18437).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return currentBaller == CoreGameManager.current.possessingBaller;
	}

	/// <summary>
	/// Calls the inherited check, bypassing the possessor test.
	/// </summary>
	public bool qjr(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
