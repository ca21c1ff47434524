/*
 * A DefenseAI one level above its base with ratio 0.231, whose execute only waits for the end of
 * one frame.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class DefenseScopeAI : DefenseAI
{
    public DefenseScopeAI()
    {
        level++;
        ratio = 0.231f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        yield return new WaitForEndOfFrame();
    }
}
