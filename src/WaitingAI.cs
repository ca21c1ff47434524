/*
 * Waiting-for-support AI: it moves the baller toward its dynamic formation position at speed 2.5
 * for about 0.1 s of fixed steps, then ends.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 等待支援的ai
/// </summary>
public class WaitingAI : UnionReceiveAI
{
    private Vector3 target;

    private float moveTime;

    public WaitingAI()
    {
        level += 1;
        ratio = 0.334f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        float time = 0;
        while (true)
        {
            // Time is added after each move, so moves repeat until the summed fixed steps reach
            // 0.1 s, followed by one extra frame wait.
            if (time >= 0.1f) { yield return null; break; };
            time += Time.fixedDeltaTime;
            currentBaller.ForwardTo(currentBaller.dynamicFormationPosition, 2.5f);
            yield return new WaitForFixedUpdate();
        }
    }
}
