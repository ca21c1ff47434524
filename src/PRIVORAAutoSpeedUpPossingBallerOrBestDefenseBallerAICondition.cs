/// <summary>
/// Ready when the inherited check passes, the baller is at least 13 units along its attack
/// direction on z, and it is not running the shoot-while-holding AI.
/// </summary>
public class PRIVORAAutoSpeedUpPossingBallerOrBestDefenseBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		bool isNotShooting = true;
		if (currentBaller.currentExeAI != null && currentBaller.currentExeAI is PRIVORAShootWhileHoldingAI)
		{
			isNotShooting = false;
		}
		if (base.ready(currentBaller, ai, arg) && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) >= 13f && isNotShooting)
		{
			return true;
		}
		return false;
	}
}
