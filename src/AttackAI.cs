/*
 * Base for attacking behaviours. ready passes only when the base check holds, the baller's team is
 * the attacking team, and the againstHolding rule matches. With againstHolding false, which is the
 * default, only non-holders qualify; when it is true, only the last holder does.
 */
using UnityEngine;

public abstract class AttackAI : SingleMatchNoramlAI
{
    protected bool againstHolding = false;
    public AttackAI() : base()
    {
        level++;
    }

    protected override bool ready(Baller currentBaller)
    {
        return base.ready(currentBaller) && isRealAttack(currentBaller) && isAgainstHolding(currentBaller);
    }

    bool isRealAttack(Baller currentBaller)
    {
        if (CoreGameManager.current.currentAttackingTeam == currentBaller.team)
        {
            return true;
        }
        else
            return false;
    }

    protected virtual bool isAgainstHolding(Baller currentBaller)
    {

        if ((againstHolding && currentBaller == CoreGameManager.current.lastHoldingBaller)
            || (!againstHolding && currentBaller != CoreGameManager.current.lastHoldingBaller))
        {
            return true;
        }
        else
            return false;

    }
}
