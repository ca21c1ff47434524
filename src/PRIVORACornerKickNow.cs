/*
 * A click or key trigger that forces a corner kick. It finds which half of the pitch the ball is
 * in by comparing the sign of its z coordinate with the sign of each team's goal-mouth z. The
 * second player in that team's ballers list becomes the last holder, and the ball's collider is
 * turned back on. The match state is then set to CornerKick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 立即角球
/// </summary>
public class PRIVORACornerKickNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        PRIVORATeam teamA =PRIVORACoreGameManager.current.teamA;
        PRIVORATeam teamB = PRIVORACoreGameManager.current.teamB;

        // z divided by its own absolute value gives the sign: a goal-mouth z of -52.5 gives -1.
        int goalmouthA = (int)(teamA.goalmouthCenterPoint.z / Mathf.Abs(teamA.goalmouthCenterPoint.z));
        int goalmouthB = (int)(teamB.goalmouthCenterPoint.z / Mathf.Abs(teamB.goalmouthCenterPoint.z));
        int ballInt = (int)(ball.transform.position.z / Mathf.Abs(ball.transform.position.z));

        // For example, with team A's goal at -1 and the ball at z = -30 (also -1), team A's second
        // baller is chosen.
        if (goalmouthA == ballInt)
        {
            PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager.current.teamA.ballers[1];
            PRIVORACoreGameManager.current.football.setColliderEnabled(true);
        }

        if (goalmouthB == ballInt)
        {
            PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager.current.teamB.ballers[1];
            PRIVORACoreGameManager.current.football.setColliderEnabled(true);
        }

        // The state is set even when neither side matched, so the corner still starts with the
        // previous last holder.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.CornerKick;
        yield return new WaitForEndOfFrame();
    }
}
