/// <summary>
/// Adds to the inherited best-defender check a non-null current possessor within 4 by
/// Vector3.Distance, measured to the possessor rather than to the last holder.
/// </summary>
public class TheOtherTeamHoldingBallAndIsMyTeamBestDefenserAIConditionAndSpeciallyMile : TheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18424))
		{
			return IFix.WrappersManagerImpl.GetPatch(18424).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller != null && global::UnityEngine.Vector3.Distance(CoreGameManager.current.possessingBaller.transform.position, currentBaller.transform.position) < 4f;
	}

	/// <summary>
	/// Runs only the inherited best-defender check, without the distance gate.
	/// </summary>
	public bool qjf(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
