/// <summary>
/// True when the last holder exists and is on the opposing team, and this baller is its team's
/// myTeamBestDefender. The subclass below adds a distance gate.
/// </summary>
public class TheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18423))
		{
			return IFix.WrappersManagerImpl.GetPatch(18423).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender;
	}

	public bool qje(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
