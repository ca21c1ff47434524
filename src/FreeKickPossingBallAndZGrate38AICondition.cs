/*
 * Only during a free kick, and only after the base check passes. The baller must be on its
 * attacking side with |z| at least field.Length/2 − 38; for example, a length of 100 needs |z| ≥
 * 12.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class FreeKickPossingBallAndZGrate38AICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f &&
		       (double)Mathf.Abs(currentBaller.transform.position.z) >= (double)GM.current.field.Length * 0.5f - 38.0 &&
		       CoreGameManager.current.matchState == MatchState.FreeKick;
	}
}
