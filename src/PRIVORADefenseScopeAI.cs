/*
 * A defence behaviour whose execute only waits for the end of one frame and then finishes.
 */
using System.Collections;
using UniLinq;
using UnityEngine;

public class PRIVORADefenseScopeAI : PRIVORADefenseAI
{
    public PRIVORADefenseScopeAI()
    {
        level++;
        ratio = 0.231f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        yield return new WaitForEndOfFrame();
    }
}
