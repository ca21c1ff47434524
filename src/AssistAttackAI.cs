/*
 * Attack-scope AI one level above its base whose think always declines.
 */
using UnityEngine;
using DG.Tweening;

public class AssistAttackAI : AttackScopeAI
{
    public AssistAttackAI() : base()
    {
        level++;
    }

    protected override bool think(Baller baller)
    {
        return false;
    }
}
