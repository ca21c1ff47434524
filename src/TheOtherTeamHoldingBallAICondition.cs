/// <summary>
/// True when a last holder exists and belongs to the other team. The bare reference test relies on
/// Baller's conversion to bool.
/// </summary>
public class TheOtherTeamHoldingBallAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18422))
		{
			return IFix.WrappersManagerImpl.GetPatch(18422).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam;
	}

	/// <summary>
	/// Calls the inherited check, bypassing the holder test.
	/// </summary>
	public bool qjd(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
