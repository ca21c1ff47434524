/*
 * Team B version of the in-game direction helper: it stops when the manager or teamB is missing
 * and picks which baller to follow.
 */
using UnityEngine;

public class PRIVORATeamBIngameDirection : PRIVORATeamAIngameDirection
{
	protected override bool canBreak()
	{
		return PRIVORACoreGameManager.current == null || PRIVORACoreGameManager.current.teamB == null;
	}

	protected override PRIVORABaller getBaller()
	{
		// When teamB is attacking, this is the attack chaser or, if there is none, the last ball
		// holder; when defending, it is the defense chaser or, if none, teamB's best defender.
		PRIVORABaller baller;
		if(PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB)
		{
			if(PRIVORACoreGameManager.current.attackChasingBaller == null)
			{
				baller = PRIVORACoreGameManager.current.lastHoldingBaller;
			}
			else
			{
				baller = PRIVORACoreGameManager.current.attackChasingBaller;
			}
		}
		else if(PRIVORACoreGameManager.current.defenseChasingBaller == null)
		{
			baller = PRIVORACoreGameManager.current.teamB.myTeamBestDefender;
		}
		else
		{
			baller = PRIVORACoreGameManager.current.defenseChasingBaller;
		}
		return baller;
	}
}
