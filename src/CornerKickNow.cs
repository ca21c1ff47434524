/*
 * Sets up a corner kick. It compares the sign of the ball's z position with the sign of each
 * team's goalmouth z. The team whose goal end holds the ball has its ballers[1] made
 * lastHoldingBaller, and the football's collider is re-enabled. matchState is then switched to
 * CornerKick.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CornerKickNow : CCClickAndKeyshotBehaviour
{

    protected override IEnumerator SyncClick()
    {

        Football ball = CoreGameManager.current.football;
        Team team_0 = CoreGameManager.current.teamA;
        Team team_1 = CoreGameManager.current.teamB;
        // Dividing z by its absolute value keeps only the sign, e.g. a goalmouth at z -40 gives
        // -40 / 40 = -1.
        int sign_0 = (int)(team_0.goalmouthCenterPoint.z / Mathf.Abs(team_0.goalmouthCenterPoint.z));
        int sign_1 = (int)(team_1.goalmouthCenterPoint.z / Mathf.Abs(team_1.goalmouthCenterPoint.z));

        int ballSign = (int)(ball.transform.position.z / Mathf.Abs(ball.transform.position.z));
        if (sign_0 == ballSign)
        {
            CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamA.ballers[1];
            CoreGameManager.current.football.setColliderEnabled(true);
        }

        if (sign_1 == ballSign)
        {
            CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamB.ballers[1];
            CoreGameManager.current.football.setColliderEnabled(true);
        }
            
        
        CoreGameManager.current.matchState = MatchState.CornerKick;

        yield return new WaitForEndOfFrame();
    }
}
