/*
 * A top-priority holding-ball AI that fires at most once every two seconds of real time, then
 * waits one second.
 */
using System.Collections;
using UnityEngine;



public class SkillTestAI : HoldingBallAI
{
    float deltaTime_;

    public SkillTestAI()
    {
        priority = AIPriority.Higheset;
        colorButton = 1;
        type = AIType.Initiative;
    }
    protected override bool think(Baller currentBaller)
    {
        // Comparing real time rather than game time keeps the two-second rate even when the time
        // scale changes. Since deltaTime_ starts at 0, the first call fires once two seconds have
        // passed since startup.
        if (Time.realtimeSinceStartup - deltaTime_ > 2f)
        {
            deltaTime_ = Time.realtimeSinceStartup;
            return true;
        }

        return false;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        onBeforeRealExecute(currentBaller);

        yield return new WaitForSeconds(1f);
    }
}
