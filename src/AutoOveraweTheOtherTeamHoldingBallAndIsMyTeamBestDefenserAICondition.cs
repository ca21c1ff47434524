/// <summary>
/// Accepts the best defender when the last holder is an opponent playing LW, RW or ST, more than 10
/// past z = 0 in that holder's attack direction, and isSkillAirWithBaller is false for the pair.
/// </summary>
public class AutoOveraweTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (IFix.WrappersManagerImpl.IsPatched(18427))
		{
			return IFix.WrappersManagerImpl.GetPatch(18427).__Gen_Wrap_99(this, currentBaller, ai, arg);
		}
		Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
		// For example, attackForward.z = -1 and holder z = -15 gives 15, which passes the > 10
		// test.
		if (lastHoldingBaller != null && lastHoldingBaller.team == currentBaller.theOtherTeam && (lastHoldingBaller.formationPosInfo.cardPosition == CardPostion.LW || lastHoldingBaller.formationPosInfo.cardPosition == CardPostion.RW || lastHoldingBaller.formationPosInfo.cardPosition == CardPostion.ST) && currentBaller == currentBaller.team.myTeamBestDefender && lastHoldingBaller.team.attackForward.z * lastHoldingBaller.transform.position.z > 10f)
		{
			return !currentBaller.isSkillAirWithBaller(lastHoldingBaller);
		}
		return false;
	}

	/// <summary>
	/// Calls the inherited check directly and ignores every holder and position test.
	/// </summary>
	public bool qji(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
