/*
 * Ready when this baller last held the ball during LineHandBall and stands within 35 along z of
 * the opponents' goal line.
 */
using UnityEngine;

public class PRIVORAPossingBallAndLineHandBall35AICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        float pzz = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            pzz = 1;
        }
        // The line is half the field length on the goal's side; e.g. length 100 and pzz 1 give 50,
        // so z 10 is 40 away and fails.
        return base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall && Mathf.Abs(DFCGM.current.field.Length * 0.5f * pzz - currentBaller.transform.position.z) < 35;
    }
}
