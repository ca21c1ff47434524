/*
 * Decides whether the ball holder should make a direct pass. It needs possession, a holder whose z
 * is not on the same side as the opponents' goal, and at least one teammate (not the keeper, not
 * itself) with |z| beyond 20.5.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoDirectPossingBallAICondition : HoldingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var zFlag = currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0.0f ? 1 : -1;
		// z is true when the sign of the holder's z matches zFlag. A holder at exactly z 0 gives
		// 0/0, which is NaN, so z is false there.
		var z = (double)currentBaller.transform.position.z / (double)Mathf.Abs(currentBaller.transform.position.z) ==
		        zFlag;
		Baller[] ballers = currentBaller.team.ballers;
		var farTeammateFound = false;
		for (var index = 0; index < ballers.Length; ++index)
		{
			Baller teammate = ballers[index];
			if (teammate != currentBaller.team.GKBaller && teammate != currentBaller)
			{
				// Needs z false, as the return below does.
				if (!z && Mathf.Abs(teammate.transform.position.z) > 20.5f)
				{
					farTeammateFound = true;
					break;
				}
			}
		}
		return currentBaller == CoreGameManager.current.possessingBaller && farTeammateFound && !z;
	}
}
