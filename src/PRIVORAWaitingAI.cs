/*
 * Receive AI whose execution turns the baller toward its dynamic formation position at speed 2.5
 * every fixed step, for about 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAWaitingAI : PRIVORAUnionReceiveAI
{
    private Vector3 target;

    private float moveTime;

    public PRIVORAWaitingAI()
    {
        // This makes the level 17, one above the base receive AI's 16.
        level++;
        ratio = 0.334f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        float time2 = 0f;
        while (time2 < 0.1f)
        {
            time2 += Time.fixedDeltaTime;
            currentBaller.ForwardTo(currentBaller.dynamicFormationPosition, 2.5f);
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }
}
