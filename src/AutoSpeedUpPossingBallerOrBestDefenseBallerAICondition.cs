/*
 * Base possession check, plus z times attackForward.z at least 13. It also requires that the
 * baller is not currently running a ShootWhileHoldingAI.
 */
using System.Runtime.CompilerServices;

public class AutoSpeedUpPossingBallerOrBestDefenseBallerAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var notShooting = true;
		// A null currentExeAI counts as not shooting.
		if (currentBaller.currentExeAI != null && currentBaller.currentExeAI is ShootWhileHoldingAI)
		{
			notShooting = false;
		}
		return base.ready(currentBaller, ai, arg) &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 13.0 && notShooting;
	}
}
