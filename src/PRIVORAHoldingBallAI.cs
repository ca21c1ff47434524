/*
 * Abstract attack-AI base that sets againstHolding and raises level by one.
 */
using UnityEngine;
abstract public class PRIVORAHoldingBallAI : PRIVORAAttackAI
{
    public PRIVORAHoldingBallAI()
    {
        againstHolding = true;
        level += 1;
    }
}
