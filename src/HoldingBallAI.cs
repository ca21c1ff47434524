/*
 * Abstract attack AI base that sets againstHolding and raises level.
 */
using UnityEngine;

public abstract class HoldingBallAI : AttackAI
{
    public HoldingBallAI()
    {
        againstHolding = true;
        level += 1;
    }
}
