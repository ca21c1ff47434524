/*
 * Per-frame positioning AI that keeps a goalkeeper between the ball and its goal. It applies only
 * to goalkeepers not holding the ball by hand. It stays off when keepIdle is set and the keeper's
 * team is defending; otherwise it runs when the keeper's team last held the ball or the ball is in
 * the half the team attacks toward. Each run places a spot on the line from goal centre toward the
 * ball, picks a speed by side and distance, clamps the spot and moves one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAGoalKeeperScopeAI : PRIVORASingleMatchNoramlAI
{
    public PRIVORAGoalKeeperScopeAI() : base()
    {
        // Fixed at level 100 rather than raised from the base value.
        level = 100;
        ratio = 0.1222f;
        defaultMovingFactor = 4f;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
        if (keeper != null)
        {
            // The cast gives null for non-goalkeepers, so they are never ready.
            if (base.ready(currentBaller) && !keeper.isHoldBallByHand)
            {
                return true;
            }
        }
        return false;
    }

    protected override bool think(PRIVORABaller goalKeeper)
    {
        if(PRIVORACoreGameManager.current.keepIdle)
        {
            if(PRIVORACoreGameManager.current.currentDefensingTeam == goalKeeper.team)
            {
                return false;
            }
        }

        // The ball's z times the attack direction's z is positive when the ball lies in the half
        // the team attacks toward.
        if (PRIVORACoreGameManager.current.lastHoldingBaller.team == goalKeeper.team 
            || (PRIVORACoreGameManager.current.football.transform.position.z * goalKeeper.team.attackForward.z) > 0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;

        keeper.setKeeperSideMoveAmountBool(false);

        float velocity = keeper.getMaxVelocity();

        Vector3 keeperPosition;

        // Same spacing rule as the long-ball save, but taken from the ball's current position. r
        // then gets 1.5 added when ball and keeper share a z half, or 6 otherwise. For R = 16 in
        // the same half, r = 4 / 2 - 0.6 + 1.5 = 2.9.
        float r = Mathf.Pow(Mathf.Pow((football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x), 2f) + Mathf.Pow((football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z), 2f), 0.25f) / 2f - 0.6f;
        float R = Mathf.Sqrt(Mathf.Pow((football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x), 2f) + Mathf.Pow((football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z), 2f));

        if(football.transform.position.z*keeper.transform.position.z>0f)
        {
            r += 1.5f;
        }
        else
        {
            r += 6f;
        }

        keeperPosition.x = currentBaller.team.goalmouthCenterPoint.x + (DFCGM.current.field.GoalmouthLength/4f + r) * (football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x) / R;
        keeperPosition.z = currentBaller.team.goalmouthCenterPoint.z + (DFCGM.current.field.GoalmouthLength/4f + r) * (football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z) / R;
        keeperPosition.y = 0f;

        // Speed is a fraction of the maximum: 0.8 in the keeper's half more than 2 units from the
        // spot, 0.4 within 2, and 0.3 with the ball in the other half. When either z is exactly 0,
        // full speed is kept. The distance uses the spot before clamping.
        if (Vector3.Distance(keeperPosition, keeper.transform.position) > 2f && football.transform.position.z * keeper.transform.position.z > 0 )
        {
            velocity *= 0.8f;
        }
        else if (Vector3.Distance(keeperPosition, keeper.transform.position) <= 2f && football.transform.position.z * keeper.transform.position.z > 0)
        {
            velocity *= 0.4f;
        }
        else if(football.transform.position.z*keeper.transform.position.z<0)
        {
            velocity *= 0.3f;
        }

        // Keep the spot at least 35 deep on z toward the keeper's own goal, and within 19 either
        // side on x.
        if (Mathf.Abs(keeperPosition.z) < 35f)
        {
            int zS = (int)(keeper.team.goalmouthCenterPoint.z / Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
            keeperPosition.z = (float)(35 * zS);
        }

        if (Mathf.Abs(keeperPosition.x) > 19)
        {
            int xS = (int)(keeperPosition.x / Mathf.Abs(keeperPosition.x));
            keeperPosition.x = (float)(19 * xS);
        }

        // A keeper below ground level is put back at y = 0.
        if (keeper.transform.position.y < 0)
        {
            keeper.transform.position = new Vector3( keeper.transform.position.x,0f, keeper.transform.position.z);
        }

        keeper.lookTarget = football.transform;
        keeper.ForwardToWithVelocity(keeperPosition, velocity, football.transform.position);

        // Each run ends after a single frame.
        yield return new WaitForEndOfFrame();
    }

    protected override float getMovingVFactor(PRIVORABaller baller, float sqrDetal)
    {
        // Ignores sqrDetal and returns the squared distance from the baller to its dynamic
        // formation position.
        return (baller.dynamicFormationPosition - baller.transform.position).sqrMagnitude;
    }

}
