/*
 * Looks for a reason to heal the baller's team: the goalkeeper, a striker, or any two players with
 * rounded health below 80%. The scan runs in roster order and stops at the first hit.
 */
using UnityEngine;

public class PRIVORACoachSkillAutoRecoverHPAICondition : PRIVORATapAICondition
{

	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller[] ballers = currentBaller.team.ballers;
		bool isScuess = false;
		int numTotal = 0;
		for (int i = 0; i < ballers.Length; i++)
		{
			PRIVORABaller bal = ballers[i];
			// The goalkeeper is matched by reference to team.GKBaller, not by position type.
			if (bal == currentBaller.team.GKBaller && System.Math.Round(bal.hpValue / bal.hpMaxValue * 1.0, 1) < 0.80)
			{
				numTotal = 0;
				isScuess = true;
				break;
			}
			if (System.Math.Round(bal.hpValue / bal.hpMaxValue * 1.0, 1) < 0.80)
			{
				numTotal++;
			}
			// Counting includes the player just checked, so finding the second low-health player
			// ends the scan.
			if ((bal.positionType == PRIVORACardPostionMini.ST && System.Math.Round(bal.hpValue / bal.hpMaxValue * 1.0, 1) < 0.80) || numTotal >= 2)
			{
				numTotal = 0;
				isScuess = true;
				break;
			}

		}
		return isScuess;
	}


}
