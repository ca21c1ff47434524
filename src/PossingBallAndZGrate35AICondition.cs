/*
 * Adds |z| strictly above 35 to the inherited possession and attacking-side checks.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PossingBallAndZGrate35AICondition : PossingBallAndInOtherFieldAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) && (double)Mathf.Abs(currentBaller.transform.position.z) > 35.0;
	}
}
