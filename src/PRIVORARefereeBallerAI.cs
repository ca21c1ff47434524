/*
 * Reuses the follow-ball AI, with ready reduced to baseReady alone.
 */
using UnityEngine;

public class PRIVORARefereeBallerAI : PRIVORAFollowBallAI
{
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return baseReady(currentBaller);
    }
}
