/*
 * Runs a free-kick defender that checks each frame until the ball is within 1.5 units. It then
 * makes itself the last holding baller, enables the ball collider and calls grabKickBall toward a
 * point 2 units ahead of its own facing. It ends after one more frame.
 */
using System.Collections;
using UnityEngine;

public class FreeKickDefenderAI : UnionReceiveAI
{
    public FreeKickDefenderAI()
    {
        level = 15;
        ratio = 0.1f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        while (true)
        {
            if (Vector3.Distance(football.transform.position, currentBaller.transform.position) > 1.5f)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            float grapDistance = 2;
            // TransformPoint turns 2 units along the player's local forward into a world position
            // in front of them.
            Vector3 passLocation = currentBaller.transform.TransformPoint(Vector3.forward * grapDistance);
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.grabKickBall(passLocation);
            yield return new WaitForEndOfFrame();
            yield break;
        }
    }
}
