/*
 * Base for attack AIs whose ready adds two conditions to the inherited check: the player's team
 * must be the attacking team, and its holder status must match againstHolding.
 */
using UnityEngine;

public abstract class PRIVORAAttackAI : PRIVORASingleMatchNoramlAI
{
    protected bool againstHolding = false;

    public PRIVORAAttackAI ()
    {
        level++;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
		return base.ready(currentBaller) && isRealAttack(currentBaller) && isAgainstHolding(currentBaller);
    }
		
	private bool isRealAttack (PRIVORABaller currentBaller)
	{
		return PRIVORACoreGameManager.current.currentAttackingTeam == currentBaller.team;
	}

    /// <summary>
    /// Passes when againstHolding matches whether this player is the last holder. With the default
    /// false, only players other than the holder qualify.
    /// </summary>
    protected virtual bool isAgainstHolding(PRIVORABaller currentBaller)
    {
        return (againstHolding && currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
            || (!againstHolding && currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller);
    }
}
