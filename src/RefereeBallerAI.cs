/*
 * A FollowBallAI whose readiness rests only on baseReady.
 */
using UnityEngine;

public class RefereeBallerAI : FollowBallAI
{
	protected override bool ready (Baller currentBaller)
	{
		return baseReady(currentBaller);
	}
}
